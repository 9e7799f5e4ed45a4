/*
 * Every frame, shows a lock label over each hidden level entry, naming the level required at the
 * current difficulty, and hides the label when the entry is shown.
 */
using UnityEngine;
using UnityEngine.UI;
public class NotShow : MonoBehaviour
{
    public GameObject[] obj = new GameObject[8];
    public Text[] Txt;
    public GameObject canvas;
    // Update is called once per frame
    void Update()
    {
        // Expects eight entries in both obj and Txt.
        for (int i = 0; i < 8; i++)
        {
            if (obj[i].active == false)
            {
                Txt[i].gameObject.SetActive(true);
                if (ActiveTtainingsLvl.difficulty == 1) { Txt[i].text = "Требцуется ур 0"; }
                if (ActiveTtainingsLvl.difficulty == 2) { Txt[i].text = "Требцуется ур 3"; }
                if (ActiveTtainingsLvl.difficulty == 3) { Txt[i].text = "Требцуется ур 4"; }
                Txt[i].fontSize = 12;
            }
            else
            {
                Txt[i].gameObject.SetActive(false);
            }
            // The label follows its entry's position every frame, whether the label is shown or
            // not.
            Txt[i].gameObject.transform.position = obj[i].transform.position;
        }
    }
}
