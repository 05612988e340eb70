internal sealed partial class NamedValues : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
	public sealed partial class NamedValue : EnumBase
	{
		/// <summary>
		/// Shared instances, each named by a string decoded from a fixed id and created once when
		/// the type initializes.
		/// </summary>
		public static NamedValue Standard2 = new NamedValue (StringDecoder2.GetString (1581237907));
		public static NamedValue Extended = new NamedValue (StringDecoder2.GetString (1581226900));
	}
}
