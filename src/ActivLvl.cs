/*
 * Enables the level-select entries whose saved progress reaches a threshold, and zeroes the score
 * counters shared with the practice and magic square scenes. All eight entries are hidden first,
 * and each is turned back on when its PlayerPrefs counter is at least LVL.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivLvl : MonoBehaviour
{
    /// <summary>
    /// Needs at least eight entries: plus, minus, times, divide, mixed, power, root and magic
    /// square, in that order.
    /// </summary>
    public GameObject[] LvL;
    /// <summary>
    /// Each counter is compared against this threshold; counters never set read as 0, so LVL 0
    /// unlocks every entry.
    /// </summary>
    public int LVL;
    // Start is called before the first frame update
    void Start()
    {
        LvL[0].SetActive(false);
        LvL[1].SetActive(false);
        LvL[2].SetActive(false);
        LvL[3].SetActive(false);
        LvL[4].SetActive(false);
        LvL[5].SetActive(false);
        LvL[6].SetActive(false);
        LvL[7].SetActive(false);

        if(PlayerPrefs.GetInt("LVL+") >= LVL)
        { LvL[0].SetActive(true); }
        if (PlayerPrefs.GetInt("LVL-") >= LVL)
        { LvL[1].SetActive(true); }
        if (PlayerPrefs.GetInt("LVL*") >= LVL)
        { LvL[2].SetActive(true); }
        if (PlayerPrefs.GetInt("LVL/") >= LVL)
        { LvL[3].SetActive(true); }
        // Mixed mode unlocks only when all four arithmetic counters are at or above LVL.
        if (PlayerPrefs.GetInt("LVL+") >= LVL && PlayerPrefs.GetInt("LVL-") >= LVL && PlayerPrefs.GetInt("LVL*") >= LVL && PlayerPrefs.GetInt("LVL/") >= LVL)
        { LvL[4].SetActive(true); }
        if (PlayerPrefs.GetInt("LVL^") >= LVL)
        { LvL[5].SetActive(true); }
        if (PlayerPrefs.GetInt("LVLsqrt") >= LVL)
        { LvL[6].SetActive(true); }
        if (PlayerPrefs.GetInt("LVL#") >= LVL)
        { LvL[7].SetActive(true); }

        Debug.Log(string.Format("{0}   {1}   {2}   {3}   {4}   {5}  {6}", PlayerPrefs.GetInt("LVL+"), PlayerPrefs.GetInt("LVL-"),
            PlayerPrefs.GetInt("LVL*"), PlayerPrefs.GetInt("LVL/"), PlayerPrefs.GetInt("LVL^"), PlayerPrefs.GetInt("LVLsqrt"), PlayerPrefs.GetInt("LVL#")));

        // Clears the scores carried between reloads of a practice or magic square scene, so a new
        // round starts at zero.
        GeneratingNumbers.balls = 0;
        MagicQuadrant.ballsQuadrant = 0;
    }
}
