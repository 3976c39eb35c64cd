// Stand-in for Unity's audio and download classes (AudioSource, AudioClip, WWW). Nothing is heard: a source
// keeps its place in game time. WWW is a real HTTP GET in the background; its MP3 is decoded with NLayer.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NLayer;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        AudioClip source;
        bool playing, paused;
        public bool mute;
        public float time;
        public bool isPlaying => playing;

        public AudioClip clip
        {
            get => source;
            set { Stop(); source = value; }
        }

        /// <summary>Resumes after Pause, else plays from the start.</summary>
        public void Play()
        {
            if (!paused) time = 0;
            playing = true;
            paused = false;
        }

        public void Pause()
        {
            paused |= playing;
            playing = false;
        }

        public void Stop()
        {
            playing = paused = false;
            time = 0;
        }

        /// <summary>Without a clip it plays until paused or stopped.</summary>
        internal void Advance(float seconds)
        {
            if (!playing) return;
            time += seconds;
            if (source != null && time >= source.length) Stop();
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        long read, total;
        byte[] bytes = Array.Empty<byte>();

        public WWW(string url)
        {
            Interlocked.Increment(ref Engine.downloads);
            Task.Run(() => Fetch(url));
        }

        async Task Fetch(string url)
        {
            try
            {
                using var response = await http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancel.Token);
                if (!response.IsSuccessStatusCode)
                    error = $"{(int)response.StatusCode} {response.ReasonPhrase}";
                else
                {
                    total = response.Content.Headers.ContentLength ?? 0;
                    using var stream = await response.Content.ReadAsStreamAsync(cancel.Token);
                    var buffer = new MemoryStream();
                    var chunk = new byte[4096];
                    int n;
                    while ((n = await stream.ReadAsync(chunk, cancel.Token)) > 0)
                    {
                        buffer.Write(chunk, 0, n);
                        Interlocked.Add(ref read, n);
                    }
                    bytes = buffer.ToArray();
                }
            }
            catch (Exception e) { error = e.Message; }
            done = true;
            Interlocked.Decrement(ref Engine.downloads);
        }

        public bool isDone => done;
        /// <summary>Bytes read over Content-Length.</summary>
        public float progress => done ? 1 : total > 0 ? (float)Interlocked.Read(ref read) / total : 0;
        /// <summary>Empty on success, the status or the failure otherwise.</summary>
        public string error { get; private set; } = "";
        public string text => Encoding.UTF8.GetString(bytes);

        public AudioClip GetAudioClip()
        {
            // The clip keeps only its length, read from the MP3; unlike Unity's AudioClip it has
            // no samples to play or read.
            using var mp3 = new MpegFile(new MemoryStream(bytes));
            return new AudioClip { length = (float)mp3.Duration.TotalSeconds };
        }

        public void Dispose() => cancel.Cancel();
    }
}
