/*
 * Groups AI controllers into a named squadron, giving each member a name, a list position and an
 * identifier from 1 upward, and putting each on the team named by the squad object's tag. Awake
 * registers the squadron in the shared static list, moves the object's tag into teamTag and
 * numbers the members already listed. Start then adds those members to the team, using the teamTag
 * that Awake set. FindOrCreateSquadron finds a squad by name or membership, and AddToSquad and
 * RemoveFromSquad change membership at run time.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AIDifficulty
{
    public float difficulty = 100;
    public float aggression = 100;
    public float accuracy = 100;
}

public class AISquadron : MonoBehaviour
{
    public string squadName;
    public List<CustomAIController> squadMembers;
    public AIDifficulty difficulty;
    public PatrolRoute route;

    public static List<AISquadron> squadrons;
    protected string teamTag;

    public void AddToSquad(CustomAIController squadMember)
    {
        // Adding a member who is already listed changes nothing.
        if (!squadMembers.Contains(squadMember))
        {
            squadMembers.Add(squadMember);
            squadMember.squadIndex = squadMembers.Count - 1;

            //Find an available number to give this squad member identity within the squad
            int index = 1;
            // Picks the lowest free identifier from 1 to 99, checking every member including the
            // new one, which is already listed; with 1, 2 and 4 taken it gets 3, and if all are
            // taken the loop ends with index at 100.
            for (; index < 100; ++index)
            {
                bool usable = true;
                foreach (CustomAIController ai in squadMembers)
                {
                    if (index == ai.squadIdentifier)
                    { usable = false; break; }
                }

                if (usable)
                {
                    break;
                }
            }

            squadMember.squadName = squadName;
            squadMember.name = squadName + " " + index;
            squadMember.squadIdentifier = index;
            squadMember.gameObject.tag = teamTag;
            TeamManager.Team team = TeamManager.GetMyTeam(teamTag);
            squadMember.flight.team = team;
            team.teamObjects.Add(squadMember.transform);

            if (route != null)
            {
                squadMember.motion.route = route;
            }

        }
    }


    void Awake()
    {
        if (squadrons == null)
        { squadrons = new List<AISquadron>(); }
        squadrons.Add(this);

        // The squad object's tag names its team; after it is stored, the squad object is set to
        // Untagged.
        teamTag = gameObject.tag;
        gameObject.tag = "Untagged";

        for (int index = 0; index < squadMembers.Count; ++index)
        {
            squadMembers[index].squadron = this;
            squadMembers[index].squadName = squadName;
            squadMembers[index].squadIndex = index;
            // Identifiers start at 1, the same range that AddToSquad searches.
            squadMembers[index].squadIdentifier = index + 1;
            squadMembers[index].name = squadName + " " + squadMembers[index].squadIdentifier;
            squadMembers[index].gameObject.tag = teamTag;

            if (route != null)
            {
                squadMembers[index].motion.route = route;
            }
        }
    }

    public static AISquadron FindOrCreateSquadron(CustomAIController member)
    {
        if (squadrons != null)
        {
            foreach (AISquadron squad in squadrons)
            {
                if (squad.squadName == member.squadName || squad.squadMembers.Contains(member))
                {
                    return squad;
                }
            }
        }
        
        // Matched by name or membership; otherwise a new squad object is made, whose Awake
        // registers it in squadrons. Its Awake read the new object's own tag, so it takes the
        // member's team tag instead.
        GameObject squadObj = new GameObject(member.squadName);
        AISquadron squad1 = squadObj.AddComponent<AISquadron>();
        squad1.squadName = member.squadName;
        squad1.teamTag = member.gameObject.tag;
        return squad1;
    }

    void OnDestroy()
    {
        squadrons.Remove(this);
    }

    public void RemoveFromSquad(CustomAIController squadMember)
    {
        // Only squadIndex is renumbered; identifiers and names keep their gaps, which AddToSquad
        // can later refill.
        squadMembers.Remove(squadMember);
        for(int index = 0; index < squadMembers.Count; ++index)
        {
            squadMembers[index].squadIndex = index;
        }
    }

    void Start()
    {
        TeamManager.Team team = TeamManager.GetMyTeam(teamTag);
        for (int index = 0; index < squadMembers.Count; ++index)
        {
            squadMembers[index].flight.team = team;
            // A member that joined through AddToSquad before this Start is already listed.
            if (!team.teamObjects.Contains(squadMembers[index].transform))
            {
                team.teamObjects.Add(squadMembers[index].transform);
            }
        }
    }

}
