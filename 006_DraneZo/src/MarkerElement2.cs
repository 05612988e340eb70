/*
 * Represents a named marker node of kind label, link, note, symbol, glyph or range. It can carry a
 * style origin, text and level, and a range also has an offset and length. The constructor sets
 * order and level directly. The static factories fix the kind and set only the members that kind
 * uses.
 */
using System;

internal sealed partial class MarkerElement2 : ItemEventArgs
{
	private int level;
	private string text;
	/// <summary>
	/// isLabel chooses only between Label and Link; every other kind comes from a factory.
	/// </summary>
	internal MarkerElement2(string name, bool isLabel, int order, int level, StyleOrigin origin, string text) : base(name, isLabel ? NodeKind11.Label : NodeKind11.Link)
	{
		this.SetOrder(order);
		this.SetTarget(origin);
		this.level = level;
		this.text = text;
	}
	internal static MarkerElement2 CreateLabel(string name, StyleOrigin origin, string text)
	{
		MarkerElement2 element = new MarkerElement2(name, NodeKind11.Label);
		element.SetTarget(origin);
		element.text = text;
		return element;
	}
	internal static MarkerElement2 CreateNote(string name, StyleOrigin origin, string text)
	{
		MarkerElement2 element = new MarkerElement2(name, NodeKind11.Note);
		element.SetTarget(origin);
		element.text = text;
		return element;
	}
	internal static MarkerElement2 CreateLink(string name, StyleOrigin origin, string text)
	{
		MarkerElement2 element = new MarkerElement2(name, NodeKind11.Link);
		element.SetTarget(origin);
		element.text = text;
		return element;
	}
	internal static MarkerElement2 CreateSymbol(string name, string text)
	{
		// Symbol and glyph elements get no target origin.
		MarkerElement2 element = new MarkerElement2(name, NodeKind11.Symbol);
		element.text = text;
		return element;
	}
	internal static MarkerElement2 CreateGlyph(string name, string text)
	{
		MarkerElement2 element = new MarkerElement2(name, NodeKind11.Glyph);
		element.text = text;
		return element;
	}
	internal static MarkerElement2 CreateRange(string name, StyleOrigin origin, long offset, long length)
	{
		// A range element gets no text from this factory.
		MarkerElement2 element = new MarkerElement2(name, NodeKind11.Range);
		element.SetName(name);
		element.SetTarget(origin);
		element.SetOffset(offset);
		element.SetLength(length);
		return element;
	}
	internal int GetLevel()
	{
		return level;
	}
	internal string GetText()
	{
		return text;
	}
}
