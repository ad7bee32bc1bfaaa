/*
 * Shows endGameSprite when the current level is the last index in the levels list.
 */
using UnityEngine;

public class EndGameButtonShower : MonoBehaviour {

    public Sprite endGameSprite;

	// Use this for initialization
	void Start () {

        if (LevelManager.manager.currentLevel == LevelManager.manager.levels.Count-1)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = endGameSprite;
        }
	}

  
}
