/*
 * An immutable record of how a document object is placed: its source object, an event binding kept
 * as the transform, a visibility flag, optional minimum and maximum widths, and an offset pair.
 * The constructor routes every value through private setters, so nothing outside the class can
 * change it after construction. Only the getters are internal.
 */
using System;

internal sealed class Placement3
{
	private IDocumentObject source;

	private EventBinding transform;

	private bool isVisible;

	private int? minWidth;

	private int? maxWidth;

	/// <summary>
	/// A pair of floats, stored exactly as passed in; the constructor does not check it for null.
	/// </summary>
	private Tuple<float, float> offset;

	public Placement3(IDocumentObject source, EventBinding transform, bool isVisible, int? minWidth, int? maxWidth, Tuple<float, float> offset)
	{
		SetSource(source);
		SetTransform(transform);
		SetIsVisible(isVisible);
		SetMinWidth(minWidth);
		SetMaxWidth(maxWidth);
		SetOffset(offset);
	}

	internal IDocumentObject GetSource()
	{
		return source;
	}

	private void SetSource(IDocumentObject value)
	{
		source = value;
	}

	internal EventBinding GetTransform()
	{
		return transform;
	}

	private void SetTransform(EventBinding value)
	{
		transform = value;
	}

	internal bool GetIsVisible()
	{
		return isVisible;
	}

	private void SetIsVisible(bool value)
	{
		isVisible = value;
	}

	internal int? GetMinWidth()
	{
		return minWidth;
	}

	private void SetMinWidth(int? value)
	{
		minWidth = value;
	}

	internal int? GetMaxWidth()
	{
		return maxWidth;
	}

	private void SetMaxWidth(int? value)
	{
		maxWidth = value;
	}

	internal Tuple<float, float> GetOffset()
	{
		return offset;
	}

	private void SetOffset(Tuple<float, float> value)
	{
		offset = value;
	}
}
