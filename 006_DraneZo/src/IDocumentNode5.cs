/*
 * Contract for a node with paired getters and setters for parent, style, weight, text style, line
 * join, dash array, margin, alpha, padding, spacing, fill, stroke, start and end caps, clip path,
 * mask, effect and lock state, plus a matrix with no setter. Through its base interfaces it also
 * needs cloning, range setting and disposal. Refresh is its only member that is not an accessor.
 */
using System;

/// <summary>
/// Because it extends IDisposable, code that keeps a node should call Dispose when done with it.
/// </summary>
internal interface IDocumentNode5 : ICloneableHandle, IRangeSetter, ICloneable, IDisposable

{

	/// <summary>
	/// The matrix is the one property here with no setter in this contract.
	/// </summary>
	public abstract IMatrix GetMatrix();

	public abstract RenderingIntent2 GetParent();

	public abstract void SetParent(RenderingIntent2 value);

	public abstract BlendMode2 GetStyle();

	public abstract void SetStyle(BlendMode2 value);

	public abstract double GetWeight();

	public abstract void SetWeight(double value);

	public abstract LineCapKind2 GetTextStyle();

	public abstract void SetTextStyle(LineCapKind2 value);

	public abstract BrushInfo GetLineJoin();

	public abstract void SetLineJoin(BrushInfo value);

	public abstract float[] GetDashArray();

	public abstract void SetDashArray(float[] value);

	public abstract float GetMargin();

	public abstract void SetMargin(float value);

	public abstract float GetAlpha();

	public abstract void SetAlpha(float value);

	public abstract float GetPadding();

	public abstract void SetPadding(float value);

	public abstract float GetSpacing();

	public abstract void SetSpacing(float value);

	public abstract IRelativeLocation GetFill();

	public abstract void SetFill(IRelativeLocation value);

	public abstract IPathBuilder7 GetStroke();

	public abstract void SetStroke(IPathBuilder7 value);

	public abstract IByteCursor GetStartCap();

	public abstract void SetStartCap(IByteCursor value);

	public abstract IByteCursor GetEndCap();

	public abstract void SetEndCap(IByteCursor value);

	public abstract IImageProcessor GetClipPath();

	public abstract void SetClipPath(IImageProcessor value);

	public abstract IImageProcessor GetMask();

	public abstract void SetMask(IImageProcessor value);

	public abstract IPaintEventArgs GetEffect();

	public abstract void SetEffect(IPaintEventArgs value);

	public abstract bool GetIsLocked();

	public abstract void SetIsLocked(bool value);

	public abstract void Refresh();
}
