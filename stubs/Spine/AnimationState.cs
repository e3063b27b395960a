// Stand-in for the Spine runtime's animation state, without art: an Animation is a name and a
// duration; AnimationState keeps one TrackEntry per track. SetAnimation ends the entry the track
// held (End) and starts the new one (Start) at once; Update(delta) runs each entry's clock at its
// TimeScale: a looping entry raises Complete each time it passes its Duration, one that does not
// loop raises Complete and then End when it reaches its Duration and leaves the track. No timeline
// events exist without art, so the Event event is never raised.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration)
        {
            if (name == null) throw new ArgumentNullException("name");
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }
        public float Duration { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class EventData
    {
        public string Name { get; }
    }

    public class Event
    {
        public EventData Data { get; }
    }

    public class TrackEntry
    {
        internal bool ended;

        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
            TimeScale = 1f;
        }

        public int TrackIndex { get; private set; }
        public Animation Animation { get; private set; }
        public bool Loop { get; set; }
        public float TimeScale { get; set; }

        /// <summary>Seconds this entry has played (scaled by its TimeScale).</summary>
        public float TrackTime { get; set; }

        /// <summary>True once the entry has played its animation through at least once.</summary>
        public bool IsComplete
        {
            get { return TrackTime >= Animation.Duration; }
        }

        public override string ToString()
        {
            return Animation.Name;
        }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);

        private readonly SkeletonData data;
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data)
        {
            if (data == null) throw new ArgumentNullException("data");
            this.data = data;
            TimeScale = 1f;
        }

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate End;
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        public float TimeScale { get; set; }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var animation = data.FindAnimation(animationName);
            if (animation == null) throw new ArgumentException("Animation not found: " + animationName, "animationName");
            return SetAnimation(trackIndex, animation, loop);
        }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null) throw new ArgumentNullException("animation");
            if (trackIndex < 0) throw new ArgumentOutOfRangeException("trackIndex");
            while (tracks.Count <= trackIndex) tracks.Add(null);
            var previous = tracks[trackIndex];
            var entry = new TrackEntry(trackIndex, animation, loop);
            tracks[trackIndex] = entry;
            if (previous != null) EndEntry(previous);
            if (Start != null) Start(entry);
            return entry;
        }

        /// <summary>Advances every track by <paramref name="delta"/> seconds.</summary>
        public void Update(float delta)
        {
            foreach (var entry in tracks.ToArray())
            {
                if (entry == null || entry.ended) continue;
                float duration = entry.Animation.Duration;
                float before = entry.TrackTime;
                entry.TrackTime += delta * TimeScale * entry.TimeScale;
                if (entry.Loop)
                {
                    int passes = duration > 0f ? (int)Math.Min(1000, Math.Floor(entry.TrackTime / duration) - Math.Floor(before / duration)) : 1;
                    for (int i = 0; i < passes && !entry.ended; i++)
                        if (Complete != null) Complete(entry);
                }
                else if (before < duration || duration <= 0f)
                {
                    if (entry.TrackTime < duration) continue;
                    if (Complete != null) Complete(entry);
                    if (!entry.ended && tracks[entry.TrackIndex] == entry)
                    {
                        tracks[entry.TrackIndex] = null;
                        EndEntry(entry);
                    }
                }
            }
        }

        private void EndEntry(TrackEntry entry)
        {
            entry.ended = true;
            if (End != null) End(entry);
        }
    }
}
