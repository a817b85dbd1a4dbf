using System.Globalization;
using Xunit;

public class RoundTests {
    /// <summary>
    /// Script prefix that leaves the title screen and starts level 1 from the level selection. The
    /// first round then opens on the tutorial.
    /// </summary>
    static readonly string[] ToLevel1 = { "key Space", "call TitleMenu.openLevel", "call LevelSelection.selectLevel1", "call LevelSelection.startLevel" };
    // Player 1 plants the bomb in player 2's base and waits for the base to blow up.
    static readonly string[] Player1WinsARound = { "touch Player 1, Bomb", "touch Player 1, Base2", "seconds 7" };

    /// <summary>
    /// Reads the x part of a printed vector with the invariant culture, so "(0.67, 0.00, 0.00)"
    /// gives 0.67 on any machine locale.
    /// </summary>
    static float X(string vector) => float.Parse(vector.Trim('(', ')').Split(',')[0], CultureInfo.InvariantCulture);

    [Fact]
    public void FirstRoundShowsTheTutorial_ThenCountsDownInRealSeconds() {
        // Time.timeScale stays 0 through the tutorial and the countdown, so the countdown must
        // advance on unscaled time. The "seconds" steps check each number a second apart.
        var output = Host.Play(ToLevel1.Concat(new[] {
            "frames 2", "statics", "seconds 1", "key Space", "print TutorialLevel1", "seconds 1.5", "key Space", "print TutorialLevel1",
            "seconds 1", "print HUD_Canvas/RoundStartText", "seconds 2.5", "print HUD_Canvas/RoundStartText", "seconds 1", "print HUD_Canvas/RoundStartText",
            "seconds 1", "print HUD_Canvas/RoundStartText", "statics", "seconds 1", "print HUD_Canvas/RoundStartText", "statics" }).ToArray());
        // The Space press one second in leaves the tutorial up; the one 1.5 seconds later closes
        // it.
        Assert.Equal(new[] { "True", "True", "False" }, output.Values("RoundStart.tutorialOn").Take(1).Concat(output.Active("TutorialLevel1")));
        Assert.Equal(new[] { "\"ROUND 1\"", "\"3\"", "\"2\"", "\"1\"", "\"\"" }, output.Values("Text.text"));
        Assert.Equal(new[] { "0", "0", "1" }, output.Values("Time.timeScale"));
        Assert.Equal(new[] { "False", "False", "True" }, output.Values("RoundStart.roundStarted"));
    }

    [Fact]
    public void PlayerOneMovesOnTheKeys_OnlyOnceTimeRuns_AndDashesOnAFullEnoughBar() {
        // Input held before the round starts must not move Player 1: after 2.5 s it is still at
        // its start, x = -6.
        var output = Host.Play(ToLevel1.Concat(new[] { "axis Horizontal 1", "seconds 2.5", "print Player 1", "axis Horizontal 0", "key Space", "seconds 6.1",
            "axis Horizontal 1", "frames 2", "print Player 1" }).ToArray());
        Assert.Equal("(-6.00, 0.00, 0.00)", output.Positions("Player 1")[0]);
        Assert.Equal(new[] { "(0.00, 0.00, 0.00)", "(0.67, 0.00, 0.00)" }, output.Values("Rigidbody.velocity"));

        // A Space press with count 5 gives no dash. One with count 30 dashes at 8 along x and
        // fires the Dash trigger once.
        output = Host.Play(Host.IntoLevel(1, "mouse 960 540", "key Space 5", "frames 1", "print Player 1", "key Space 30", "frames 1", "print Player 1", "print Player 1/Poly_Bird"));
        var velocity = output.Values("Rigidbody.velocity");
        Assert.Equal("(0.00, 0.00, 0.00)", velocity[0]);
        // Compared to two decimals.
        Assert.Equal(8, X(velocity[1]), 2);
        Assert.Equal(new[] { "[\"Dash\"]" }, output.Values("Animator.triggers"));
    }

    [Fact]
    public void DiagonalInputIsDivided_AndTheSpeedIsCapped() {
        var output = Host.Play(Host.IntoLevel(1, "axis Horizontal 1", "axis Vertical 1", "frames 2", "print Player 1", "frames 60", "print Player 1"));
        // One axis gives 0.67 after two frames, two axes give 0.48 each. The cap holds the length
        // at about 8, since sqrt(5.66² + 5.66²) ≈ 8.00, the same as the dash speed.
        Assert.Equal(new[] { "(0.48, 0.00, 0.48)", "(5.66, 0.00, 5.66)" }, output.Values("Rigidbody.velocity"));
    }

    [Fact]
    public void LeftSticksMoveTheJoystickPlayers() {
        // With one joystick the P1 stick drives Player 2 and Player 1 stays on the keys; with two
        // joysticks it drives Player 1. A 0.3 tilt gives the same 0.67 as a full key.
        var output = Host.Play(Host.IntoLevel(1, "joysticks 1", "axis LeftJoystickHorizontal_P1 0.3", "frames 2", "print Player 1", "print Player 2",
            "joysticks 2", "frames 2", "print Player 1"));
        Assert.Equal(new[] { "(0.00, 0.00, 0.00)", "(0.67, 0.00, 0.00)", "(0.67, 0.00, 0.00)" }, output.Values("Rigidbody.velocity"));
    }

    [Fact]
    public void TheMouseAimsPlayerOne_AndARightStickAimsPlayerTwo_AlongBothOfItsAxes() {
        var output = Host.Play(Host.IntoLevel(1, "mouse 960 940", "frames 1", "print Pointer", "print Player 1/Aim",
            "joysticks 1", "axis RightJoystickHorizontal_P1 1", "frames 1", "print Player 2/Aim", "statics",
            "axis RightJoystickHorizontal_P1 0", "axis RightJoystickVertical_P1 1", "frames 1", "print Player 2/Aim"));
        // The mouse at (960, 940) puts the pointer at (0, 0.5, 10).
        Assert.Equal(new[] { "(0.00, 0.50, 10.00)" }, output.Positions("Pointer"));
        // In order: the pointer, Player 1's aim toward it, Player 2's aim with the stick right,
        // then Player 2's aim with the stick up only.
        Assert.Equal(new[] { "yaw 0.0", "yaw -149.0", "yaw -90.0", "yaw 0.0" }, output.Values("Transform.rotation"));
        Assert.Equal(new[] { "-1" }, output.Values("AimController.xPlayer2"));
    }

    [Fact]
    public void TheBulletFliesAlongTheAimAndComesBack_NotWhileTheGunCoolsDown_AndAtOnceFromAWall() {
        // A press right after the bullet is back does nothing. Half a second later it fires again,
        // and a wall hit sends it back within one frame.
        var output = Host.Play(Host.IntoLevel(1, "mouse 1200 540", "frames 1", "key Mouse0", "frames 10", "print BulletP1", "seconds 0.5", "print BulletP1",
            "key Mouse0", "print BulletP1", "seconds 0.5", "key Mouse0", "print BulletP1", "touch BulletP1/WallHit, Wall", "frames 1", "print BulletP1"));
        Assert.Equal(new[] { "True", "False", "False", "True", "False" }, output.Values("BulletBahaviour.shootActive"));
        var x = output.Positions("BulletP1").Select(X).ToList();
        Assert.True(x[0] > -5, "the bullet flies toward the pointer");
        // Back at the player, who never moved from x = -6.
        Assert.Equal(-6, x[1], 2);
    }

    [Fact]
    public void AHitStunsTheOtherPlayer_FrozenUnableToAimOrShoot_ForTheStunTime() {
        // With one joystick these P1 axes steer Player 2. For the first second its moves, aim and
        // trigger are all ignored.
        var output = Host.Play(Host.IntoLevel(1, "mouse 1200 540", "frames 1", "key Mouse0", "touch BulletP1, Player 2", "joysticks 1",
            "axis LeftJoystickHorizontal_P1 1", "axis RightJoystickHorizontal_P1 1", "axis Triggers_P1 1", "seconds 1", "print Player 2", "print Player 2/Aim",
            "print BulletP2", "seconds 1", "frames 2", "print Player 2", "print Player 2/Aim", "print BulletP2"));
        Assert.Equal(new[] { "True", "False" }, output.Values("MovementController.stun"));
        Assert.Equal(new[] { "True", "False" }, output.Values("AimController.stun"));
        Assert.Equal(new[] { "False", "True" }, output.Values("BulletBahaviour.shootActive"));
        var x = output.Positions("Player 2").Select(X).ToList();
        // Player 2 starts at x = 6.
        Assert.Equal(6, x[0], 2);
        Assert.True(x[1] > 6, "moves again once the stun is over");
    }

    [Fact]
    public void TouchingTheBombPicksItUp_AndTouchingTheOtherPlayerHandsItOverAfterTheCooldown() {
        // The second touch right after the handover falls inside the cooldown and changes nothing;
        // after a second the bomb goes back.
        var output = Host.Play(Host.IntoLevel(1, "touch Player 1, Bomb", "frames 1", "statics", "print Bomb", "print Player 1/Poly_Bird/Sphere_Bomb",
            "touch Player 1, Player 2", "statics", "untouch Player 1, Player 2", "touch Player 1, Player 2", "statics",
            "seconds 1", "untouch Player 1, Player 2", "touch Player 1, Player 2", "statics"));
        Assert.Equal(new[] { "1", "2", "2", "1" }, output.Values("BombSwitch.playerWithBomb"));
        Assert.Equal("True", output.Values("BombSwitch.bombTimerStart")[0]);
        // The picked-up bomb can no longer be found by name.
        Assert.Contains("cannot do: print Bomb", output);
        Assert.StartsWith("LightOn", output.Values("MeshRenderer.material").Single());
    }

    [Fact]
    public void WhenTheTimeRunsOutTheHolderExplodes_AndTheLastHalfSecondAllowsNoHandover() {
        // The fuse runs out between 19.6 s and 20.1 s. A touch at 19.6 s does not pass the bomb,
        // so Player 1 explodes and Player 2 wins.
        var output = Host.Play(Host.IntoLevel(1, "touch Player 1, Bomb", "seconds 19.6", "touch Player 1, Player 2", "seconds 0.5", "statics",
            "print Player 1/Explosion", "print Main Camera", "seconds 1.6", "print Player 1/Poly_Bird", "print Player 1/Explosion", "statics",
            "print HUD_Canvas/Game Over Screen/WinnerText"));
        Assert.Equal(new[] { "1", "0" }, output.Values("BombSwitch.playerWithBomb"));
        Assert.Equal(new[] { "0", "0" }, output.Values("Time.timeScale"));
        Assert.Equal(new[] { "True", "True" }, output.Active("Player 1/Explosion"));
        Assert.Equal(new[] { "True" }, output.Values("ScreenShake.isShaking"));
        Assert.Equal(new[] { "False" }, output.Active("Player 1/Poly_Bird"));
        // Explosion particles keep playing while timeScale is 0 and are frozen 1.6 s later.
        Assert.Equal(new[] { "False", "True" }, output.Values("UnscaledTimeParticle.freeze"));
        Assert.Equal(new[] { "2", "2" }, output.Values("GameOver.PlayerWon"));
        // The first print comes before the win.
        Assert.Equal(new[] { "1" }, output.Values("GameOver.times_Player2_won").Skip(1));
        Assert.Equal(new[] { "\"PINK WINS!\"" }, output.Values("Text.text"));
    }

    [Fact]
    public void TheBombIsPlantedInTheOtherBase_BlinksOnceThePlanterLeaves_OnlyOnceAfterLeavingAgain_AndTheOwnerTakesItBack() {
        // Player 1's own base, Base1, does not take the bomb; Base2 does. Leaving starts one
        // blink, and leaving again 0.25 s later must not start another.
        var output = Host.Play(Host.IntoLevel(2, "touch Player 1, Bomb", "touch Player 1, Base1", "frames 1", "statics", "touch Player 1, Base2", "frames 1",
            "statics", "print Base2/Bomb_Planted", "print BaseTimer", "untouch Player 1, Base2", "seconds 0.25", "touch Player 1, Base2",
            "untouch Player 1, Base2", "seconds 0.3", "print Base2/Light_On", "seconds 0.45", "print BaseTimer", "print Base2",
            "touch Player 2, Base2", "frames 1", "statics"));
        Assert.Equal(new[] { "0", "2", "0" }, output.Values("BaseController.baseWithBomb"));
        Assert.Equal(new[] { "1", "0", "2" }, output.Values("BombSwitch.playerWithBomb"));
        Assert.Equal(new[] { "True" }, output.Active("Base2/Bomb_Planted"));
        Assert.Equal(new[] { "True" }, output.Active("Base2/Light_On")); // a second blink would have switched it off
        // The base countdown shows 5, then 4 about a second later.
        Assert.Equal(new[] { "\"5\"", "\"4\"" }, output.Values("Text.text"));
        Assert.Equal(new[] { "True" }, output.Values("BombInBaseBlinkBehaviour.baseBlink"));
    }

    [Fact]
    public void WhenTheBaseTimeRunsOutTheBaseExplodes_AndThePlanterWins() {
        // The base timer runs out within 5.1 s. The planter wins and the game freezes.
        var output = Host.Play(Host.IntoLevel(2, "touch Player 1, Bomb", "touch Player 1, Base2", "seconds 5.1", "statics", "print Base2/Explosion",
            "seconds 1.6", "print Base2/Light_On", "statics"));
        Assert.Equal(new[] { "1", "1" }, output.Values("GameOver.PlayerWon"));
        Assert.Equal(new[] { "0", "0" }, output.Values("Time.timeScale"));
        Assert.Equal(new[] { "True" }, output.Active("Base2/Explosion"));
        Assert.Equal(new[] { "False" }, output.Active("Base2/Light_On"));
        Assert.Equal(new[] { "0", "1" }, output.Values("GameOver.times_Player1_won"));
    }

    [Fact]
    public void LeavingTheActivatorSwitchesTheLaserDoorOnForItsCooldown_AndTheDoorSlowsABody() {
        // Leaving the activator, not just touching it, switches the door on. Three seconds later
        // it is off again.
        var output = Host.Play(Host.IntoLevel(1, "touch Player 1, LaserDoorActivator", "untouch Player 1, LaserDoorActivator", "print LaserDoor",
            "axis Horizontal 1", "frames 30", "touch Player 1, LaserDoor", "frames 1", "print Player 1", "seconds 3",
            "print LaserDoor", "print LaserDoorActivator/LaserDoorOpenSound", "print LaserDoorActivator/LaserDoorCloseSound"));
        Assert.Equal(new[] { "True", "True", "False" }, output.Values("CapsuleCollider.enabled")); // the door, the player, the door
        Assert.Equal(new[] { "True", "False" }, output.Values("MeshRenderer.enabled"));
        Assert.True(X(output.Values("Rigidbody.velocity").Single()) < 8, "the door slows the player under the top speed");
        Assert.Equal(new[] { "True", "True" }, output.Values("AudioSource.isPlaying"));
    }

    [Fact]
    public void BestOfFive_CountsTheWins_AndAtThreeOnlyTryAgainReturnAndNextLevelRemain() {
        // Level 3, with three rounds won by Player 1. Each 5.1 s wait lets the new round's start
        // pass before the bomb script plays again.
        var output = Host.Play(Host.IntoLevel(3, Player1WinsARound.Concat(new[] {
            "print HUD_Canvas/Game Over Screen/WinnerText", "print WinnerPanelBlue", "print Crystal LL Color", "statics",
            "call GameOver.initiateNextRound", "frames 2", "print HUD_Canvas/RoundStartText", "seconds 5.1" }).Concat(Player1WinsARound)
            .Concat(new[] { "call GameOver.initiateNextRound", "seconds 5.1" }).Concat(Player1WinsARound).Concat(new[] {
            "print HUD_Canvas/Game Over Screen/Next Round", "print HUD_Canvas/Game Over Screen/Try Again", "print HUD_Canvas/Game Over Screen/Next Level",
            "print Crystal M Color P1", "statics", "call GameOver.tryAgain", "frames 2", "statics" }).ToArray()));
        Assert.Equal(new[] { "\"BLUE WINS!\"", "\"ROUND 2\"" }, output.Values("Text.text"));
        Assert.Equal(new[] { "True", "True" }, new[] { "WinnerPanelBlue", "Crystal LL Color" }.Select(o => output.Active(o).Single()));
        // Wins count 1, then 3 after the third round. The count goes to 0 once tryAgain starts a
        // new match in the same scene.
        Assert.Equal(new[] { "1", "3", "0" }, output.Values("GameOver.times_Player1_won"));
        Assert.Equal(new[] { "False", "True", "True", "True" },
            new[] { "Next Round", "Try Again", "Next Level" }.Select(b => output.Active("HUD_Canvas/Game Over Screen/" + b).Single()).Append(output.Active("Crystal M Color P1").Single()));
        // The tutorial is off on later rounds and back on after tryAgain.
        Assert.Equal(new[] { "False", "False", "True" }, output.Values("RoundStart.tutorialOn"));
        Assert.Equal(new[] { "3", "3", "3" }, output.Values("scene"));
    }

    [Fact]
    public void GameOverButtonsLoadTheirScenes_AndLevelFourHasNoNextLevel() {
        // Level 4 has no Next Level button. The scene calls go to 1, then 2, then back to the
        // title, 0.
        var output = Host.Play(Host.IntoLevel(4, "print HUD_Canvas/Game Over Screen/Next Level", "call GameOver.jumpLevel1", "frames 1", "statics",
            "call GameOver.nextLevel", "frames 1", "statics", "call GameOver.returnToTitle", "frames 1", "statics"));
        Assert.Contains("cannot do: print HUD_Canvas/Game Over Screen/Next Level", output);
        Assert.Equal(new[] { "1", "2", "0" }, output.Values("scene"));
    }

    [Fact]
    public void EscapePausesOnlyAfterTheCountdown_OptionsLockThePauseMenuAndItsStartButton_AndReturnGoesToTheTitle() {
        // Escape during the countdown does nothing; 3.1 s later it pauses.
        var output = Host.Play(ToLevel1.Concat(new[] { "seconds 2.5", "key Space", "seconds 3", "key Escape", "statics", "seconds 3.1",
            "key Escape", "statics", "print HUD_Canvas/Pause Menu", "print Player 1/Aim", "print HUD_Canvas/LevelMusic", "print BaseTimer",
            "call TitleMenu.openOption", "frames 1", "print HUD_Canvas/Pause Menu/Resume", "button Start Button", "statics", "key Escape", "statics",
            "key Escape", "statics", "print HUD_Canvas/LevelMusic", "key Escape", "call PauseMenu.returnTitleScreen", "frames 1", "statics" }).ToArray());
        // The pause holds through Start Button and through the first Escape while the options are
        // open; the next Escape resumes.
        Assert.Equal(new[] { "False", "True", "True", "True", "False", "False" }, output.Values("PauseMenu.pauseActive"));
        Assert.Equal(new[] { "0", "0", "0", "0", "1", "1" }, output.Values("Time.timeScale"));
        Assert.Equal(new[] { "1", "1" }, output.Values("CanvasGroup.alpha"));
        Assert.Equal(new[] { "True", "False" }, output.Values("CanvasGroup.interactable"));
        Assert.Equal(new[] { "True" }, output.Values("AimController.stun"));
        // Music pitch drops to 0.75 while paused and returns to 1 on resume.
        Assert.Equal(new[] { "0.75", "1" }, output.Values("AudioSource.pitch"));
        Assert.Equal(new[] { "False" }, output.Active("BaseTimer"));
        Assert.Equal(new[] { "1", "1", "1", "1", "1", "0" }, output.Values("scene"));
    }
}
