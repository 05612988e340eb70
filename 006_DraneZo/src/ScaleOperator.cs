/*
 * A graphics-state entry that holds a horizontal and a vertical scale, both 1 by default, and
 * writes them through an attribute writer. Render writes its attributes between paired writer
 * calls. Equality needs the exact same runtime type and the same two scales.
 */
using System.Numerics;

internal sealed class ScaleOperator : LayoutElementBase
{
	/// <summary>
	/// Horizontal scale.
	/// </summary>
	private float scaleX = 1f;

	/// <summary>
	/// Vertical scale.
	/// </summary>
	private float scaleY = 1f;

	/// <summary>
	/// Initializes a new instance with the specified parent object.
	/// </summary>
	/// <param name="parent">Parent object.</param>
	internal ScaleOperator(DocumentContext5 parent)
		: base(parent)
	{
	}

	/// <summary>
	/// Writes to the attribute writer.
	/// </summary>
	/// <param name="writer">Attribute writer.</param>
	public override void Render(AttributeWriter writer)
	{
		// The two calls here and the two after the attributes run in this fixed order. Any new
		// attribute must be written between fjjm and fjjn.
		writer.dvyu(this);
		writer.fjjm();
		writer.fjjo(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845087044));

        // When the owner's tracking is on, both scale attributes get the same fixed string value
        // and the stored numbers are not written.
        if (owner.IsTrackingEnabled())
        {
			writer.fjjo(StringTable5.Lookup(-845086901), StringTable5.Lookup(-844710732));
			writer.fjjo(StringTable5.Lookup(-845086895), StringTable5.Lookup(-844710732));
		}
        else
        {
			writer.fjjo(StringTable5.Lookup(-845086901), this.scaleX);
			writer.fjjo(StringTable5.Lookup(-845086895), this.scaleY);
		}

        writer.fjjn();
		writer.dvyv();
	}

	/// <summary>
	/// Comparison.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <returns>True or false.</returns>
	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}

		if (this == obj)
		{
			return true;
		}

		// An object of any other runtime type is never equal.
		if (obj.GetType() != base.GetType())
		{
			return false;
		}

		return this.HasSameScale((ScaleOperator)obj);
	}

	/// <summary>
	/// Checks whether both scales are equal to those of the other operator.
	/// </summary>
	/// <param name="other">Other operator.</param>
	/// <returns>Bool value.</returns>
	internal bool HasSameScale(ScaleOperator other)
	{
		// Scales are compared with exact float equality, so 1.0f and 0.9999999f differ, and a NaN
		// scale makes this return false.
		if (other != null && this.scaleX == other.scaleX)
		{
			return scaleY == other.scaleY;
		}

		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override BrushCategory GetKind()
	{
		return BrushCategory.ExtGState;
	}

	/// <summary>
	/// Gets horizontal scale.
	/// </summary>
	/// <returns>Returns horizontal scale.</returns>
	internal float GetScaleX()
	{
		return this.scaleX;
	}

	/// <summary>
	/// Sets horizontal scale.
	/// </summary>
	/// <param name="value">Horizontal scale.</param>
	internal void SetScaleX(float value)
	{
		this.scaleX = value;
	}

	/// <summary>
	/// Gets vertical scale.
	/// </summary>
	/// <returns>Returns vertical scale.</returns>
	internal float GetScaleY()
	{
		return this.scaleY;
	}

	/// <summary>
	/// Sets vertical scale.
	/// </summary>
	/// <param name="value">Vertical scale.</param>
	internal void SetScaleY(float value)
	{
		this.scaleY = value;
	}
}
