/*
 * Menu buttons that load each practice scene at an offset from the current build index, plus a
 * quit button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void PlayGameLvl1()
    {
        // From a menu at build index 0, these offsets reach scenes 1–8, the indices
        // GeneratingNumbers switches on, with 5 as mixed mode.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);//plus
    }
    public void PlayGameLvl2()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 2);//minus
    }
    public void PlayGameLvl3()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 3);//time
    }
    public void PlayGameLvl4()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 4);//division
    }
    public void PlayGameLvl5()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 5);//plus - minus - time - division
    }
    public void PlayGameLvl6()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 6);//pow
    }
    public void PlayGameLvl7()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 7);//sqrt
    }
    public void PlayGameLvl8()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 8);//magic quadrat
    }
    public void QuitGame()
    {
        // Application.Quit does nothing inside the Unity editor.
        Application.Quit();
    }
}
