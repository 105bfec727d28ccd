using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: makes the objects that the scenes hold, with their components, wires the
/// buttons' clicks to the handlers as the scenes do, and runs frames.
/// </summary>
public static class Host
{
    public const float Step = 0.02f;

    /// <summary>
    /// The scene's fadeCurve of the menu buttons: starts at 1, dips and comes back.
    /// </summary>
    public static readonly AnimationCurve FadeCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.3f), new Keyframe(2, 1));

    /// <summary>
    /// Each command of the scene, with its button; a command without a button is always on screen.
    /// </summary>
    static readonly Dictionary<string, (GameObject button, Action click)> clicks = new Dictionary<string, (GameObject, Action)>();
    static readonly List<GameObject> shown = new List<GameObject>();

    /// <summary>
    /// Opens the menu scene; Menu and Game are registered for SceneManager.LoadScene.
    /// </summary>
    public static void Start()
    {
        PlayerLoop.scenes["Menu"] = MenuScene;
        PlayerLoop.scenes["Game"] = GameScene;
        PlayerLoop.Open("Menu");
    }

    static void MenuScene()
    {
        clicks.Clear();
        shown.Clear();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        shown.Add(new GameObject("logoEvvivio"));
        shown.Add(new GameObject("logoGame"));
        shown[0].AddComponent<TextMeshProUGUI>();
        shown[1].AddComponent<TextMeshProUGUI>();
        new GameObject("Music").AddComponent<AudioSource>();
        MainMenu mainMenu = null;
        Button("Play", null, () =>
        {
            mainMenu.Activate();
            mainMenu.FadeIn();
            GameObject.Find("Play").SetActive(false);
        });
        new GameObject("Logo").AddComponent<Logo>();

        Mode mode = new GameObject("Mode").AddComponent<Mode>();
        FadingButton("Solo", mode.gameObject, mode.SoloMode);
        FadingButton("Duo", mode.gameObject, mode.DuoMode);
        FadingButton("Ia", mode.gameObject, mode.IaMode);
        FadingButton("Retour", mode.gameObject, mode.Back);

        Difficulty difficulty = new GameObject("Difficulty").AddComponent<Difficulty>();
        FadingButton("Facile", difficulty.gameObject, () => difficulty.switchDifficulty(1));
        FadingButton("Moyen", difficulty.gameObject, () => difficulty.switchDifficulty(2));
        FadingButton("Difficile", difficulty.gameObject, () => difficulty.switchDifficulty(3));
        FadingButton("Back", difficulty.gameObject, difficulty.Back);

        mainMenu = new GameObject("MainMenuButton").AddComponent<MainMenu>();
        FadingButton("Continue", mainMenu.gameObject, mainMenu.FadeOut);
        FadingButton("Quit", mainMenu.gameObject, mainMenu.QuitGame);
    }

    static GameObject Button(string name, GameObject parent, Action click)
    {
        GameObject button = new GameObject(name, parent);
        button.AddComponent<Image>();
        new GameObject("Text (TMP)", button).AddComponent<TextMeshProUGUI>();
        clicks[name] = (button, click);
        shown.Add(button);
        return button;
    }

    static void FadingButton(string name, GameObject parent, Action click)
    {
        fade fade = Button(name, parent, click).AddComponent<fade>();
        typeof(fade).GetField("fadeCurve", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fade, FadeCurve);
    }

    static void GameScene()
    {
        clicks.Clear();
        shown.Clear();
        shown.Add(new GameObject("Board"));
        shown[0].AddComponent<TextMeshProUGUI>();
        Minmax minmax = new GameObject("Minmax").AddComponent<Minmax>();
        for (int i = 0; i < 36; i++)
        {
            int cell = i;
            clicks[cell.ToString()] = (null, () => minmax.Play(cell));
        }
    }

    /// <summary>
    /// Clicks the button of that name if it is on screen; false, and nothing done, otherwise.
    /// </summary>
    public static bool Click(string command)
    {
        if (!clicks.TryGetValue(command, out var entry) || (entry.button != null && !entry.button.activeInHierarchy))
            return false;
        entry.click();
        return true;
    }

    public static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / Step); frame++)
            PlayerLoop.Frame(Step);
    }

    /// <summary>
    /// What the screen shows: each object on screen with its alpha or its text, the selected
    /// object and the music.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject shownObject in shown)
        {
            if (!shownObject.activeInHierarchy)
                continue;
            Image image = shownObject.GetComponent<Image>();
            TextMeshProUGUI text = shownObject.GetComponentInChildren<TextMeshProUGUI>();
            if (image != null)
                screen.AppendLine($"{shownObject.name}: alpha {Format(image.color.a)}, text alpha {Format(text.color.a)}");
            else if (text.text != "")
                screen.Append($"{shownObject.name}:\n{text.text}\n");
            else
                screen.AppendLine($"{shownObject.name}: alpha {Format(text.color.a)}");
        }
        GameObject selected = GameObject.Find("EventSystem")?.GetComponent<EventSystem>().currentSelectedGameObject;
        if (selected != null)
            screen.AppendLine($"Selected: {selected.name}");
        AudioSource music = GameObject.Find("Music")?.GetComponent<AudioSource>();
        if (music != null)
            screen.AppendLine(music.isPlaying ? "Music: playing" : "Music: silent");
        return screen.ToString();
    }

    static string Format(float alpha)
    {
        return alpha.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
