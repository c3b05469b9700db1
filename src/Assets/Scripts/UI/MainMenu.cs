/*
This is the script of the main menu
*/

using UnityEngine.SceneManagement;
using UnityEngine;


public class MainMenu : MonoBehaviour

{
    // Función para cambiar la escena a partir del menu inicial
    public void GoToScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    // Función para cerrar la aplicación a partir del menu inicial
    public void QuitApp()
    {
        // Application.Quit does nothing in the Editor, so the log is the only visible effect
        // there.
        Application.Quit();
        Debug.Log("Fermeture...");
    }
}
