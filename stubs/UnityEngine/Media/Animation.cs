// Stand-in for Unity's legacy Animation (Animation, AnimationClip, AnimationState, AnimationEvent):
// nothing moves; a playing clip runs its time and sends its events' functions to the object.
using System.Collections.Generic;

namespace UnityEngine {
    public class AnimationEvent {
        public float time;
        public string functionName;
    }

    // The host makes clips: new AnimationClip { name = "Fire", length = 1f }, then AddEvent.
    public class AnimationClip : Object {
        public float length;
        public List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public class AnimationState {
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1f;

        public float length { get { return clip.length; } }

        internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
    }

    public class Animation : Behaviour {
        public AnimationClip clip;
        public bool playAutomatically = true;
        List<AnimationState> states = new List<AnimationState>();
        AnimationState playing;
        bool justStarted;

        public AnimationState this[string name] {
            get { return states.Find(s => s.name == name); }
        }

        public bool isPlaying { get { return playing != null; } }

        public bool IsPlaying(string name) { return playing != null && playing.name == name; }

        public void AddClip(AnimationClip clip, string newName) {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip });
        }

        // Plays the default clip.
        public bool Play() {
            if (clip == null) return false;
            if (this[clip.name] == null) AddClip(clip, clip.name);
            return Play(clip.name);
        }

        // Plays the named clip from its start, stopping the one that played.
        public bool Play(string name) {
            AnimationState state = this[name];
            if (state == null) return false;
            state.time = 0f;
            playing = state;
            justStarted = true;
            return true;
        }

        public void Stop() {
            if (playing != null) playing.time = 0f;
            playing = null;
        }

        protected internal override void EngineAwake() {
            if (playAutomatically) Play();
        }

        // The clip advances by the frame's time; each event passed is sent (those at the start
        // time too in the first update); a clip ends and stops at its length.
        protected internal override void EngineUpdate() {
            AnimationState state = playing;
            if (state == null) return;
            float from = state.time;
            bool first = justStarted;
            justStarted = false;
            state.time += Time.deltaTime * state.speed;
            float to = state.time;
            var events = new List<AnimationEvent>(state.clip.events);
            events.Sort((a, b) => a.time.CompareTo(b.time));
            foreach (AnimationEvent e in events) {
                if ((e.time > from || (first && e.time >= from)) && e.time <= to)
                    gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
                if (playing != state || state.time != to) return;
            }
            if (to >= state.length) Stop();
        }

        // A copy gets its own states, so its time does not run with the source's.
        protected internal override void EngineAfterCopy() {
            states = states.ConvertAll(s => s.Copy());
            if (playing != null) playing = this[playing.name];
        }
    }
}
