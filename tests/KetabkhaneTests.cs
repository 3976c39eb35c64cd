/*
 * Exercises the library section through scripted clicks, waits and escapes. One test opens the
 * quatrain and fragment lists and checks each reading page against its data file. The other checks
 * that back and escape leave a reading page, then the list, then the library, ending in scene 0.
 */
using System.Linq;

public class KetabkhaneTests
{
    [Fact]
    public void QuatrainsAndFragmentsOpenFromTheirLists()
    {
        Game.NewRun();
        var opening = Game.Run("click btnKetabkhane", "wait 1.7", "show");
        foreach (var shown in new[] { "ketabdar", "[btnBack]", "[btnList]" })
            Assert.Contains(shown, opening);
        Assert.DoesNotContain("paperList", opening);
        // The quatrain list container has no children before btnList is clicked, so its items are
        // added only after this point.
        Assert.Empty(Game.Find<KetabkhaneUIControler>().listRobaieeha.transform.children);
        var quatrains = Game.Run("wait 2.1", "click btnList", "wait 1", "show");
        Assert.Equal("لیست رباعی ها", Game.Text("headerText"));
        Assert.Equal(42, quatrains.Count(l => l == "[RobaieeListItem]"));
        Assert.Contains("number: رباعی شماره 42", quatrains);
        var fragments = Game.Run("click btnGhete", "wait 2", "show");
        Assert.Equal("لیست قطعه ها", Game.Text("headerText"));
        Assert.Equal(34, fragments.Count(l => l == "[GheteListItem]"));
        Assert.Contains("number: قطعه شماره 34", fragments);
        // Items can be clicked by their full label; entry number 2 is index 1 of the '#'-split
        // file.
        Game.Run("click btnRobaiee", "wait 2", "click رباعی شماره 2", "wait 2");
        Assert.Equal("رباعی شماره 2", Game.Text("headerText"));
        Assert.Equal(Game.Data("robaieeha.txt", '#')[1], Game.Text("robaiee_ghete"));
        Game.Run("click btnBack2", "wait 2", "click btnGhete", "wait 2", "click قطعه شماره 3", "wait 2");
        Assert.Equal("قطعه شماره 3", Game.Text("headerText"));
        Assert.Equal(Game.Data("gheteha.txt", '#')[2], Game.Text("robaiee_ghete"));
        // btnBack2 returns to the fragment list, where clicking the plain number also selects an
        // item.
        Game.Run("click btnBack2", "wait 2", "click 2", "wait 2");
        Assert.Equal("قطعه شماره 2", Game.Text("headerText"));
        Assert.Equal(Game.Data("gheteha.txt", '#')[1], Game.Text("robaiee_ghete"));
    }

    [Fact]
    public void BackLeavesAReadingPageThenTheListThenTheLibrary()
    {
        Game.NewRun();
        Game.Run("click btnKetabkhane", "wait 4", "click btnList", "wait 1", "click btnGhete", "wait 2", "click قطعه شماره 1", "wait 2");
        Game.Run("click btnBack2", "wait 2");
        Assert.Equal("لیست قطعه ها", Game.Text("headerText"));
        // Escape from a quatrain page returns to the quatrain list and removes the reading scroll
        // view.
        Game.Run("click btnRobaiee", "wait 2", "click رباعی شماره 1", "wait 2", "escape", "wait 2");
        Assert.Equal("لیست رباعی ها", Game.Text("headerText"));
        Assert.Null(Game.Find("scroolRobaiee_Ghete"));
        Game.Run("escape", "wait 1");
        Assert.Null(Game.Find("paperList"));
        Assert.NotNull(Game.Find("ketabdar"));
        Game.Run("click btnBack", "wait 2");
        Assert.Equal(0, UnityEngine.Engine.scene);
    }
}
