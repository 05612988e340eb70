/*
 * Wraps a text state so that every property read goes to the wrapped object and every setter,
 * after updating it, raises a change notification named by a decoded string. Clone copies the
 * inner state and wraps the copy. OnMoved re-reads the inner object from the base cursor, so the
 * cached field follows when the base switches targets.
 */
using System;
using System.Runtime.CompilerServices;
using DraneZo.Text;

internal sealed class TextStateWrapper : WrapperCursor, ITextState, ICloneableHandle, IRangeSetter, ICloneable, IDisposable
{
	private ITextState inner;

	public TextStateWrapper(ITextState state)
		: base(state)
	{
		inner = state;
	}

	[SpecialName]
	public double GetCharacterSpacing()
	{
		return inner.GetCharacterSpacing();
	}

	[SpecialName]
	public void SetCharacterSpacing(double value)
	{
		// The inner value is set before RaiseChanged, so handlers that read the property back see
		// the new value.
		inner.SetCharacterSpacing(value);
		RaiseChanged(StringDecoder2.GetString(1581119185));
	}

	[SpecialName]
	public double GetWordSpacing()
	{
		return inner.GetWordSpacing();
	}

	[SpecialName]
	public void SetWordSpacing(double value)
	{
		inner.SetWordSpacing(value);
		RaiseChanged(StringDecoder2.GetString(1581119230));
	}

	[SpecialName]
	public double GetHorizontalScaling()
	{
		return inner.GetHorizontalScaling();
	}

	[SpecialName]
	public void SetHorizontalScaling(double value)
	{
		inner.SetHorizontalScaling(value);
		RaiseChanged(StringDecoder2.GetString(1581119110));
	}

	[SpecialName]
	public IDocumentNode3 GetFont()
	{
		return inner.GetFont();
	}

	[SpecialName]
	public void SetFont(IDocumentNode3 value)
	{
		inner.SetFont(value);
		RaiseChanged(StringDecoder2.GetString(1580727635));
	}

	[SpecialName]
	public double GetFontSize()
	{
		return inner.GetFontSize();
	}

	[SpecialName]
	public void SetFontSize(double value)
	{
		inner.SetFontSize(value);
		RaiseChanged(StringDecoder2.GetString(1581119127));
	}

	[SpecialName]
	public TextRenderingMode GetRenderingMode()
	{
		return inner.GetRenderingMode();
	}

	[SpecialName]
	public void SetRenderingMode(TextRenderingMode value)
	{
		inner.SetRenderingMode(value);
		RaiseChanged(StringDecoder2.GetString(1581119137));
	}

	[SpecialName]
	public double GetLeading()
	{
		return inner.GetLeading();
	}

	[SpecialName]
	public void SetLeading(double value)
	{
		inner.SetLeading(value);
		RaiseChanged(StringDecoder2.GetString(1581117773));
	}

	[SpecialName]
	public double GetRise()
	{
		return inner.GetRise();
	}

	[SpecialName]
	public void SetRise(double value)
	{
		inner.SetRise(value);
		RaiseChanged(StringDecoder2.GetString(1581117762));
	}

	/// <summary>
	/// The line and text matrices have only getters here, and this class raises no notification for
	/// changes made through the returned IMatrix.
	/// </summary>
	[SpecialName]
	public IMatrix GetLineMatrix()
	{
		return inner.GetLineMatrix();
	}

	[SpecialName]
	public IMatrix GetTextMatrix()
	{
		return inner.GetTextMatrix();
	}

	[SpecialName]
	public object GetUserData()
	{
		return inner.GetUserData();
	}

	[SpecialName]
	public void SetUserData(object value)
	{
		inner.SetUserData(value);
		RaiseChanged(StringDecoder2.GetString(1581117804));
	}

	public override object Clone()
	{
		// GetInner() is cloned rather than the cached field, and the result goes into a fresh
		// wrapper with its own notifications.
		return new TextStateWrapper((ITextState)GetInner().Clone());
	}

	internal override void OnMoved()
	{
		inner = (ITextState)GetInner();
	}
}
