/// <summary>
/// Exposes three path patterns as static readonly fields of the nested KeySet class, each built
/// once from a decoded string.
/// </summary>
internal sealed class ModuleKeys
{
	internal static class KeySet
	{
		public static readonly PathPattern First = new PathPattern(StringDecoder2.GetString(1579417981));

		public static readonly PathPattern Second = new PathPattern(StringDecoder2.GetString(1579417857));

		public static readonly PathPattern Third = new PathPattern(StringDecoder2.GetString(1579417893));
	}
}
