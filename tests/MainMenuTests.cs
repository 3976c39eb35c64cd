/*
 * Covers the menu scene: data loading and music at start, a music toggle that persists across
 * runs, the exit rating panel, the sources panel, timed page transitions and ad display.
 * Game.NewRun starts a fresh run, and newUser: false keeps the saved choices of the previous run,
 * which the mute and exit tests rely on.
 */
using System.Linq;
using UnityEngine;

public class MainMenuTests
{
    [Fact]
    public void StartLoadsTheDataPlaysMusicAndKeepsOneMusicObject()
    {
        // Clearing the static loader arrays first makes the length check below prove that the
        // menu's start filled them again in this run.
        FileLoader.falResults = FileLoader.ghazalResults = FileLoader.tafsirResults = FileLoader.gheteResults = FileLoader.robaieeResults = null;
        Game.NewRun();
        var shown = Game.Run("wait 1", "show");
        Assert.Equal("scene 0", shown[0]);
        Assert.Contains(shown, l => l.StartsWith("playing music"));
        Assert.Equal(new[] { 6, 5, 5, 3, 3 }, new[] { FileLoader.falResults, FileLoader.ghazalResults, FileLoader.tafsirResults,
            FileLoader.gheteResults, FileLoader.robaieeResults }.Select(a => a.Length));
        Game.Run("click btnFal", "wait 4", "click btnBack", "wait 2");
        Assert.Equal(0, Engine.scene);
        // Coming back to scene 0 must not add a second object tagged music.
        Assert.Single(GameObject.FindGameObjectsWithTag("music"));
    }

    [Fact]
    public void MusicButtonMutesAndTheChoiceHoldsAtTheNextStart()
    {
        Game.NewRun();
        var muted = Game.Run("wait 1", "click btnMusic", "show");
        Assert.Contains("mute", muted);
        Assert.DoesNotContain("unmute", muted);
        Assert.Contains(muted, l => l.StartsWith("playing music") && l.EndsWith(" muted"));
        // The mute choice made above carries into this run.
        Game.NewRun(newUser: false);
        Assert.Contains(Game.Run("wait 1", "show"), l => l.StartsWith("playing music") && l.EndsWith(" muted"));
        var unmuted = Game.Run("click btnMusic", "show");
        Assert.Contains("unmute", unmuted);
        Assert.DoesNotContain(unmuted, l => l.EndsWith(" muted"));
    }

    [Fact]
    public void ExitAsksForARatingOnceThenQuits()
    {
        Game.NewRun();
        // A new user's first exit click opens the rating panel, and the second click quits.
        Assert.Contains("nazarPanel", Game.Run("wait 1", "click btnExitMain", "show"));
        Game.Run("click btnExitMain");
        Assert.True(Engine.quit);
        // A returning user quits at once, without the panel.
        Game.NewRun(newUser: false);
        Game.Run("wait 1", "click btnExitMain");
        Assert.True(Engine.quit);
        Game.NewRun();
        // Escape follows the same two-step exit as btnExitMain.
        Assert.Contains("nazarPanel", Game.Run("escape", "wait 0.1", "show"));
        Assert.False(Engine.quit);
        Game.Run("escape", "wait 0.1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void RatingButtonsStartTheirIntents()
    {
        foreach (var (button, uri) in new[] { ("btnBazar", "myket://comment?id=com.almenix.app.saraiehafez"),
            ("btnMyket", "myket://comment?id=com.almenix.app.saraiehafez"),
            ("btnIranApps", "http://iranapps.ir/app/com.almenix.app.saraiehafez?a=comment&r=5") })
        {
            Game.NewRun();
            Game.Run("click btnExitMain");
            // Each rating button starts a view intent with its own data and then closes the panel.
            Assert.Contains($"startActivity action=android.intent.action.VIEW data={uri} package=ir.mservices.market", Game.Run("click " + button));
            Assert.Null(Game.Find("nazarPanel"));
        }
    }

    [Fact]
    public void SourcesPanelOpensLinksAndCloses()
    {
        Game.NewRun();
        Assert.Contains("[btnGanjoor]", Game.Run("click btnManabe", "show"));
        Assert.Contains("OpenURL https://ganjoor.net", Game.Run("click btnGanjoor"));
        Assert.DoesNotContain("ManabePanel", Game.Run("click btnCloseManabe", "show"));
    }

    [Fact]
    public void PagesOpenAfterTheTransitionAndBackOrEscapeReturns()
    {
        Game.NewRun();
        foreach (var (button, scene) in new[] { ("btnFal", 1), ("btnGHazaliat", 2), ("btnKetabkhane", 3) })
            foreach (var back in new[] { "click btnBack", "escape" })
            {
                // At 1.5 seconds the menu is still shown; by 1.7 seconds the page scene (1, 2 or
                // 3) has loaded.
                Game.Run("click " + button, "wait 1.5");
                Assert.Equal(0, Engine.scene);
                Game.Run("wait 0.2");
                Assert.Equal(scene, Engine.scene);
                Game.Run("wait 2", back, "wait 1.8");
                Assert.Equal(0, Engine.scene);
            }
    }

    [Fact]
    public void AnAdShowsOnceInEachPageAndNeverInTheMenu()
    {
        Game.NewRun();
        // Five seconds in the menu and 4.6 in the page show no ad; the ad appears between 4.6 and
        // 4.8 seconds.
        Assert.DoesNotContain("ad shown in zone YOUR_TAPSELL_ZONE_ID", Game.Run("wait 5", "click btnFal", "wait 4.6"));
        Assert.Contains("ad shown in zone YOUR_TAPSELL_ZONE_ID", Game.Run("wait 0.2"));
        var others = Game.Run("click btnBack", "wait 2", "click btnGHazaliat", "wait 6", "click btnBack", "wait 2",
            "click btnKetabkhane", "wait 6", "click btnBack", "wait 2");
        Assert.Equal(2, others.Count(l => l == "ad shown in zone YOUR_TAPSELL_ZONE_ID"));
        // Within the same run, a second visit to the same page shows no further ad.
        Assert.DoesNotContain("ad shown in zone YOUR_TAPSELL_ZONE_ID", Game.Run("click btnFal", "wait 6"));
    }
}
