using UnityEngine;

public class AddToTeam : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Joins the team once at Start; nothing here removes it on destroy.
        TeamManager.AddToTeam(this.transform);
    }
}
