/*
 * Drives the ghazal section through Game.Run command scripts and checks what each screen shows.
 * The first test walks from the opening view to the list, one ghazal and its interpretation. The
 * second retraces that path with btnBack2 and escape, one level per step, back to scene 0.
 */
using System.Linq;

public class GhazaliatTests
{
    [Fact]
    public void AGhazalOpensFromTheListAndTurnsToItsInterpretation()
    {
        Game.NewRun();
        var opening = Game.Run("click btnGHazaliat", "wait 4", "show");
        foreach (var shown in new[] { "navazande", "naghal", "tonbakzan", "[btnGhazaliat]", "[btnBack]" })
            Assert.Contains(shown, opening);
        // After the 4-second wait the section's opening view is up, but the list panel stays
        // closed until btnGhazaliat is clicked.
        Assert.DoesNotContain("panelOfList", opening);
        var list = Game.Run("click btnGhazaliat", "wait 2", "show");
        Assert.Equal(495, list.Count(l => l == "[GhazalListItem]"));
        Assert.Contains("number: 495", list);
        Game.Run("click 3", "wait 2");
        Assert.Equal("غزل شماره 3", Game.Text("headerText"));
        // Ghazal 3 is entry index 2 of the file split on '#', since list numbers start at 1.
        Assert.Equal(Game.Data("ghazalha.txt", '#')[2], Game.Text("ghazalText"));
        Assert.NotNull(Game.Find("playMode"));
        Game.Run("click btnTafsir", "wait 2");
        Assert.Equal("تفسیر غزل شماره 3", Game.Text("headerText"));
        Assert.Equal(Game.Data("tafsirha.txt", '*')[2], Game.Text("ghazalText"));
        Assert.Equal("متن غزل", Game.Text("btnTafsirText"));
        // btnTafsir toggles, so a second click returns to the ghazal text and its header.
        Game.Run("click btnTafsir", "wait 2");
        Assert.Equal("غزل شماره 3", Game.Text("headerText"));
        Assert.Equal(Game.Data("ghazalha.txt", '#')[2], Game.Text("ghazalText"));
    }

    [Fact]
    public void BackGoesUpOneLevelAtATime()
    {
        Game.NewRun();
        Game.Run("click btnGHazaliat", "wait 4", "click btnGhazaliat", "wait 2", "click 3", "wait 2", "click btnTafsir", "wait 2");
        Game.Run("click btnBack2", "wait 2");
        Assert.Equal("غزل شماره 3", Game.Text("headerText"));
        Game.Run("escape", "wait 2");
        Assert.Equal("لیست غزلیات", Game.Text("headerText"));
        Assert.NotNull(Game.Find("scroolOfPanelOfList"));
        Assert.Null(Game.Find("playMode"));
        Game.Run("click btnBack2", "wait 2");
        Assert.NotNull(Game.Find("navazande"));
        Assert.Null(Game.Find("panelOfList"));
        Game.Run("escape", "wait 2");
        Assert.Equal(0, UnityEngine.Engine.scene);
    }
}
