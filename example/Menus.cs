using UnityEngine;

/// <summary>
/// The MainMenu and DeathMenu scenes.
/// </summary>
public static class Menus
{
    public static void BuildMainMenu()
    {
        GameObject canvas = Build.Obj("Canvas");
        var menu = canvas.AddComponent<MainMenu>();
        Build.Label(Build.Button("Start", canvas.transform, menu.StartGame), "Начать игру");
        Build.Label(Build.Button("Quit", canvas.transform, menu.QuitGame), "Выйти");
    }

    public static void BuildDeathMenu()
    {
        GameObject canvas = Build.Obj("Canvas");
        var restart = canvas.AddComponent<Restart>();
        Build.Text("DeathText", canvas.transform, "Вы погибли");
        Build.Label(Build.Button("Restart", canvas.transform, restart.RestartGame), "Заново");
    }
}
