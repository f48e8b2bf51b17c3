/*
 * Static helpers around SceneManager. They load a chapter by a fixed number or a scene by name,
 * reload the active scene, or step to the neighbouring build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneLoader
{
    public static void Load(int id)
    {
        // Only 0, 1 and 2 map to scenes; any other number does nothing.
        switch (id)
        {
            case 0:
                SceneManager.LoadScene("Chapter_000_Intro");
                break;
            case 1:
                SceneManager.LoadScene("Chapter_001_The_Fall");
                break;
            case 2:
                SceneManager.LoadScene("Chapter_002_Dream");
                break;
            default:
                break;
        }
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    public static void ResetScene()
    {
        // Reloading by build index restarts the active scene from its saved state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public static void LoadNextScene()
    {
        // Follows the build settings order: an active index of 3 loads index 4, and
        // LoadPreviousScene would load index 2.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public static void LoadPreviousScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public static string GetSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }
}
