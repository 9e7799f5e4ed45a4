/*
 * Shows a sign-up panel when no player name is saved; otherwise greets the player and lists every
 * PlayerPrefs progress counter. Reg saves the name and age and switches to the main panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Register : MonoBehaviour
{
    public GameObject register;
    public GameObject main;
    public InputField name;
    public InputField age;
    public Text priv;
    public Text LVL_point;
    void Start()
    {

        // With no name stored, the registration panel is shown in place of the main panel.
        if (PlayerPrefs.GetString("Name") == "")
        {
            Debug.Log("Запись не обнаружена");
            register.SetActive(true);
            main.SetActive(false);
        }
        else
        {
            register.SetActive(false);
            main.SetActive(true);
            priv.text = "Приветствую, " + PlayerPrefs.GetString("Name");
            // Counters that were never set show as 0.
            LVL_point.text = "Сложение: " + PlayerPrefs.GetInt("LVL+") + "\nВычитание: " + PlayerPrefs.GetInt("LVL-") + "\nУмножение: " + PlayerPrefs.GetInt("LVL*") +
                "\nДеление: " + PlayerPrefs.GetInt("LVL/") + "\nКвадрат: " + PlayerPrefs.GetInt("LVL^") + "\nКорень: " + PlayerPrefs.GetInt("LVLsqrt") +
                "\nМагический квадрат: " + PlayerPrefs.GetInt("LVL#");
        }
    }
    public void Reg()
    {
        // Both values are saved as raw text; age is not parsed.
        PlayerPrefs.SetString("Name", name.text);
        PlayerPrefs.SetString("age", age.text);
        register.SetActive(false);
        main.SetActive(true);
        Debug.Log(name.text + "  " + age.text);
    }
}
