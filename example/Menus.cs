/*
 * Builds the UI of the MainMenu and DeathMenu scenes: each makes a Canvas object, adds that
 * scene's script to it, and wires labelled buttons straight to the script's methods.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The MainMenu and DeathMenu scenes.
/// </summary>
public static class Menus
{
    public static void BuildMainMenu()
    {
        GameObject canvas = Build.Obj("Canvas");
        var menu = canvas.AddComponent<MainMenu>();
        Button start = Build.Button("Start", canvas.transform, menu.StartGame);
        // Both main menu buttons get a ButtonMask; the death menu's Restart button does not.
        Build.Add<ButtonMask>(start.gameObject);
        Build.Label(start, "Начать игру");
        Button quit = Build.Button("Quit", canvas.transform, menu.QuitGame);
        Build.Add<ButtonMask>(quit.gameObject);
        Build.Label(quit, "Выйти");
    }

    public static void BuildDeathMenu()
    {
        GameObject canvas = Build.Obj("Canvas");
        var restart = canvas.AddComponent<Restart>();
        Build.Text("DeathText", canvas.transform, "Вы погибли");
        Build.Label(Build.Button("Restart", canvas.transform, restart.RestartGame), "Заново");
    }
}
