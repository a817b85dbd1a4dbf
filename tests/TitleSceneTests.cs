using Xunit;

public class TitleSceneTests {
    const string Menu = "TitleScreen_Canvas/TitleMenu";

    [Fact]
    public void AnyKeyShowsTheMenu_AndAJoystickThenHidesTheCursor() {
        // The menu is hidden (alpha 0) until any key is pressed. A joystick connected after that
        // hides the cursor.
        var output = Host.Play("frames 1", "print " + Menu, "print NortaVanLogo", "key Space", "print " + Menu, "print NortaVanLogo",
            "statics", "joysticks 1", "frames 1", "statics");
        Assert.Equal(new[] { "0", "1" }, output.Values("CanvasGroup.alpha"));
        Assert.Equal(new[] { "True", "False" }, output.Active("NortaVanLogo"));
        Assert.Equal(new[] { "True", "False" }, output.Values("Cursor.visible"));
    }

    [Fact]
    public void MenuButtonsOpenOneWindowAtATime_AndCancelClosesIt() {
        // Only one window is open at a time. Opening the options locks LevelButton, opening the
        // credits hides the options, and Cancel closes the credits and unlocks the menu.
        var output = Host.Play("key Space", "call TitleMenu.openOption", "print OptionWindow", "print LevelButton", "print OptionsButton_Sprite",
            "call TitleMenu.openCredits", "print OptionWindow", "print CreditsWindow",
            "button Cancel P1", "print CreditsWindow", "print LevelButton");
        Assert.Equal(new[] { "1", "1", "0", "1", "0", "1" }, output.Values("CanvasGroup.alpha"));
        Assert.Equal(new[] { "True", "False", "False", "True", "False", "True" }, output.Values("CanvasGroup.interactable"));
        Assert.Equal(new[] { "True" }, output.Active("OptionsButton_Sprite"));
    }

    [Fact]
    public void EscapeLeavesTheWindowOpenWhileASliderIsInUse() {
        // While a slider is in use, Escape keeps the options open. Cancel ends the slider use, so
        // the next Escape closes them.
        var output = Host.Play("joysticks 1", "key Space", "call TitleMenu.openOption", "call Sound.interactingSlider_V", "key Escape", "statics",
            "button Cancel P1", "key Escape", "statics");
        Assert.Equal(new[] { "True", "False" }, output.Values("TitleMenu.OptionOpened"));
    }

    [Fact]
    public void BorderHandlers_AndMouseThenDPadSwitchBetweenCursorAndSelection() {
        // Moving the mouse shows the cursor and clears the selection. A D-pad press hides the
        // cursor and selects LevelButton.
        var output = Host.Play("key Space", "call TitleMenu.selectLevelButton", "print LevelButton_Border", "call TitleMenu.deselectLevelButton",
            "print LevelButton_Border", "mouse 100 100", "frames 1", "statics", "print EventSystem",
            "axis D-Pad Horizontal 1", "frames 1", "statics", "print EventSystem");
        Assert.Equal(new[] { "True", "False" }, output.Active("LevelButton_Border"));
        Assert.Equal(new[] { "True", "False" }, output.Values("Cursor.visible"));
        Assert.Equal(new[] { "null", "LevelButton" }, output.Values("EventSystem.currentSelectedGameObject"));
    }

    [Fact]
    public void QuitEndsTheGame() {
        // Quitting prints "the game quit" and loads no scene.
        var output = Host.Play("key Space", "call TitleMenu.quitGame", "statics");
        Assert.Contains("the game quit", output);
        Assert.DoesNotContain("scene =", output);
    }

    [Fact]
    public void ChoosingALevelShowsItsShowcase_AndStartLoadsIt() {
        // Choosing level 2 shows its showcase and border and unlocks Start.
        var output = Host.Play("key Space", "call TitleMenu.openLevel", "call LevelSelection.selectLevel2", "frames 1",
            "print Level1Showcase", "print Level2Showcase", "print Button2Border", "print Start", "call LevelSelection.startLevel", "frames 1", "statics");
        Assert.Equal(new[] { "False", "True", "True" }, new[] { "Level1Showcase", "Level2Showcase", "Button2Border" }.Select(o => output.Active(o).Single()));
        Assert.Equal(new[] { "True" }, output.Values("CanvasGroup.interactable"));
        Assert.Equal(new[] { "2" }, output.Values("scene"));
    }

    [Fact]
    public void StartWithNoLevelLoadsNothing_AndClosingTheWindowClearsTheChoice() {
        // Start with no level chosen stays locked and loads nothing. Escape after choosing level 3
        // resets LevelX to 0.
        var output = Host.Play("key Space", "call TitleMenu.openLevel", "call LevelSelection.startLevel", "frames 1", "print Start",
            "call LevelSelection.selectLevel3", "key Escape", "print Start", "statics");
        Assert.Equal(new[] { "False", "False" }, output.Values("CanvasGroup.interactable"));
        Assert.Equal(new[] { "0" }, output.Values("scene"));
        Assert.Equal(new[] { "0" }, output.Values("LevelSelection.LevelX"));
    }

    [Fact]
    public void BrightnessSetsTheCameraMaterial_AndTheNextSceneRestoresIt() {
        // The brightness goes to the camera material, the ambient light and the actualBrightness
        // preference. Level 1 shows the same 0.4 on its camera and slider.
        var output = Host.Play("key Space", "call TitleMenu.openOption", "call GraphicOptions.configBrightness 0.4", "frames 1",
            "print Main Camera", "print SliderB", "call TitleMenu.openLevel", "call LevelSelection.selectLevel1", "call LevelSelection.startLevel",
            "frames 2", "print Main Camera", "print SliderB", "statics");
        Assert.Equal(2, output.Values("Camera.targetTexture").Count(v => v.Contains("Brightness [floats: {_Brightness: 0.4}]")));
        Assert.Equal(new[] { "0.4", "0.4" }, output.Values("Slider.value"));
        Assert.Equal(new[] { "0.4" }, output.Values("RenderSettings.ambientIntensity"));
        Assert.Contains("actualBrightness: 0.4", output.Values("PlayerPrefs.floats").Single());
    }

    [Fact]
    public void ResolutionListLocksTheHandlesUntilAChoice_AndEachChoiceSetsTheScreen() {
        // The open list (alpha 1) locks the handles. Picking resolution 2 closes the list and sets
        // 1680×1050 full screen. Calling pickResolution twice leaves the list closed.
        var output = Host.Play("key Space", "call TitleMenu.openOption", "call GraphicOptions.pickResolution", "print ResolutionOptions", "print HandleV",
            "call GraphicOptions.resolution2", "print ResolutionOptions", "print HandleV", "statics",
            "call GraphicOptions.resolution3", "call GraphicOptions.pickResolution", "call GraphicOptions.pickResolution",
            "print ResolutionOptions", "print HandleV", "statics");
        Assert.Equal(new[] { "1", "0", "0" }, output.Values("CanvasGroup.alpha"));
        Assert.Equal(new[] { "False", "True", "True" }, output.Values("Button.interactable"));
        Assert.Equal(new[] { "1680", "1920" }, output.Values("Screen.width"));
        Assert.Equal(new[] { "1050", "1080" }, output.Values("Screen.height"));
        Assert.Equal(new[] { "True", "True" }, output.Values("Screen.fullScreen"));
    }

    [Fact]
    public void VolumesSetTheMixer_AndTheNextSceneRestoresThem() {
        // Each volume goes to its own mixer value, and the music slider in level 1 shows -20
        // again.
        var output = Host.Play("key Space", "call TitleMenu.openOption", "call Sound.setMusicVolume -20", "call Sound.setSoundEffectVolume -10",
            "call Sound.setVolume -5", "print SliderM", "call TitleMenu.openLevel", "call LevelSelection.selectLevel1", "call LevelSelection.startLevel",
            "frames 2", "print HUD_Canvas/OptionWindow", "print SliderM");
        Assert.Equal(new[] { "-20", "-20" }, output.Values("Slider.value"));
        Assert.Equal("MasterMixer [values: {musicVolume: -20, sfxVolume: -10, volume: -5}]", output.Values("TitleMenu.MasterMixer").Single());
    }

    [Fact]
    public void ASelectedHandleUnlocksItsSliderAlone_AndCancelWithAJoystickGoesBackToIt() {
        // Only the selected handle's slider is unlocked. Cancel locks it again and reselects its
        // handle.
        var output = Host.Play("joysticks 1", "key Space", "call TitleMenu.openOption", "call Sound.interactingSlider_V",
            "print SliderV", "print HandleM", "print Dropdown", "print EventSystem", "button Cancel P1", "print SliderV", "print EventSystem");
        Assert.Equal(new[] { "True", "False" }, output.Values("Slider.interactable"));
        Assert.Equal(new[] { "False", "False" }, output.Values("Button.interactable"));
        Assert.Equal(new[] { "SliderV", "HandleV" }, output.Values("EventSystem.currentSelectedGameObject"));
    }

    [Fact]
    public void ControlsShowTheFirstPageThenTheSecond_AndAStraightDPadPressSelectsTheOptionsFirstButton() {
        // Each activateControlSlide call switches the page. A vertical D-pad press in the options
        // selects HandleB and hides the cursor.
        var output = Host.Play("key Space", "call TitleMenu.openControl", "call Controls.activateControlSlide", "print Showcase1", "print Showcase2",
            "call Controls.activateControlSlide", "print Showcase1", "print Showcase2",
            "call TitleMenu.openOption", "axis D-Pad Vertical 1", "frames 1", "print EventSystem", "statics");
        Assert.Equal(new[] { "True", "False" }, output.Active("Showcase1"));
        Assert.Equal(new[] { "False", "True" }, output.Active("Showcase2"));
        Assert.Equal(new[] { "HandleB" }, output.Values("EventSystem.currentSelectedGameObject"));
        Assert.Equal(new[] { "False" }, output.Values("Cursor.visible"));
    }

    [Fact]
    public void ACommandTheHostCannotCarryOutSaysSo_AndTheHostReadsOn() {
        // A command that cannot run reports "cannot do:", and the next one still runs. The title
        // scene has no Player 1 to touch.
        var output = Host.Play("print No Such Object", "jump", "touch Player 1, Bomb", "statics");
        Assert.Contains("cannot do: print No Such Object", output);
        Assert.Contains("cannot do: jump", output);
        Assert.Contains("cannot do: touch Player 1, Bomb", output);
        Assert.Equal(new[] { "0" }, output.Values("scene"));
    }
}
