/*
 * Serializable argument handler whose children are ten default handlers taken from a
 * PerThreadCache. Its Process method always throws, appending the runtime type name to a decoded
 * message.
 */
using System;

[Serializable]
internal class LazyTypeBase : ArgumentHandler
{
	public override ArgumentHandler[] GetChildren()
	{
		ArgumentHandler[] result = LazyTypeBase.defaults.GetValue();
		return result;
	}

	public override bool Process(ExecutionContext context)
	{
		string message = StringDecoder2.GetString(1580233120);
		// GetType never returns null, so the message always ends with the concrete type's name.
		Type type = base.GetType();
		string typeName = type != null ? type.ToString() : null;
		throw new Exception(message + typeName);
	}

	private static PerThreadCache<ArgumentHandler[]> defaults = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(() => new ArgumentHandler[]
	{
		new SerializableValueHandler(),
		new ChainFilter(),
		new BranchCommand(),
		new SerializableTypeCommand(),
		new DivisionRule(),
		new ClearStateOperation(),
		new ValueNodeHandler(),
		new EmptyElement2(),
		new EntryFilter(),
		new IntegerPushOperation()
	}));
}
