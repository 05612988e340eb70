/*
 * Handler whose children are four fixed handlers served from a cache. Calling Process on it
 * directly throws, and the message includes the instance's runtime type.
 */
using System;
using System.Runtime.CompilerServices;

[Serializable]
internal class SerializableTypeRegistry : ArgumentHandler
{
	[Serializable]
	private sealed class TypeListFactory
	{
		public static readonly TypeListFactory Instance = new TypeListFactory();

		internal ArgumentHandler[] CreateTypes()
		{
			return new ArgumentHandler[4]
			{
				new IndexRuleHandler(),
				new EmptyCondition(),
				new ListSerializer(),
				new TypeRestriction()
			};
		}
	}

	/// <summary>
	/// The cache takes TypeListFactory.CreateTypes as its factory; each call to CreateTypes builds
	/// a new array of four handlers.
	/// </summary>
	private static PerThreadCache<ArgumentHandler[]> cachedTypes = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(TypeListFactory.Instance.CreateTypes));

	public override ArgumentHandler[] GetChildren()
	{
		return cachedTypes.GetValue();
	}

	public override bool Process(ExecutionContext writer)
	{
		// GetType() returns the runtime type, so a derived class reports its own type in the
		// message.
		throw new Exception(StringDecoder2.GetString(1580233120) + GetType());
	}
}
