/*
 * Plays scene 0 through Play's commands and checks the game's rules from start-up through death
 * and replay. Each test begins with Play.Start, which wipes PlayerPrefs, seeds Random with 1 and
 * writes its arguments as the settings file, so tile layouts repeat from run to run. Static flags
 * on Program are set only around Start and set back before asserting.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
    /// <summary>
    /// Every tile in the scene, lowest first by the y of its taskaskurmire, so index 0 is the
    /// bottom one.
    /// </summary>
    static Magijosburtai[] Tiles()
    {
        return Object.FindObjectsOfType<Magijosburtai>().OrderBy(t => t.taskaskurmire.transform.position.y).ToArray();
    }

    // Starts the run and taps on until a long tile is the next to play.
    static void TapUntilALongTileIsNext()
    {
        Play.Do("tap");
        // Gives up after 20 more taps, one every 0.1 s, if no long tile comes next.
        for (var i = 0; i < 20 && !Program.Status().Contains("next: long"); i++)
        {
            Play.Do("tap", "wait 0.1");
        }
    }

    [Fact]
    public void StartSavesTheSettingsMutesTheMusicAndLaysFiveTiles()
    {
        var game = Play.Start("AdInt=4");
        Assert.Equal(4, PlayerPrefs.GetInt("AdInt"));
        Assert.Equal(0, game.MusicPlayer.GetComponent<AudioSource>().volume);
        Assert.Equal("0", game.kieklavos.text);
        Assert.Equal(5, Tiles().Length);
        Assert.True(AdsManager.Instance.IsVideoAdReady());
    }

    [Fact]
    public void ClimbLaysATileEach245UnitsNeverInTheLaneOfTheLastOne()
    {
        var game = Play.Start();
        Play.Die();
        // Each tile's lane is the x of its button sprite, read bottom to top.
        var lanes = Tiles().Select(t => t.ButtonSprite.GetComponent<RectTransform>().anchoredPosition.x).ToList();
        // Five tiles at start plus one per 2.45 units climbed: a camera at y 10 gives 5 +
        // ceil(4.08) = 10 tiles.
        Assert.Equal(5 + (int)Math.Ceiling(game.transform.position.y / 2.45f), lanes.Count);
        // Zipping the list with itself shifted by one pairs each tile with the next, which must
        // sit in another lane.
        Assert.All(lanes.Zip(lanes.Skip(1)), lane => Assert.NotEqual(lane.First, lane.Second));
    }

    /// <summary>
    /// With the mode on, LngInt 0 gives no long tiles and 100 gives only long ones; with it off,
    /// even 99 gives none.
    /// </summary>
    [Theory]
    [InlineData("LngInt=0", true, false)]
    [InlineData("LngInt=100", true, true)]
    [InlineData("LngInt=99", false, false)]
    public void LngIntAndLongTilesModeChooseTheTile(string setting, bool longTilesMode, bool longTiles)
    {
        // The flag is static and takes effect while Start builds the scene, so it is set just
        // before and turned back on right after.
        Program.LongTilesMode = longTilesMode;
        Play.Start(setting);
        Program.LongTilesMode = true;
        Assert.All(Tiles(), t => Assert.Equal(longTiles, t.isThisAlongTile));
    }

    [Fact]
    public void FirstTapScoresStartsTheClimbAndTheMusicOnce()
    {
        var game = Play.Start("LngInt=0");
        var tile = Tiles()[0];
        Play.Do("tap");
        tile.disablebutton();
        Play.Do("wait 0.1");
        var music = game.MusicPlayer.GetComponent<AudioSource>();
        Assert.Equal("1", game.kieklavos.text);
        Assert.False(tile.GetComponent<Button>().interactable);
        Assert.False(game.textaskurprdz.activeInHierarchy);
        // The music must be playing from startmusicat and louder than the 0 that Start left it at.
        Assert.True(music.isPlaying && music.time == game.startmusicat && music.volume > 0.1f);
        Assert.True(game.transform.position.y > 0.5f);
    }

    [Fact]
    public void HeldLongTileFillsAtTheCameraSpeed()
    {
        var game = Play.Start("LngInt=50");
        TapUntilALongTileIsNext();
        Play.Do("tap");
        // The held long tile is the one whose fill animation is showing.
        var fill = Tiles().First(t => t.isThisAlongTile && t.LongTileAnimation.activeInHierarchy).LongTileAnimation.transform;
        float camera = game.transform.position.y, start = fill.position.y, score = Magija.lavosvnt;
        Play.Do("wait 0.4", "release");
        // Over the 0.4 s hold the fill must rise as far as the camera, within 0.2 units.
        Assert.Equal(game.transform.position.y - camera, fill.position.y - start, 0.2);
        Assert.Equal(score + 2, Magija.lavosvnt);
    }

    /// <summary>
    /// Points grow with the hold: a release at once gives 1, a 1 s hold gives 3, and the 0.4 s hold
    /// above gives 2.
    /// </summary>
    [Theory]
    [InlineData("0", 1)]
    [InlineData("1", 3)]
    public void LongTileScoresByHowFarItFilled(string seconds, int points)
    {
        Play.Start("LngInt=50");
        TapUntilALongTileIsNext();
        var score = Magija.lavosvnt;
        Play.Do("tap", "wait " + seconds, "release");
        Assert.Equal(score + points, Magija.lavosvnt);
    }

    [Fact]
    public void SpeedRisesEveryThreeSecondsThenHoldsAtTheMax()
    {
        var game = Play.Start("SpeedIni=14", "SpeedInc=0.6", "SpeedMax=15");
        // The first tap brings one 0.6 step, 14 to 14.6; after 3.1 s comes another, 15.2; the step
        // after that leaves 15, the SpeedMax.
        Play.Do("tap");
        Assert.Equal(14.6f, game.lavaosgreitis, 3);
        Play.Do("wait 3.1");
        Assert.Equal(15.2f, game.lavaosgreitis, 3);
        Play.Do("wait 3");
        Assert.Equal(15f, game.lavaosgreitis, 3);
    }

    /// <summary>
    /// The stored best is shown when it is higher than the run's score of 1; otherwise the score
    /// is.
    /// </summary>
    [Theory]
    [InlineData(5, "5")]
    [InlineData(0, "1")]
    public void MissEndsTheRunAndShowsTheScoreAndBestASecondLater(int best, string shown)
    {
        var game = Play.Start("LngInt=0");
        PlayerPrefs.SetInt("best", best);
        var output = Play.Do("tap");
        // Waits in 0.1 s steps until the UI's canvas group stops taking raycasts, when the run has
        // ended but the death screen is not yet up.
        while (game.UI.GetComponent<CanvasGroup>().blocksRaycasts)
        {
            output += Play.Do("wait 0.1");
        }
        Assert.False(game.zaidimometui.activeInHierarchy || game.MusicPlayer.GetComponent<AudioSource>().isPlaying || game.UIdead.activeInHierarchy);
        Assert.Contains("sound: death", output);
        // A tap on the dead run finds nothing, and the one-second wait gives the death screen time
        // to appear.
        Assert.Equal("nothing to tap", Play.Do("wait 1", "tap").Trim());
        Assert.True(game.UIdead.activeInHierarchy);
        Assert.Equal("1", game.deathtext.text);
        Assert.Equal(shown, game.deathcbesttext.text);
    }

    /// <summary>
    /// With AdInt 3, five replays give two ads when AdOn is true and none when it is false.
    /// </summary>
    [Theory]
    [InlineData("true", 2)]
    [InlineData("false", 0)]
    public void PlayAgainLoadsSceneZeroWithAnAdEveryAdIntthReplay(string adOn, int ads)
    {
        var output = string.Empty;
        var first = Play.Start("AdInt=3", "AdOn=" + adOn);
        for (var replay = 0; replay < 5; replay++)
        {
            // Each round dies and presses again, which loads scene 0 anew, so Play.Game then finds
            // a fresh Magija whose score reads 0.
            output += Play.Die() + Play.Do("again");
        }
        Assert.NotSame(first, Play.Game());
        Assert.Equal("0", Play.Game().kieklavos.text);
        Assert.Equal(ads, Regex.Matches(output, "ad: ").Count);
    }

    [Fact]
    public void RemoteSettingsTakeProductKeysOverPlainOnesAndDefaults()
    {
        // The key with the X.MagicTiles. prefix outranks the plain AdInt, an unset LngInt falls
        // back to 9, and the logged line shows the speed defaults 7.2 and 0.4 beside the sent
        // SpeedMax.
        var output = Play.Capture(() => Play.Start("AdInt=3", "X.MagicTiles.AdInt=5", "SpeedMax=20"));
        Assert.Equal(5, Magija.AdInt);
        Assert.Equal(9, Magija.LngInt);
        Assert.Equal(20f, PlayerPrefs.GetFloat("SpeedMax"));
        Assert.Contains("AdInt: 5 | SpeedIni: 7.2 | SpeedInc: 0.4 | SpeedMax: 20", output);
    }

    [Fact]
    public void UpdateBoardOpensItsSourceThenLetsThePlayerClose()
    {
        var game = Play.Start("UpdOn=true", "UpdOpt=false", "UpdSource=https://example.com/new");
        Assert.True(game.MessageBoard.activeInHierarchy);
        Assert.False(game.IsejimoMyg.activeInHierarchy);
        // The update command prints the address the board opens, taken from UpdSource.
        Assert.Contains("open: https://example.com/new", Play.Do("update"));
        Play.Do("close");
        Assert.False(game.MessageBoard.activeInHierarchy);
    }

    [Fact]
    public void ReverseModeTurnsTheViewAndPlaysAsBefore()
    {
        Program.ReverseMode = true;
        var game = Play.Start();
        Program.ReverseMode = false;
        Play.Do("tap", "wait 0.2");
        // Turning the up vector by the camera's rotation gives a y of -1, so the view is upside
        // down, yet the camera still climbs past 1.
        Assert.Equal(-1, (game.transform.rotation * Vector3.up).y, 3);
        Assert.True(game.transform.position.y > 1);
    }
}
