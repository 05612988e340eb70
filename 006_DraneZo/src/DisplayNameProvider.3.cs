[System.Serializable]
    internal sealed class DisplayNameProvider : NamedBase
    {
        /// <summary>
        /// The only override; the name comes from StringTable with a fixed key.
        /// </summary>
        public override string GetDisplayName() { return StringTable.gsek(-702260481); }
    }
