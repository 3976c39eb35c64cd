/*
 * Runs recitation playback against a local HTTP server that the constructor starts for each test
 * instance and Dispose kills. Tests open a ghazal with AUDIO_SERVER pointing at that server, press
 * the play and pause buttons, and poll game state with WaitFor while downloads finish.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>The recitation against stubs/audio, served by python3's http.server on a free loopback port.</summary>
public class RecitationTests : IDisposable
{
    readonly Process server;
    readonly string address;

    /// <summary>
    /// Binding port 0 lets the OS pick an unused port, which is read back and released. It is then
    /// used for the server or, in the error test, left with nothing listening.
    /// </summary>
    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public RecitationTests()
    {
        var root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs", "audio"))) root = Path.GetDirectoryName(root);
        var port = FreePort();
        address = "http://127.0.0.1:" + port;
        server = Process.Start(new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory stubs/audio")
            { WorkingDirectory = root, RedirectStandardOutput = true, RedirectStandardError = true });
        // Tries to connect up to 100 times, 50 ms apart, about five seconds in all, so tests
        // normally begin once the server accepts connections.
        for (int i = 0; i < 100; i++)
            try { new TcpClient("127.0.0.1", port).Dispose(); break; }
            catch (SocketException) { Thread.Sleep(50); }
    }

    public void Dispose() => server.Kill();

    static GhazaliatUIControler OpenGhazal(string server, string number)
    {
        Environment.SetEnvironmentVariable("AUDIO_SERVER", server);
        Game.NewRun();
        Game.Run("click btnGHazaliat", "wait 4", "click btnGhazaliat", "wait 2", "click " + number, "wait 2");
        return Game.Find<GhazaliatUIControler>();
    }

    static AudioSource Music => GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>();

    static void WaitFor(Func<bool> condition)
    {
        // Advances game time 0.05 seconds at a time, up to 200 steps or 10 seconds, then asserts
        // the condition.
        for (int i = 0; i < 200 && !condition(); i++) Game.Run("wait 0.05");
        Assert.True(condition());
    }

    [Fact]
    public void ARecitationDownloadsPlaysPausesAndResumes()
    {
        var c = OpenGhazal(address, "1");
        Game.Run("click btnPlay");
        // The download panel's animation and the percentage text show while the clip downloads.
        Assert.Equal("DownloadPanelZoom", c.downloadPanle.GetComponent<Animation>().playing);
        Assert.Matches(@"^\d+ %$", c.darsadText.text);
        WaitFor(() => c.deklame.isPlaying);
        Assert.True(c.Backdeklame.isPlaying);
        Assert.False(Music.isPlaying);
        Game.Run("wait 1");
        var marker = c.timerPosition.transform.localPosition.x;
        // The marker moves linearly from -1200 to -100 across the clip; with about 0.9 s played of
        // a 10-second clip the lower bound is -1200 + 99 = -1101.
        Assert.InRange(marker, -1200 + 1100 * 0.9f / c.deklame.clip.length, -100);
        Game.Run("wait 0.5");
        Assert.True(c.timerPosition.transform.localPosition.x > marker);
        Game.Run("click btnPause", "wait 1");
        var at = c.deklame.time;
        Assert.False(c.deklame.isPlaying);
        Assert.True(Music.isPlaying);
        Game.Run("click btnPlay", "wait 0.5");
        // Resuming continues from the paused time, so 0.5 seconds later it is at + 0.5, within
        // 0.01.
        Assert.Equal(at + 0.5f, c.deklame.time, 0.01f);
        Game.Run("wait 3", "click btnPlay");
        Assert.True(c.deklame.isPlaying);
        Assert.Equal(0, c.deklame.time);
        Game.Run("click btnBack2", "wait 2");
        Assert.False(c.deklame.isPlaying);
        Assert.True(Music.isPlaying);
        Game.Run("click 2", "wait 2", "click btnPlay");
        WaitFor(() => c.deklame.isPlaying);
        Assert.Equal(4, c.deklame.clip.length, 0.2f);
    }

    [Fact]
    public void UrlCreatorPadsTheNumberToThreeDigits()
    {
        var c = new GhazaliatUIControler { audioServer = "http://host" };
        // The zero-based index becomes number + 1 padded to three digits, so 41 gives 042.
        Assert.Equal("http://host/app/Hafez/Hafez%20-%20001.mp3", c.urlCreator(0));
        Assert.Equal("http://host/app/Hafez/Hafez%20-%20042.mp3", c.urlCreator(41));
        Assert.Equal("http://host/app/Hafez/Hafez%20-%20123.mp3", c.urlCreator(122));
    }

    [Fact]
    public void AMissingFileOrADownServerShowsTheErrorPanel()
    {
        // Ghazal 3 has no file on the stub server; the second case uses a fresh port with nothing
        // listening.
        foreach (var (server, number) in new[] { (address, "3"), ("http://127.0.0.1:" + FreePort(), "1") })
        {
            var c = OpenGhazal(server, number);
            Game.Run("click btnPlay");
            WaitFor(() => c.khataPanle.GetComponent<Animation>().playing == "KhataPanel");
            Assert.False(c.deklame.isPlaying);
            Assert.True(Music.isPlaying);
        }
    }
}
