// Stand-in for the SuperInvoke plug-in (JacobGames.SuperInvoke): delayed, repeated and sequenced calls in game time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JacobGames.SuperInvoke
{
    public interface IJobRepeat { void Kill(); }

    public interface ISuperInvokeSequence
    {
        ISuperInvokeSequence AddMethod(Action method, float delayAfter = 0);
        ISuperInvokeSequence AddDelay(float delay);
        void Run();
    }

    public static class SuperInvoke
    {
        static readonly List<Job> jobs = new List<Job>();

        public static void Run(float delay, Action method) { Schedule(delay, 0, 1, method); }

        public static void Run(Action method, float delay) { Schedule(delay, 0, 1, method); }

        public static IJobRepeat RunRepeat(float delay, float repeatRate, int times, Action method) => Schedule(delay, repeatRate, times, method);

        public static ISuperInvokeSequence CreateSequence() => new Sequence();

        static Job Schedule(float delay, float rate, int times, Action method)
        {
            PluginClock.Ensure();
            var job = new Job { due = Time.time + delay, rate = rate, left = times, method = method };
            if (times != 0) jobs.Add(job);
            return job;
        }

        internal static void Clear() { jobs.Clear(); }

        internal static void Tick()
        {
            foreach (var job in jobs.ToArray())
            {
                if (!jobs.Contains(job) || Time.time + 1e-4f < job.due) continue;
                if (job.left > 0 && --job.left == 0) jobs.Remove(job);
                job.due += job.rate;
                job.method();
            }
        }

        sealed class Job : IJobRepeat
        {
            internal float due, rate;
            internal int left;
            internal Action method;
            public void Kill() { jobs.Remove(this); }
        }

        sealed class Sequence : ISuperInvokeSequence
        {
            readonly List<KeyValuePair<float, Action>> steps = new List<KeyValuePair<float, Action>>();
            float length;

            public ISuperInvokeSequence AddMethod(Action method, float delayAfter = 0)
            {
                steps.Add(new KeyValuePair<float, Action>(length, method));
                length += delayAfter;
                return this;
            }

            public ISuperInvokeSequence AddDelay(float delay) { length += delay; return this; }

            public void Run()
            {
                foreach (var s in steps) Schedule(s.Key, 0, 1, s.Value);
            }
        }
    }
}
