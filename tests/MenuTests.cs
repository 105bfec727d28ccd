/*
 * Walks the menu scene through host clicks and frames, then checks which objects Find returns, the
 * selected object, alphas and PlayerPrefs. Each helper click runs two seconds of frames, so fades
 * and scene loads finish before the assertions. GameObject.scene, PlayerLoop and PlayerPrefs are
 * static, so state carries from one test to the next; some tests therefore set Mode to -1 before
 * the click they check.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    /// <summary>
    /// The button's name is the failure message, and GameTests reuses this helper.
    /// </summary>
    internal static void Click(string button)
    {
        Assert.True(Host.Click(button), button);
        Host.Run(2);
    }

    /// <summary>
    /// Throws when nothing is selected, since currentSelectedGameObject is read without a check.
    /// </summary>
    static string Selected()
    {
        return GameObject.Find("EventSystem").GetComponent<EventSystem>().currentSelectedGameObject.name;
    }

    /// <summary>
    /// Reads the first TextMeshProUGUI on the object or below it. Find skips inactive objects, so a
    /// hidden name throws here.
    /// </summary>
    static float Alpha(string name)
    {
        return GameObject.Find(name).GetComponentInChildren<TextMeshProUGUI>().color.a;
    }

    static void ToMainMenu()
    {
        Host.Start();
        Host.Run(9);
        Click("Play");
    }

    static void ToModeMenu()
    {
        ToMainMenu();
        Click("Continue");
    }

    /// <summary>
    /// At 7.5 seconds the first logo is gone, the game logo is fully shown, music plays and Play is
    /// partway into its fade.
    /// </summary>
    [Fact]
    public void IntroShowsTheGameLogoThenFadesInPlay()
    {
        Host.Start();
        Host.Run(7.5f);

        Assert.Null(GameObject.Find("logoEvvivio"));
        Assert.True(Alpha("logoGame") >= 1);
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        Assert.InRange(Alpha("Play"), 0.1f, 0.9f);
    }

    /// <summary>
    /// Solo is refused while the mode menu is hidden. Quit only sets quitRequested.
    /// </summary>
    [Fact]
    public void PlayShowsTheMainMenuAndQuitQuits()
    {
        ToMainMenu();

        Assert.Null(GameObject.Find("Play"));
        Assert.True(Alpha("Continue") >= 1 && Alpha("Quit") >= 1);
        Assert.Equal("Continue", Selected());
        Assert.False(Host.Click("Solo"));

        Host.Click("Quit");
        Assert.True(PlayerLoop.quitRequested);
    }

    [Fact]
    public void ContinueShowsTheModeMenuAndRetourComesBack()
    {
        ToModeMenu();

        Assert.Null(GameObject.Find("Continue"));
        Assert.NotNull(GameObject.Find("Retour"));
        Assert.Equal("Solo", Selected());

        Click("Retour");
        Assert.Null(GameObject.Find("Solo"));
        Assert.NotNull(GameObject.Find("Quit"));
        Assert.Equal("Continue", Selected());
    }

    [Theory]
    [InlineData("Duo", 1)]
    [InlineData("Ia", 2)]
    public void DuoAndIaSaveTheModeAndLoadTheGame(string button, int mode)
    {
        ToModeMenu();
        // -1 matches neither expected value, so only the click itself can make the assertion pass.
        PlayerPrefs.SetInt("Mode", -1);

        Click(button);

        Assert.Equal(mode, PlayerPrefs.GetInt("Mode"));
        Assert.Equal("Game", PlayerLoop.sceneName);
    }

    [Fact]
    public void SoloShowsTheDifficultiesWhichLoadTheGameAndBackComesBack()
    {
        ToModeMenu();
        Click("Solo");

        Assert.Null(GameObject.Find("Duo"));
        Assert.NotNull(GameObject.Find("Back"));
        Assert.Equal("Facile", Selected());

        Click("Back");
        Assert.Null(GameObject.Find("Facile"));
        Assert.NotNull(GameObject.Find("Continue"));

        Click("Continue");
        Click("Solo");
        // Mode is reset after Solo, so the 0 read below is written by the Difficile click.
        PlayerPrefs.SetInt("Mode", -1);
        Click("Difficile");
        Assert.Equal(0, PlayerPrefs.GetInt("Mode"));
        Assert.Equal(3, PlayerPrefs.GetInt("Difficulty"));
        Assert.Equal("Game", PlayerLoop.sceneName);
    }

    [Fact]
    public void ShownMenuButtonImageFollowsItsFadeCurve()
    {
        ToMainMenu();
        Host.Run(0.5f);

        // The curve wraps 2.5 to 0.5 on its two-second loop, giving 1 + (0.3 - 1) * 0.5 = 0.65,
        // compared to three decimals.
        Assert.Equal(Host.FadeCurve.Evaluate(2.5f), GameObject.Find("Continue").GetComponent<Image>().color.a, 3);
    }
}
