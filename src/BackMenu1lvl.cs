/*
 * Returns to the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackMenu1lvl : MonoBehaviour
{
    public void BackMenu()
    {
        SceneManager.LoadScene(0);
    }
}
