/*
 * On Awake, switches on the environment chosen by the current level's environmentMode and the
 * level object at currentLevel.
 */
using UnityEngine;

public class LevelSetter : MonoBehaviour
{
    public GameObject[] environments;
    public GameObject[] levels;

    void Awake () 
    {
        LevelManager.level l = LevelManager.manager.levels[LevelManager.manager.currentLevel];

        environments[l.environmentMode].SetActive(true);
        levels[LevelManager.manager.currentLevel].SetActive(true);
    }
}
