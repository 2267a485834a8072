// Stand-in for Unity's Animator and Animation (UnityEngine): parameters and timed animation events, no clips.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }
    }

    public class Animator : Behaviour
    {
        // Events the host added, as parallel arrays so Instantiate copies them with the prefab.
        [SerializeField] private string[] eventParameters = new string[0];
        [SerializeField] private float[] eventTimes = new float[0];
        [SerializeField] private string[] eventMethods = new string[0];

        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        // Bumped whenever a bool changes, so events of an earlier rise are dropped.
        private readonly Dictionary<string, int> changes = new Dictionary<string, int>();
        private readonly List<string> firedTriggers = new List<string>();

        // Host-readable: every trigger set, in order.
        public IReadOnlyList<string> FiredTriggers
        {
            get { return firedTriggers; }
        }

        public void SetTrigger(string name)
        {
            firedTriggers.Add(name);
            Schedule(name, false);
        }

        public void SetBool(string name, bool value)
        {
            if (GetBool(name) == value)
            {
                return;
            }
            bools[name] = value;
            changes[name] = Changes(name) + 1;
            if (value)
            {
                Schedule(name, true);
            }
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        // Host hook: when the parameter turns true or is triggered, methodName is sent to this
        // GameObject time seconds later (as an animation event of the clip that starts).
        public void AddEvent(string parameter, float time, string methodName)
        {
            int count = eventParameters.Length;
            var parameters = new string[count + 1];
            var times = new float[count + 1];
            var methods = new string[count + 1];
            System.Array.Copy(eventParameters, parameters, count);
            System.Array.Copy(eventTimes, times, count);
            System.Array.Copy(eventMethods, methods, count);
            parameters[count] = parameter;
            times[count] = time;
            methods[count] = methodName;
            eventParameters = parameters;
            eventTimes = times;
            eventMethods = methods;
        }

        private int Changes(string name)
        {
            return changes.TryGetValue(name, out int count) ? count : 0;
        }

        private void Schedule(string parameter, bool isBool)
        {
            int change = Changes(parameter);
            for (int i = 0; i < eventParameters.Length; i++)
            {
                if (eventParameters[i] != parameter)
                {
                    continue;
                }
                string method = eventMethods[i];
                Host.Post(() =>
                {
                    // The clip no longer plays if the animator went away or the bool changed since.
                    if (this == null || !isActiveAndEnabled)
                    {
                        return;
                    }
                    if (isBool && Changes(parameter) != change)
                    {
                        return;
                    }
                    gameObject.SendMessage(method);
                }, eventTimes[i]);
            }
        }
    }
}
