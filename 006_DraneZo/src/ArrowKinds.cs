/// <summary>
/// Defines five shared arrow kinds. All but Simple and Circle receive one attribute entry, built
/// from two resolved strings, before cwxb is called.
/// </summary>
internal sealed class ArrowKinds : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource
{
	public sealed class ArrowKind : AttributedEntry
	{
		public static ArrowKind Simple = new ArrowKind(StringResolver.biuy(-1442507144), drawAttribute: false);

		public static ArrowKind Open = new ArrowKind(StringResolver.biuy(-1442507158));

		public static ArrowKind Filled = new ArrowKind(StringResolver.biuy(-1442507170));

		public static ArrowKind Diamond = new ArrowKind(StringResolver.biuy(-1442506830));

		public static ArrowKind Circle = new ArrowKind(StringResolver.biuy(-1442506839), drawAttribute: false);

		/// <summary>
		/// drawAttribute defaults to true. cwxb runs for every kind, whether or not the attribute
		/// was added.
		/// </summary>
		private ArrowKind(string name, bool drawAttribute = true)
			: base(name)
		{
			if (drawAttribute)
			{
				cwxa(new AttributeEntry(StringResolver.biuy(-1442507204), new AttributeValueText(StringResolver.biuy(-1442507242))));
			}
			cwxb();
		}
	}
}
