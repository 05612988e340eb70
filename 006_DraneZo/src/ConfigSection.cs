/// <summary>
/// A config node whose type name is "/Button". It reads a layout and a scale from named child items
/// looked up through FindItem, and writes the scale back the same way. It lists five child names
/// taken from other types and creates a new ConfigSection as its parent node. Both getters cast
/// whatever value the item returns.
/// </summary>
internal sealed class ConfigSection : ContainerNode2
{
	internal override ConfigNode ParentNode()
	{
		return new ConfigSection();
	}

	internal static string DefaultName()
	{
		return "/Button";
	}

    public EnumNameParser.EdgeSide GetLayout()
    {
        return (EnumNameParser.EdgeSide)(this.FindItem( StringDecoder2.GetString( 1580918459 ) ).GetValue());
    }

    public float GetScale()
    {
        return (float)(this.FindItem( StringDecoder2.GetString( 1581030613 ) ).GetValue());
    }

    public void SetScale( float elementSize )
    {
        this.FindItem( StringDecoder2.GetString( 1581030613 ) ).SetValue( elementSize );
    }

    internal override string GetTypeName() => DefaultName();

    internal override string[] GetChildNames()
    {
        return new[]
        {
            CharacterTable.GetTableName(),
            SettingsRecord2.GetSettingsKey(),
            MeasurementProvider.GetTitle(),
            SettingsReader.GetDisplayName(),
            ValueElement.GetTypeKey(),
        };
    }
}
