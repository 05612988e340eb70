/*
 * Serves a per-thread array of three child argument handlers, built on first use in each thread by
 * the nested factory. Processing directly through this class always throws, with the concrete type
 * name added to the message.
 */
using System;

[Serializable]
internal class ItemProvider5 : ArgumentHandler
{
	[Serializable]
	private sealed class ItemFactory
	{
		public static readonly ItemFactory Instance = new ItemFactory();

		internal ArgumentHandler[] CreateItems()
		{
			return new ArgumentHandler[3]
			{
				new FlagOperation(),
				new SerializedTypeList(),
				new CopyAttributeAction()
			};
		}
	}

	private static PerThreadCache<ArgumentHandler[]> items = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(ItemFactory.Instance.CreateItems));

	public override ArgumentHandler[] GetChildren()
	{
		return items.GetValue();
	}

	public override bool Process(ExecutionContext eventArgs)
	{
		throw new Exception(StringDecoder2.GetString(1580233120) + ((GetType()?.ToString()) ?? null));
	}
}
