internal sealed partial class ContentKindRegistry : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
	public sealed partial class ContentKind : EnumBase
	{
		/// <summary>
		/// Each kind is built once from a decoded string name and shared through a static field.
		/// </summary>
		public static ContentKind Default = new ContentKind(StringDecoder2.GetString(1581248885));

		public static ContentKind Alternate = new ContentKind(StringDecoder2.GetString(1581248796));
	}

}
