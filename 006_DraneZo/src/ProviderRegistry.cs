/*
 * Argument handler whose GetChildren returns a cached array of fourteen handlers built by
 * ProviderFactory. Its own Process always throws.
 */
using System;

internal class ProviderRegistry : ArgumentHandler
{
	/// <summary>
	/// The cache is created with the factory's CreateProviders delegate and fills its value from
	/// that delegate.
	/// </summary>
	private static PerThreadCache<ArgumentHandler[]> providers = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(ProviderFactory.Instance.CreateProviders));

	public override ArgumentHandler[] GetChildren()
	{
		return providers.GetValue();
	}

	public override bool Process(ExecutionContext context)
	{
		string message = StringDecoder2.GetString(1580233120);
		Type type = GetType();
		string typeName = type != null ? type.ToString() : null;
		// The message ends with the runtime type name, so a subclass that does not override
		// Process is named in the error.
		throw new Exception(message + typeName);
	}

	[Serializable]
	private sealed class ProviderFactory
	{
		public static readonly ProviderFactory Instance = new ProviderFactory();

		internal ArgumentHandler[] CreateProviders()
		{
			ArgumentHandler[] array = new ArgumentHandler[]
			{
				new PaintObjectCommand(),
				new ConditionalPushOperation(),
				new ReferenceBinder(),
				new PatternEmitter(),
				new RepeatedItemEmitter(),
				new SerializedState(),
				new LookupStep(),
				new ExecutableRule(),
				new SerializerState(),
				new ValueCopySerializer(),
				new IndexedValueRule(),
				new FilterStep(),
				new PassThroughFilter(),
				new StreamWriteOperation()
			};
			return array;
		}
	}
}
