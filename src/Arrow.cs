/*
 * Turns this object each frame to face one target Transform, chosen from one of five per-level
 * arrays. Start reads the level number once from the "loadlevel" PlayerPrefs key. Update then uses
 * the array for that level and looks at the element at index i. BagCollecting raises i after each
 * delivered sack, so the pointer moves on to the next target.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
    /// <summary>
    /// Read only in Start, so a later change to the preference has no effect here. A level outside
    /// 1 to 5 makes Update do nothing.
    /// </summary>
    private int currentLevel;
    public Transform[] targetBag;

    public Transform[] targetBagLevel2;
    public Transform[] targetBagLevel3;
    public Transform[] targetBagLevel4;
    public Transform[] targetBagLevel5;
    /// <summary>
    /// Position in the active level's array. When i equals the array length, that frame skips
    /// LookAt and resets i to 0. A value above the length matches neither check, so the arrow keeps
    /// its last direction.
    /// </summary>
    public int i = 0;
    // Use this for initialization
    void Start () {
        currentLevel=PlayerPrefs.GetInt("loadlevel");
	}
	
	// Update is called once per frame
	void Update () {
        if (currentLevel == 1)
        {
            if (i < targetBag.Length)
            {

                transform.LookAt(targetBag[i]);
            }
            if (i == targetBag.Length)
            {
                i = 0;
            }

        }
        else if (currentLevel == 2)
        {
            if (i < targetBagLevel2.Length)
            {

                transform.LookAt(targetBagLevel2[i]);
            }
            if (i == targetBagLevel2.Length)
            {
                i = 0;
            }
        }
        else if (currentLevel == 3)
        {
            if (i < targetBagLevel3.Length)
            {

                transform.LookAt(targetBagLevel3[i]);
            }
            if (i == targetBagLevel3.Length)
            {
                i = 0;
            }
        }
        else if (currentLevel == 4)
        {
            if (i < targetBagLevel4.Length)
            {

                transform.LookAt(targetBagLevel4[i]);
            }
            if (i == targetBagLevel4.Length)
            {
                i = 0;
            }
        }
        else if (currentLevel == 5)
        {
            if (i < targetBagLevel5.Length)
            {

                transform.LookAt(targetBagLevel5[i]);
            }
            if (i == targetBagLevel5.Length)
            {
                i = 0;
            }
        }
    }
}
