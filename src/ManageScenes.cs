/*
 * Button handlers that each load a scene by build index, so the indices 0 to 3 must match the
 * build settings order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManageScenes : MonoBehaviour
{
    public void GotoMainScene()
    {
        SceneManager.LoadScene(0);

    }
    public void GotoCreditsScene()
    {
        SceneManager.LoadScene(3);

    }
    public void GotoHowToScene()
    {
        SceneManager.LoadScene(2);

    }
    public void GotoGame()
    {
        SceneManager.LoadScene(1);

    }
}
