// Stand-in for UnityEngine.Playables and UnityEngine.Timeline: graphs of script playables, exposed references, tracks and clips.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Playables
{
    public struct FrameData { }
    public interface IExposedPropertyTable { }

    public class PlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable) { }
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
        internal PlayableBehaviour Copy() { return (PlayableBehaviour)MemberwiseClone(); }
    }

    internal class Node
    {
        internal Graph graph;
        internal PlayableBehaviour behaviour;
        internal List<Node> inputs = new List<Node>();
        internal Node output;
        internal double time;
    }

    internal class Graph
    {
        internal List<Node> nodes = new List<Node>();
    }

    public struct Playable
    {
        internal Node node;
        public static Playable Create(PlayableGraph graph, int inputCount = 0) { return graph.Add(null, inputCount); }
        public int GetInputCount() { return node.inputs.Count; }
        public Playable GetInput(int index) { return new Playable { node = node.inputs[index] }; }
        public double GetTime() { return node.time; }
        public PlayableGraph GetGraph() { return new PlayableGraph { graph = node.graph }; }
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        internal Node node;
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            return new ScriptPlayable<T> { node = graph.Add(template != null ? template.Copy() : new T(), inputCount).node };
        }
        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) { return Create(graph, null, inputCount); }
        public T GetBehaviour() { return (T)node.behaviour; }
        public static implicit operator Playable(ScriptPlayable<T> p) { return new Playable { node = p.node }; }
        public static explicit operator ScriptPlayable<T>(Playable p) { return new ScriptPlayable<T> { node = p.node }; }
    }

    public struct PlayableGraph
    {
        internal Graph graph;
        public static PlayableGraph Create() { return new PlayableGraph { graph = new Graph() }; }

        internal Playable Add(PlayableBehaviour behaviour, int inputCount)
        {
            Node n = new Node { graph = graph, behaviour = behaviour };
            for (int i = 0; i < inputCount; i++) n.inputs.Add(null);
            graph.nodes.Add(n);
            return new Playable { node = n };
        }

        /// <summary>
        /// sourceOutputPort is ignored and the result is always true, unlike Unity, which can
        /// refuse a connection and return false.
        /// </summary>
        public bool Connect(Playable source, int sourceOutputPort, Playable destination, int destinationInputPort)
        {
            destination.node.inputs[destinationInputPort] = source.node;
            source.node.output = destination.node;
            return true;
        }

        public Playable GetRootPlayable(int index) { return new Playable { node = graph.nodes.Where(n => n.output == null).ElementAt(index) }; }
        /// <summary>
        /// Gives null here, while Unity returns the graph's exposed property table.
        /// </summary>
        public IExposedPropertyTable GetResolver() { return null; }

        public void Play()
        {
            foreach (Node n in graph.nodes) n.behaviour?.OnGraphStart(new Playable { node = n });
        }

        public void Evaluate(float deltaTime)
        {
            foreach (Node n in graph.nodes.Where(n => n.output == null).ToList())
            {
                n.time += deltaTime;
                Process(n);
            }
        }

        static void Process(Node n)
        {
            foreach (Node input in n.inputs.Where(i => i != null)) Process(input);
            // playerData is always null here, while Unity passes the object bound to the playable
            // output being evaluated.
            n.behaviour?.ProcessFrame(new Playable { node = n }, new FrameData(), null);
        }
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public T defaultValue;
        /// <summary>
        /// Always returns defaultValue and ignores the resolver, whereas Unity first looks the
        /// reference up in the resolver by its exposed name.
        /// </summary>
        public T Resolve(IExposedPropertyTable resolver) { return defaultValue; }
    }
}

namespace UnityEngine.Timeline
{
    using UnityEngine.Playables;

    public enum ClipCaps { None }
    public interface ITimelineClipAsset { ClipCaps clipCaps { get; } }

    public class TimelineClip
    {
        public double start { get; set; }
        public string displayName { get; set; }
        public Object asset { get; set; }
    }

    public class TrackColorAttribute : Attribute { public TrackColorAttribute(float r, float g, float b) { } }
    public class TrackClipTypeAttribute : Attribute { public TrackClipTypeAttribute(Type clipClass) { } }

    public abstract class TrackAsset : PlayableAsset
    {
        List<TimelineClip> clips = new List<TimelineClip>();
        public TimelineClip CreateClip<T>() where T : ScriptableObject
        {
            TimelineClip clip = new TimelineClip { asset = ScriptableObject.CreateInstance<T>(), displayName = typeof(T).Name };
            clips.Add(clip);
            return clip;
        }
        public IEnumerable<TimelineClip> GetClips() { return clips; }
        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) { return Playable.Create(graph, inputCount); }
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) { return CreateTrackMixer(graph, owner, clips.Count); }
    }
}
