/*
 * Drives the Fal scene through console commands and checks each draw against the StreamingAssets
 * files: the ghazal and tafsir buttons must show the entries at the drawn verse's index, headed by
 * that index plus one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FalTests
{
    [Fact]
    public void ADrawShowsAVerseThenItsOwnGhazalAndInterpretation()
    {
        Game.NewRun();
        // The menu's btnFal loads scene 1 at the end of the frame; before any draw, neither paper
        // button is visible.
        Game.Run("click btnFal", "wait 4");
        Assert.Null(Game.Find("btnGhazal"));
        Assert.Null(Game.Find("btnTafsir"));
        Game.Run("click btnFal", "wait 1.4");
        var txvFal = Game.Find("txvFal").GetComponent<Text>();
        var n = Array.IndexOf(Game.Data("falha.txt", '\n'), txvFal.text);
        Assert.InRange(n, 0, 4);
        Game.Run("click btnGhazal", "wait 1.4");
        Assert.Equal("غزل شماره " + (n + 1) + "\n" + Game.Data("ghazalha.txt", '#')[n], txvFal.text);
        Game.Run("click btnTafsir", "wait 1.4");
        Assert.Equal("غزل شماره " + (n + 1) + "\n" + Game.Data("tafsirha.txt", '*')[n], txvFal.text);
    }

    [Fact]
    public void DrawsCoverEveryVerseAndNeverTheEmptyEnd()
    {
        Game.NewRun();
        Game.Run("click btnFal", "wait 4");
        var drawn = new HashSet<string>();
        for (int i = 0; i < 100; i++)
        {
            Game.Run("click btnFal", "wait 1.4");
            drawn.Add(Game.Find("txvFal").GetComponent<Text>().text);
        }
        // A hundred draws must reach every non-empty line, and an empty piece, such as the one
        // after a final newline, must never be drawn.
        Assert.Equal(Game.Data("falha.txt", '\n').Where(v => v != "").OrderBy(v => v), drawn.OrderBy(v => v));
    }
}
