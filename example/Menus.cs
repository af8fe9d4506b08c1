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
        Label(Build.Button("Start", canvas.transform, menu.StartGame).transform, "Начать игру");
        Label(Build.Button("Quit", canvas.transform, menu.QuitGame).transform, "Выйти");
    }

    public static void BuildDeathMenu()
    {
        GameObject canvas = Build.Obj("Canvas");
        var restart = canvas.AddComponent<Restart>();
        Build.Text("DeathText", canvas.transform, "Вы погибли");
        Label(Build.Button("Restart", canvas.transform, restart.RestartGame).transform, "Заново");
    }

    private static void Label(Transform button, string text)
    {
        Build.Text(button.name + "Label", button, text);
    }
}
