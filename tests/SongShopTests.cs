/*
 * Checks the song shop through Play's pick, songs and again commands: which songs are listed and
 * locked, when the shop shows, and how ads unlock a song that stays unlocked across reloads.
 * Advertisement.Result is static, so a test that changes it sets it back to Finished before
 * asserting.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

public class SongShopTests
{
    /// <summary>
    /// Single throws unless exactly one button carries the id.
    /// </summary>
    static ButtonScript Song(int id)
    {
        return Object.FindObjectsOfType<ButtonScript>().Single(b => b.id == id);
    }

    [Fact]
    public void ShopListsTheSongsOnTheFirstLoadOnly()
    {
        Play.Start();
        var songs = Object.FindObjectsOfType<ButtonScript>().OrderBy(b => b.id).Select(b => b.SongText.text + "/" + b.ArtistText.text);
        Assert.Equal(new[] { "Magic Tiles/Theme", "Lava Run/DJ Tile", "Moonlight/Piano Trio", "Untitled/" }, songs);
        Assert.False(Song(0).LockUnlockImage.activeInHierarchy);
        Assert.True(Song(1).LockUnlockImage.activeInHierarchy);
        Play.Die();
        Play.Do("again");
        // After a replay the shop canvas is gone.
        Assert.Null(GameObject.Find("SongShopCanvas"));
    }

    [Fact]
    public void LckOnOffHidesTheShopAndItsButton()
    {
        Play.Start("LckOn=false");
        Assert.Null(GameObject.Find("SongShopCanvas"));
        Play.Die();
        Assert.Null(GameObject.Find("PickASong"));
    }

    [Fact]
    public void LockedSongIsUnlockedAfterLckIntAdsThenPlayedAndKept()
    {
        var game = Play.Start("LckInt=2");
        // With LckInt 2 the first pick shows one ad and leaves the song locked; the second ad
        // unlocks it and loads its clip.
        var output = Play.Do("pick 1");
        Assert.True(Song(1).LockUnlockImage.activeInHierarchy);
        output += Play.Do("pick 1");
        Assert.Equal(2, Regex.Matches(output, "ad: ").Count);
        Assert.False(Song(1).LockUnlockImage.activeInHierarchy);
        Assert.Equal("Lava Run - DJ Tile", game.MusicPlayer.GetComponent<AudioSource>().clip.name);
        Play.Do("pick 1");
        Assert.Null(GameObject.Find("SongShopCanvas"));
        Play.Die();
        // Opening the songs before again brings the shop back on the reload, with song 1 still
        // unlocked.
        Play.Do("songs", "again");
        Assert.False(Song(1).LockUnlockImage.activeInHierarchy);
    }

    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void AdNotWatchedToTheEndUnlocksNothingThenOrAtTheNextAd(ShowResult result)
    {
        Play.Start();
        // A skipped or failed ad must not unlock the song, and the finished ad on the next replay
        // must not credit it either, so song1 stays 0.
        Advertisement.Result = result;
        Play.Do("pick 1");
        Advertisement.Result = ShowResult.Finished;
        Assert.True(Song(1).LockUnlockImage.activeInHierarchy);
        Play.Die();
        Assert.Contains("ad: ", Play.Do("again"));
        Assert.Equal(0, PlayerPrefs.GetInt("song1"));
    }

    [Fact]
    public void OpenSongsShowsTheShopOnTheNextLoad()
    {
        Play.Start();
        Play.Do("pick 0");
        Play.Die();
        Play.Do("songs", "again");
        Assert.NotNull(GameObject.Find("SongShopCanvas"));
    }
}
