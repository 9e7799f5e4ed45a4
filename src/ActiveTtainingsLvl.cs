/*
 * Steps through three difficulty panels with Next and Back, and keeps the chosen level in a static
 * byte that the problem generators and lock labels read.
 */
using UnityEngine;

public class ActiveTtainingsLvl : MonoBehaviour
{
    public GameObject Zuruck;
    public GameObject One;
    public GameObject Two;
    public GameObject Three;
    /// <summary>
    /// Static, so it survives scene loads; the values 1 to 3 also serve as the power of ten for
    /// operand ranges.
    /// </summary>
    public static byte difficulty = 1;
    public void Next()
    {
        if (One.active == true)
        {
            One.SetActive(false); Two.SetActive(true);
            difficulty = 2;
        }
        else if (Two.active == true) 
        {
            Two.SetActive(false); Three.SetActive(true);
            // Reaching the last panel hides the object this script sits on.
            difficulty = 3; this.gameObject.SetActive(false);
        }
        Zuruck.SetActive(true);
    }
    public void Back()
    {
        if (Three.active == true)
        {
            Three.SetActive(false); Two.SetActive(true);
            difficulty = 2;
        }
        else if (Two.active == true) 
        {
            Two.SetActive(false); One.SetActive(true);
            // Going back to the first panel also hides this object.
            difficulty = 1; this.gameObject.SetActive(false);
        }
        Zuruck.SetActive(true);
    }

}
