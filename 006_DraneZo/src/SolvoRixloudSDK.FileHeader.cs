/// <summary>
/// Read-only record of a numeric id and a four-part version (major, minor, build, revision). All
/// five values are set once in the constructor and exposed only through getters.
/// </summary>
internal sealed class FileHeader
{
		private uint id;

		private ushort major;

		private ushort minor;

		private ushort build;

		private ushort revision;
        
        internal FileHeader(uint id, ushort major, ushort minor, ushort build, ushort revision)
        {
            this.id = id;
            this.major = major;
            this.minor = minor;
            this.build = build;
            this.revision = revision;
        }

        public uint GetId() { return this.id; }

        public ushort GetMajor() { return this.major; }

        public ushort GetMinor() { return this.minor; }

        public ushort GetBuild() { return this.build; }

        public ushort GetRevision() { return this.revision; }

}
