/*
 * Menu controls: a click or loadScene opens the scene named Main, loadSceneHowTo opens build index
 * 1, and Escape quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public void OnMouseDown()
    {
        loadScene();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    public void loadScene()
    {
        SceneManager.LoadScene("Main");
    }

    public void loadSceneHowTo()
    {
        SceneManager.LoadScene(1);
    }

}
