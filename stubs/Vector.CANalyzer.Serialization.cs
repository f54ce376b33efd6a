// Stand-in for the host application's serialization API (namespace Vector.CANalyzer.Serialization).
// The host writes a SerializationVersion under the name "SerializationVersion" beside what a
// component's GetObjectData writes, and on load hands its IApplication as the StreamingContext's
// Context.
using System;

namespace Vector.CANalyzer.Serialization
{
    /// <summary>The version of the data a component writes.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class VersionableAttribute : Attribute
    {
        public VersionableAttribute(int major, int minor, int build)
        {
            Version = new SerializationVersion(major, minor, build);
        }

        public SerializationVersion Version { get; private set; }
    }

    /// <summary>The version that stored data was written with.</summary>
    [Serializable]
    public class SerializationVersion
    {
        private readonly int major;
        private readonly int minor;
        private readonly int build;

        public SerializationVersion(int major, int minor, int build)
        {
            this.major = major;
            this.minor = minor;
            this.build = build;
        }

        /// <summary>True if this version is the given one or later.</summary>
        public bool IsGreaterOrEqualTo(int major, int minor, int build)
        {
            if (this.major != major)
                return this.major > major;
            if (this.minor != minor)
                return this.minor > minor;
            return this.build >= build;
        }
    }
}
