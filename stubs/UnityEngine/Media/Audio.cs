// Stand-in for Unity's audio (AudioClip, AudioSource, AudioListener, FFTWindow): nothing is heard;
// clips hold samples and sources run their play position in real time.
using System;
using System.Text;

namespace UnityEngine {
    public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

    public class AudioClip : Object {
        float[] data = new float[0];  // interleaved by channel

        public int samples { get; private set; }  // per channel
        public int frequency { get; private set; }
        public int channels { get; private set; }
        public float length { get { return frequency == 0 ? 0f : (float)samples / frequency; } }

        public static AudioClip FromSamples(string name, float[] data, int frequency, int channels) {
            return new AudioClip { name = name, data = data, frequency = frequency, channels = channels,
                samples = data.Length / channels };
        }

        // A RIFF/WAVE file of 16-bit PCM; null when it is not one.
        internal static AudioClip FromWav(string name, byte[] b) {
            if (b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE")
                return null;
            int channels = 0, rate = 0, bits = 0;
            for (int pos = 12; pos + 8 <= b.Length; ) {
                string id = Encoding.ASCII.GetString(b, pos, 4);
                int size = BitConverter.ToInt32(b, pos + 4), body = pos + 8;
                if (id == "fmt ") {
                    channels = BitConverter.ToInt16(b, body + 2);
                    rate = BitConverter.ToInt32(b, body + 4);
                    bits = BitConverter.ToInt16(b, body + 14);
                } else if (id == "data" && bits == 16 && channels > 0) {
                    int n = Math.Min(size, b.Length - body) / 2;
                    var data = new float[n - n % channels];
                    for (int i = 0; i < data.Length; i++) data[i] = BitConverter.ToInt16(b, body + 2 * i) / 32768f;
                    return FromSamples(name, data, rate, channels);
                }
                pos = body + size + (size & 1);
            }
            return null;
        }

        public bool GetData(float[] buffer, int offsetSamples) {
            for (int i = 0; i < buffer.Length; i++) {
                int k = offsetSamples * channels + i;
                buffer[i] = k < data.Length ? data[k] : 0f;
            }
            return true;
        }

        // One channel's sample at a frame; 0 outside the clip unless it wraps.
        internal float Sample(long frame, int channel, bool wrap) {
            if (samples == 0) return 0f;
            if (wrap) frame = ((frame % samples) + samples) % samples;
            if (frame < 0 || frame >= samples || channel >= channels) return 0f;
            return data[frame * channels + channel];
        }
    }

    public class AudioListener : Behaviour {
        public static bool pause;
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, mute, playOnAwake = true;
        public float time;  // play position in seconds
        bool playing, paused;
        float lastReal;

        public bool isPlaying { get { return playing; } }

        // Starts the clip from its start, or resumes it after Pause.
        public void Play() {
            if (!paused) time = 0f;
            paused = false;
            playing = clip != null;
            lastReal = Time.realtimeSinceStartup;
        }

        public void Stop() { playing = paused = false; time = 0f; }

        public void Pause() {
            paused = playing;
            playing = false;
        }

        // Fire and forget: it does not change clip, time or isPlaying.
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        // The most recent samples played, ending at the play position (zeros where there are none).
        public void GetOutputData(float[] samples, int channel) {
            long end = clip == null ? 0 : (long)(time * clip.frequency);
            for (int i = 0; i < samples.Length; i++)
                samples[i] = playing && clip != null ? clip.Sample(end - samples.Length + i, channel, loop) : 0f;
        }

        // No transform is done: the magnitudes of the output samples stand in for the spectrum.
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) {
            GetOutputData(samples, channel);
            for (int i = 0; i < samples.Length; i++) samples[i] = Math.Abs(samples[i]);
        }

        protected internal override void EngineAwake() {
            if (playOnAwake && clip != null) Play();
        }

        // The play position runs in real time (held while AudioListener.pause); a clip that does
        // not loop ends at its length.
        protected internal override void EngineUpdate() {
            float now = Time.realtimeSinceStartup, dt = now - lastReal;
            lastReal = now;
            if (!playing || clip == null || AudioListener.pause) return;
            time += dt * pitch;
            if (time < clip.length) return;
            if (loop && clip.length > 0f) time %= clip.length;
            else Stop();
        }
    }
}
