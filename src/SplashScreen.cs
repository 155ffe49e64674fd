/*
 * Waits one second after the scene starts, then loads the scene named by nextScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
    public string nextScene = "MainMenu";
    void Start()
    {
        StartCoroutine(changeScene());
    }

    IEnumerator changeScene()
    {
        yield return new WaitForSeconds(1); //wait seconds

        // The name must match a scene in the build settings.
        SceneManager.LoadScene(nextScene);

    }
}
