/*
 * Defines a fixed set of fourteen named symbol entries as public static fields of a nested
 * enum-like class, each built from a decoded name and an empty detail array. Every entry except
 * the last is given the shared SymbolMarker instance as a child. The entry constructor is private
 * and the nested class is not partial, so these fields hold the only instances that can exist.
 */
using System;

internal sealed partial class SymbolTable7 : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState
{
	public sealed class SymbolEntry : EnumBase
	{
		/// <summary>
		/// withMarker defaults to true; when set, the marker is added after the base constructor
		/// has run with no details.
		/// </summary>
		private SymbolEntry(string name, bool withMarker = true) : base(name, Array.Empty<ErrorDetail>())
		{
			if (withMarker)
			{
				AddChildren(new ErrorDetail[] { SymbolTable7.SymbolMarker.Instance });
			}
		}

		public static SymbolTable7.SymbolEntry SymbolOne = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581226543), true);
		public static SymbolTable7.SymbolEntry SymbolTwo = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581226556), true);
		public static SymbolTable7.SymbolEntry SymbolThree = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581226699), true);
		public static SymbolTable7.SymbolEntry SymbolFour = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581226708), true);
		public static SymbolTable7.SymbolEntry SymbolFive = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581226720), true);
		public static SymbolTable7.SymbolEntry SymbolSix = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581226738), true);
		public static SymbolTable7.SymbolEntry SymbolSeven = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581226652), true);
		public static SymbolTable7.SymbolEntry SymbolEight = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581226657), true);
		public static SymbolTable7.SymbolEntry SymbolNine = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581245768), true);
		public static SymbolTable7.SymbolEntry SymbolTen = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581245778), true);
		public static SymbolTable7.SymbolEntry SymbolEleven = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581245818), true);
		public static SymbolTable7.SymbolEntry SymbolTwelve = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581245707), true);
		public static SymbolTable7.SymbolEntry SymbolThirteen = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581245719), true);
		/// <summary>
		/// The only entry built with false, so the marker is not added to it.
		/// </summary>
		public static SymbolTable7.SymbolEntry SymbolFourteen = new SymbolTable7.SymbolEntry(StringDecoder2.GetString(1581226900), false);
	}

	public sealed class SymbolMarker : NodeGroup3, SymbolTable7.IMarker, ErrorDetail, INamed3
	{
		/// <summary>
		/// A single shared instance; each marked entry is given this same object rather than one of
		/// its own.
		/// </summary>
		public static SymbolTable7.SymbolMarker Instance = new SymbolTable7.SymbolMarker();
	}
}
