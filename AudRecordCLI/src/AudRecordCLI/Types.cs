using System.Collections.Generic;

namespace AudRecordCLI
{
    /// <summary>
    /// Setters are internal, so only this assembly fills in these values; code outside sees the
    /// names as read-only.
    /// </summary>
    public class Endpoint
    {
        /// <summary>
        /// Typed as object and reachable only through the internal Interface property, so code
        /// outside this assembly cannot get at it.
        /// </summary>
        object endpointInterface;
        string name;

        /// <summary>
        /// Endpoint name, as reported by the driver.
        /// </summary>
        public string Name
        {
            get { return this.name; }
            internal set { this.name = value; }
        }

        /// <summary>
        /// Endpoint interface, to be passed to recording session.  Not intended for user
        /// consumption.
        /// </summary>
        internal object Interface
        {
            get { return this.endpointInterface; }
            set { this.endpointInterface = value; }
        }
    }

    public class CodecConfig
    {
        string name;
        object descInterface;

        /// <summary>
        /// Configuration name.
        /// </summary>
        public string Name
        {
            get { return this.name; }
            internal set { this.name = value; }
        }

        /// <summary>
        /// Codec descriptor interface.  Not intended for user consumption.
        /// </summary>
        internal object DescInterface
        {
            get { return descInterface; }
            set { descInterface = value; }
        }
    }

    public class Codec
    {
        string name;
        List<CodecConfig> configs;

        public string Name
        {
            get { return this.name; }
            internal set { this.name = value; }
        }

        /// <summary>
        /// Configs has no initializer, so it stays null until this assembly assigns it. The getter
        /// returns the list itself, so callers can add or remove entries.
        /// </summary>
        public List<CodecConfig> Configs
        {
            get { return this.configs; }
            internal set { this.configs = value; }
        }
    }
}
