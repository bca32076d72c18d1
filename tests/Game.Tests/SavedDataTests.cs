/*
 * Tests the best-time file and the bool prefs without any scene, using a Game_start built on an
 * inactive object whose methods are called directly.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What the game keeps in the player's data folder: best times and PlayerPrefs.</summary>
public class SavedDataTests : GameTest
{
    /// <summary>
    /// The object is inactive, so Unity runs none of the component's startup callbacks when it is
    /// added.
    /// </summary>
    static Game_start Level(out Text best)
    {
        GameObject go = new GameObject("Game");
        go.SetActive(false);
        Game_start level = go.AddComponent<Game_start>();
        level.BestText = best = go.AddComponent<Text>();
        return level;
    }

    [Fact]
    public void BestTimeIsSavedCompressedAndOnlyAFasterFinishReplacesIt()
    {
        // No menu has run to install the data folder, so the best folder is made by hand.
        Directory.CreateDirectory(Path.Combine(Data, "best"));
        GB.LevelName = "The_begin";
        Game_start level = Level(out Text best);
        level.SaveBest(75.25f);
        byte[] saved = File.ReadAllBytes(Path.Combine(Data, "best", "The_begin"));
        // The saved bytes contain no '{', so the best time is not stored as plain JSON.
        Assert.DoesNotContain((byte)'{', saved);

        level.LoadBest();
        Assert.Equal("01:15:250", best.text);
        Assert.Equal(75.25f, GB.best_time);
        // A slower 80 s finish keeps 75.25 s. A faster 70.9996 s replaces it and shows 01:10:999,
        // so the milliseconds are cut off rather than rounded up to 01:11:000.
        level.SaveBest(80f);
        level.LoadBest();
        Assert.Equal("01:15:250", best.text);
        level.SaveBest(70.9996f);
        level.LoadBest();
        Assert.Equal("01:10:999", best.text);
    }

    [Fact]
    public void BoolsSurviveANewReadOfThePrefsFile()
    {
        Game.SetBool("tutorial", true);
        Game.SetBool("other", false);
        // SetBool writes playerprefs.json immediately, and a key that was never set reads as
        // false.
        Assert.True(File.Exists(Path.Combine(Data, "playerprefs.json")));
        Assert.True(Game.GetBool("tutorial"));
        Assert.False(Game.GetBool("other"));
        Assert.False(Game.GetBool("never set"));
    }
}
