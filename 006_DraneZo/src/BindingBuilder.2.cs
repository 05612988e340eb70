internal sealed class BindingBuilder : BindingBuilderBase
{
	/// <summary>
	/// Builds one parser per argument, at the same index. Only argument type 2 backed by an
	/// ArgumentNode is accepted; anything else throws and stops the build.
	/// </summary>
	protected override void BuildBindings()
	{
		parsers = new IParser[definition.GetArguments().Count];
		for (int i = 0; i < definition.GetArguments().Count; i++)
		{
			if (definition.GetArguments()[i].GetArgumentType() == 2)
			{
				ArgumentNode argument = (object)definition.GetArguments()[i] as ArgumentNode;
				if (argument == null)
				{
					throw new BindingException(string.Format(StringTable2.GetString(734998662), definition.GetName()));
				}
				parsers[i] = new ArgumentParser(argument, definition);
			}
			else
			{
				throw new UnsupportedArgumentException(string.Format(StringTable2.GetString(734998610), definition.GetName(), definition.GetArguments()[i].GetArgumentType()));
			}
		}
	}
}
