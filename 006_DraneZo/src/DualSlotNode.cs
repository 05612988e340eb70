/// <summary>
/// Holds a FileSourceItem and a ControlDescriptor, set and read through plain accessors, and
/// reports them as tables. The A set is always empty. Each call for the B set builds a new
/// two-entry array from the current values, and both entries share the same decoded outer strings.
/// </summary>
internal sealed class DualSlotNode : IGlyphTables

{

    private FileSourceItem primary;

    private ControlDescriptor secondary;

    internal FileSourceItem GetPrimary()

    {

        return primary;

    }

    internal void SetPrimary(FileSourceItem value)

    {

        primary = value;

    }

    internal ControlDescriptor GetSecondary()

    {

        return secondary;

    }

    internal void SetSecondary(ControlDescriptor value)

    {

        secondary = value;

    }

    public PropertyEntry2[] GetTablesA()

    {

        return new PropertyEntry2[0];

    }

    public ConfigNode2[] GetTablesB()

    {

        return new ConfigNode2[2]

        {

            new ConfigNode2(StringDecoder2.GetString(1580275138), StringDecoder2.GetString(1580274886), primary, StringDecoder2.GetString(1580275156)),

            new ConfigNode2(StringDecoder2.GetString(1580275138), StringDecoder2.GetString(1580274720), secondary, StringDecoder2.GetString(1580275156))

        };

    }
}
