// Stand-in for Unity's Microphone: one device whose recording is the samples of a WAV file the host
// names (silence without one), delivered in real time from Start.
using System;
using System.IO;

namespace UnityEngine {
    public static class Microphone {
        const string DeviceName = "Stand-in microphone";

        // The WAV file (16-bit PCM) a recording plays; null: silence.
        public static string HostWavPath;

        static AudioClip recording;
        static bool looping;
        static float startTime;

        public static string[] devices { get { return new[] { DeviceName }; } }

        // A mono clip of lengthSec seconds at frequency, filled from the WAV file (channels mixed,
        // resampled by picking, silence after its end).
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) {
            var data = new float[lengthSec * frequency];
            AudioClip wav = HostWavPath == null ? null : AudioClip.FromWav("wav", File.ReadAllBytes(HostWavPath));
            if (wav != null) {
                for (int i = 0; i < data.Length; i++) {
                    long frame = (long)i * wav.frequency / frequency;
                    for (int c = 0; c < wav.channels; c++) data[i] += wav.Sample(frame, c, false) / wav.channels;
                }
            }
            recording = AudioClip.FromSamples("Microphone", data, frequency, 1);
            looping = loop;
            startTime = Time.realtimeSinceStartup;
            return recording;
        }

        public static void End(string deviceName) { recording = null; }

        // A recording that does not loop ends after its length.
        public static bool IsRecording(string deviceName) {
            return recording != null && (looping || Time.realtimeSinceStartup - startTime < recording.length);
        }

        // The sample being recorded: at least 1 once started, wrapping at the clip's end when looping.
        public static int GetPosition(string deviceName) {
            if (recording == null) return 0;
            long pos = (long)((Time.realtimeSinceStartup - startTime) * recording.frequency);
            pos = looping ? pos % recording.samples : Math.Min(pos, recording.samples);
            return (int)Math.Max(1, pos);
        }

        // 0 and 0: any frequency, as Unity says for such devices.
        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq) {
            minFreq = 0;
            maxFreq = 0;
        }
    }
}
