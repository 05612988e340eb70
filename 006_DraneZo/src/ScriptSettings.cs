/*
 * Configuration node carrying a name, an enabled flag and a dictionary of text buffers; the name
 * is read from XML and kept by Unwrap.
 */
using System.Collections.Generic;
using System.Xml;

internal sealed class ScriptSettings : ConfigNode2
{
    // Methods

    /// <inheritdoc />
    public override object Unwrap()
    {
        // The cast throws if base.Unwrap returns another type; of the three fields, only name is
        // copied in this override.
        var clone = (ScriptSettings)base.Unwrap();
        clone.name = this.GetName3();
        return clone;
    }

    internal override void LoadXml(LoadContext reader, XmlNode dictNode)
    {
        // The name is read before base.LoadXml runs, so it is already set while the base loads.
        name = reader.gfza(dictNode);
        base.LoadXml(reader, dictNode);
    }

    internal override ConfigNode2 CloneTyped() => new ScriptSettings();

    internal static string GetDefaultName() => StringTable5.Lookup(-844676219);

    internal override string __n16eab3381e3b27ffdec9deab() => GetDefaultName();

    public Dictionary<string, TextBuffer2> GetEntries()
    {
        Dictionary<string, TextBuffer2> result = this.entries;
        return result;
    }

    public void SetEntries(Dictionary<string, TextBuffer2> value)
    {
        entries = value;
    }

    public bool GetEnabled()
    {
        bool result = this.enabled;
        return result;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    // Properties
    public string GetName3()
    {
        string result = this.name;
        return result;
    }

// Fields

    private string name;
    private bool enabled;
    private Dictionary<string, TextBuffer2> entries;
}
