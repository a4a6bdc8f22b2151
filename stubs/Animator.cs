// Stand-in for Unity's Animator: parameters are recorded, and the events that the host gives it, as
// an animation controller and its clips would, are sent to the object at their times. Not the real
// engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // The events (time, message) that follow a trigger; they may read the parameters.
        public Dictionary<string, Func<Animator, (float time, string message)[]>> clips = new Dictionary<string, Func<Animator, (float, string)[]>>();
        // A looping clip whose events repeat every loopLength seconds while the object is active.
        public (float time, string message)[] loop = new (float, string)[0];
        public float loopLength = 1;

        [NonSerialized] public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] public Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] public List<string> triggers = new List<string>();
        [NonSerialized] private List<(float time, string message)> playing = new List<(float, string)>();
        [NonSerialized] private float loopTime;

        public void SetBool(string name, bool value) { bools[name] = value; }

        public void SetFloat(string name, float value) { floats[name] = value; }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            if (clips.TryGetValue(name, out var clip)) playing.AddRange(clip(this));
        }

        internal override void Tick()
        {
            float before = loopTime;
            loopTime += World.step;
            foreach (var e in loop.Where(e => Math.Floor((loopTime - e.time) / loopLength) > Math.Floor((before - e.time) / loopLength)))
            {
                gameObject.SendMessage(e.message);
            }
            playing = playing.Select(e => (e.time - World.step, e.message)).ToList();
            foreach (var e in playing.Where(e => e.time <= 1e-4).ToList())
            {
                playing.Remove(e);
                if (gameObject.activeInHierarchy) gameObject.SendMessage(e.message);
            }
        }
    }
}
