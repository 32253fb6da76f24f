/*
 * Turns tone lists into in-memory WAV streams and plays them with SoundPlayer. Load must run
 * before the Play methods; until then both players are null and nothing plays. Each Play first
 * stops both players, so the alert and stop sounds are not heard together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;

namespace PresTacho.Notifications
{
    /// <summary>
    /// Plays tone sequences, written as 16-bit mono PCM WAV data, through <see cref="SoundPlayer"/>.
    /// </summary>
    internal class TonePlayer : INotificationPlayer
    {
        private const int SampleRate = 22050;

        private readonly IEnumerable<Tuple<int, int>> alertTones;
        private readonly IEnumerable<Tuple<int, int>> stopTones;
        private SoundPlayer alert;
        private SoundPlayer stop;

        public TonePlayer(string name, IEnumerable<Tuple<int, int>> alertTones, IEnumerable<Tuple<int, int>> stopTones)
        {
            Name = name;
            this.alertTones = alertTones;
            this.stopTones = stopTones;
        }

        public string Name { get; private set; }

        public void Load()
        {
            alert = new SoundPlayer(CreateWave(alertTones));
            alert.Load();
            stop = new SoundPlayer(CreateWave(stopTones));
            stop.Load();
        }

        public void PlayAlert()
        {
            Stop();
            alert?.Play();
        }

        public void PlayStop()
        {
            Stop();
            stop?.Play();
        }

        public void Stop()
        {
            alert?.Stop();
            stop?.Stop();
        }

        /// <summary>
        /// Each tone is (frequency Hz, length ms); a 0 Hz tone yields sin(0) = 0 for every sample,
        /// which is silence.
        /// </summary>
        internal static MemoryStream CreateWave(IEnumerable<Tuple<int, int>> tones)
        {
            MemoryStream samples = new MemoryStream();
            BinaryWriter data = new BinaryWriter(samples);
            foreach (Tuple<int, int> tone in tones)
            {
                // Sample count for the tone, e.g. 150 ms gives 22050 * 150 / 1000 = 3307 with
                // integer division.
                int count = SampleRate * tone.Item2 / 1000;
                for (int i = 0; i < count; i++)
                {
                    // Linear ramp over the first and last 200 samples of each tone; at i = 100 the
                    // factor is 0.5, and from i = 200 to count - 200 it is 1.
                    double fade = Math.Min(1.0, Math.Min(i, count - i) / 200.0);
                    // Peak amplitude is short.MaxValue / 2 = 16383 by integer division, about half
                    // of full scale.
                    data.Write((short)(short.MaxValue / 2 * fade * Math.Sin(2 * Math.PI * tone.Item1 * i / SampleRate)));
                }
            }
            data.Flush();
            MemoryStream wave = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(wave);
            writer.Write(new[] { 'R', 'I', 'F', 'F' });
            // RIFF size is the 36 header bytes that follow this field plus the data bytes.
            writer.Write((int)(36 + samples.Length));
            writer.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
            // fmt chunk: size 16, PCM format 1, one channel, sample rate, byte rate 22050 * 2 =
            // 44100, block align 2, and 16 bits per sample.
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)1);
            writer.Write(SampleRate);
            writer.Write(SampleRate * 2);
            writer.Write((short)2);
            writer.Write((short)16);
            writer.Write(new[] { 'd', 'a', 't', 'a' });
            writer.Write((int)samples.Length);
            samples.WriteTo(wave);
            writer.Flush();
            // Rewound so SoundPlayer reads the WAV from its first byte.
            wave.Position = 0;
            return wave;
        }
    }
}
