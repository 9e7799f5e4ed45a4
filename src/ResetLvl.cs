/*
 * Every frame copies the active difficulty panel into ActiveTtainingsLvl.difficulty. If several
 * panels are active, the later check wins, so Three overrides Two and One.
 */
using UnityEngine;

public class ResetLvl : MonoBehaviour
{
    public GameObject One, Two, Three;
    // Update is called once per frame
    void Update()
    {
        if (One.active == true) { ActiveTtainingsLvl.difficulty = 1; }
        if (Two.active == true) { ActiveTtainingsLvl.difficulty = 2; }
        if (Three.active == true) { ActiveTtainingsLvl.difficulty = 3; }
    }

}
