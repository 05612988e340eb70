/*
 * Declares five shared StyleOption instances and a fluent StyleBuilder that adds child nodes to
 * itself. Each builder method returns the same builder, so calls chain, and integer children are
 * keyed by entries of a fixed name table.
 */
using System;

internal sealed partial class StyleCatalog3 : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
	public sealed partial class StyleOption : NodeGroup3, StyleCatalog3.yhf, ErrorDetail, INamed3
	{
		/// <summary>
		/// Each instance is created once, when StyleOption is first used, from its own decoded
		/// name.
		/// </summary>
		public static StyleOption First = new StyleOption(StringDecoder2.GetString(1580712385));

		public static StyleOption Second = new StyleOption(StringDecoder2.GetString(1581237081));

		public static StyleOption Third = new StyleOption(StringDecoder2.GetString(1581245184));

		public static StyleOption Fourth = new StyleOption(StringDecoder2.GetString(1580714667));

		public static StyleOption Fifth = new StyleOption(StringDecoder2.GetString(1581237101));
	}

	public sealed class StyleBuilder : EnumBase, StyleCatalog3.yhc, Element3, INamed3
	{
		/// <summary>
		/// Three child names: AddStartValue uses the first and AddEndValue the second, while
		/// neither method uses the third.
		/// </summary>
		private static string[] childNames = new string[]
		{
			StringDecoder2.GetString(1581236357),
			StringDecoder2.GetString(1581236371),
			StringDecoder2.GetString(1581236409)
		};

		public StyleBuilder AddRange(StyleCatalog3.yhf[] items)
		{
			AddChildren(items);
			return this;
		}

		public StyleBuilder AddStartValue(int value)
		{
			// Wraps the integer in an IndexedItem8 inside a NodeGroup3 with no arguments; for
			// example, AddStartValue(5) adds one such child.
			AddChildren(new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1581236357), new IndexedItem8(value), Array.Empty<Argument>()) });
			return this;
		}

		public StyleBuilder AddEndValue(int value)
		{
			AddChildren(new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1581236371), new IndexedItem8(value), Array.Empty<Argument>()) });
			return this;
		}

		internal override string[] GetChildNames()
		{
			// Returns the shared static array itself, so changes to it affect every builder.
			return childNames;
		}
	}
}
