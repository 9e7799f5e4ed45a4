/*
 * Toggles the attached Image between two sprites, matched by sprite name; a sprite that matches
 * neither is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
public class SwapImage : MonoBehaviour
{
    public Sprite One, Two;
    public void Swap()
    {
        if (GetComponent<Image>().sprite.name == One.name)
        {
            GetComponent<Image>().sprite = Two;
        }
        else if(GetComponent<Image>().sprite.name == Two.name)
        {
            GetComponent<Image>().sprite = One;
        }
    }
}
