/*
 * Wraps a Brush as a command value. Apply pushes the wrapper itself onto the evaluation stack and
 * reports success, while equality and hashing defer to the wrapped brush.
 */
using System;
using System.Linq;
using System.Drawing;

internal sealed class BrushWrapper : CommandBase
{
	private Brush brush;

	public BrushWrapper(Brush brush) : base(StringTable5.Lookup(-845022818), false)
	{
		this.brush = brush;
	}

	public override bool Apply(EvalStack stack)
	{
		stack.Push(this);
		return true;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string GetName()
	{
		return StringTable5.Lookup(-845022814);
	}

	public Brush GetBrush()
	{
		return this.brush;
	}

	public override int GetHashCode()
	{
		return this.brush.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		if (!(obj is BrushWrapper))
		{
			return false;
		}
		return this.brush.Equals(((BrushWrapper)obj).GetBrush());
	}

	/// <summary>
	/// The copy is a new wrapper around the same Brush instance.
	/// </summary>
	public override object Clone()
	{
		return new BrushWrapper(this.brush);
	}

	public override string GetKind()
	{
		return this.ToString();
	}

	public override string ToString()
	{
		// A null brush adds nothing after the prefix, because concatenating null yields the prefix
		// alone.
		return StringTable5.Lookup(-845022798) + ((this.brush == null) ? null : this.brush.ToString());
	}
}
