internal sealed partial class ValueSource : IGlyphTables, INameProvider {

    /// <summary>
    /// Stays Default until SetMode is called.
    /// </summary>
    private ExportMode mode = ExportMode.Default;

    public PropertyEntry2[] GetTablesA() {
        // Returns one entry named "S" holding the mode's string form, rebuilt on each call so it
        // follows SetMode.
        return new PropertyEntry2[] { new PropertyEntry2("S", ModeNames4.ModeToString(mode)) };
    }

    public ConfigNode2[] GetTablesB() {
        // Returns a new empty array each call.
        return new ConfigNode2[0];
    }

    public string __nb2dfcad3ec918b60dc5f01c8() {
        return ModeNames4.ModeToString(mode);
    }

    internal ExportMode GetMode() {
        return mode;
    }

    internal void SetMode(ExportMode value) {
        mode = value;
    }
}
