/*
 * Tests the loading, menu, worlds and level-loading scenes through GameTest. Each test seeds
 * PlayerPrefs keys, loads a scene, drives it with "tap" and "wait" commands, then checks the
 * active scene, UI text and saved keys. Keys set before Load stand in as an existing save. The
 * menu should fill in defaults and keep lives at zero or above. Where Play leads depends on
 * GameFirstPlay and PHealth.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void LoadingOpensTheMenuAfterItsDelay()
    {
        Load("Loading");
        Assert.Equal("Loading", Scene);
        // One second is enough for the loading scene to switch to the menu.
        Play("wait 1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void MenuSeedsTheSaveAndRoutesItsButtons()
    {
        Load("Menu");
        // A fresh save has no keys, so the menu writes defaults: 10 lives, shown in both labels,
        // and level 1 both to load and unlocked.
        Assert.Equal("10", Get<Text>("Lives").text);
        Assert.Equal("10", Get<MenuManager>("MenuManager").PlayerHealthTxtTwo.text);
        Assert.Equal(10, PlayerPrefs.GetInt("PHealth"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelToLoad"));
        Assert.Equal(1, PlayerPrefs.GetInt("MaxUnlockedLvl"));
        Play("tap Worlds");
        Assert.Equal("Worlds", Scene);
        // Back returns from Worlds to the menu, where HowToPlay can then be tapped.
        Play("tap Back", "tap HowToPlay");
        Assert.Equal("Tutorial", Scene);
    }

    /// <summary>
    /// In the first case the game has not been played, so Play opens the tutorial even with 0
    /// lives. In the second, a played game with 3 lives goes to LevelLoad. In the third, a played
    /// game with 0 lives stays on the menu and shows the fail panel.
    /// </summary>
    [Theory]
    [InlineData(false, 0, "Tutorial", false)]
    [InlineData(true, 3, "LevelLoad", false)]
    [InlineData(true, 0, "Menu", true)]
    public void PlayOpensTheTutorialFirstThenALevelWhileLivesLast(bool played, int lives, string scene, bool failPanel)
    {
        PlayerPrefs.SetInt("PHealth", lives);
        if (played)
        {
            // When GameFirstPlay is left unset, the game counts as never played.
            PlayerPrefs.SetInt("GameFirstPlay", 1);
        }
        Load("Menu");
        // The menu is fetched before the tap so that FailPanel can still be read after Play runs.
        MenuManager menu = Get<MenuManager>("MenuManager");
        Play("tap Play");
        Assert.Equal(scene, Scene);
        Assert.Equal(failPanel, menu.FailPanel.activeSelf);
    }

    [Theory]
    [InlineData(-3, 0)]
    [InlineData(4, 4)]
    public void StoredLivesShowNeverBelowZero(int stored, int shown)
    {
        PlayerPrefs.SetInt("PHealth", stored);
        Load("Menu");
        Assert.Equal(shown.ToString(), Get<Text>("Lives").text);
        Assert.Equal(shown.ToString(), Get<MenuManager>("MenuManager").PlayerHealthTxtTwo.text);
        Assert.Equal(shown, PlayerPrefs.GetInt("PHealth"));
    }

    [Fact]
    public void LevelButtonOpensTheChosenLevelsLoadingScreen()
    {
        Load("Menu");
        Play("tap Worlds", "tap PlayLevel1");
        // The world button uses LevelToLoadStatic and LevelLoadStatic, not the LevelToLoad key
        // that Play uses.
        Assert.Equal("LevelLoadStatic", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelToLoadStatic"));
    }

    [Fact]
    public void LevelsOpenUpToTheMaxAndNeedLives()
    {
        // With the maximum at 2, PlayLevel2 is open and PlayLevel3 is locked. With 0 lives,
        // tapping the open button keeps Worlds and shows the fail panel.
        const int max = 2;
        PlayerPrefs.SetInt("MaxUnlockedLvl", max);
        PlayerPrefs.SetInt("PHealth", 0);
        Load("Menu");
        Play("tap Worlds");
        Assert.True(Get<Button>("PlayLevel" + max).interactable);
        Assert.False(Get<UnlockLevels>("PlayLevel" + max).LockImage.activeSelf);
        Assert.False(Get<Button>("PlayLevel" + (max + 1)).interactable);
        Assert.True(Get<UnlockLevels>("PlayLevel" + (max + 1)).LockImage.activeSelf);
        Play("tap PlayLevel" + max);
        Assert.Equal("Worlds", Scene);
        Assert.True(Get<MenuManager>("MenuManager").FailPanel.activeSelf);
    }

    [Fact]
    public void LoadingScreenShowsTheLevelThenLoadsIt()
    {
        // Marked as played, so Play goes to LevelLoad with the default level 1.
        PlayerPrefs.SetInt("GameFirstPlay", 1);
        Load("Menu");
        Play("tap Play");
        Assert.Equal("Level1Picture", Get<Image>("LevelImage").sprite.name);
        Assert.Equal("Loading Level 1...", Get<Text>("LevelName").text);
        Play("wait 1");
        Assert.Equal("Level1", Scene);
    }

    [Theory]
    [InlineData("LevelLoad", 3)]
    [InlineData("LevelLoadStatic", 2)]
    public void EachLoadingScreenReadsItsOwnKey(string loader, int level)
    {
        // Menu is loaded first to seed the save. Then both keys get different values, so each
        // loader must read its own: LevelLoad shows 3 and LevelLoadStatic shows 2.
        Load("Menu");
        PlayerPrefs.SetInt("LevelToLoad", 3);
        PlayerPrefs.SetInt("LevelToLoadStatic", 2);
        Load(loader);
        Assert.Equal("Loading Level " + level + "...", Get<Text>("LevelName").text);
        Play("wait 1");
        Assert.Equal("Level" + level, Scene);
    }
}
