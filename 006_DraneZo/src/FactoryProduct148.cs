/// <summary>
/// Resolve starts backValue at the default, and switches it to the entry name when basePath
/// contains the name wrapped in a delimiter string. For one particular name, a style value looked
/// up through the schema prefix overrides both. Initialize does nothing, and the constructor marks
/// the entry as existing and optional.
/// </summary>
internal sealed class FactoryProduct148 : ResourceBase
{
	private readonly string basePath = StringTable5.Lookup(-844660408);

	public FactoryProduct148(string entryName, ActionBase3 owner)
	{
		name = entryName;
		schema = owner;
		defaultValue = StringTable5.Lookup(-844727106);
		isExists = true;
		isRequired = false;
	}

	public override void Initialize(ActionBase3 owner)
	{
	}

	public override void Resolve()
	{
		backValue = defaultValue;
		if (StreamCopier.Contains(basePath, StringTable5.Lookup(-844753871) + name + StringTable5.Lookup(-844753871), true))
		{
			backValue = name;
		}
		if (name.Equals(StringTable5.Lookup(-844740205)))
		{
			backValue = DocumentLoader2.GetStyleValue(schema.prefix, StringTable5.Lookup(-844727177));
		}
	}
}
