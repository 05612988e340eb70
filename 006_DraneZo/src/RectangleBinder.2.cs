/*
 * Exposes the geometry of a RectangleElement, position, size and corner radii, as six read-only
 * bound properties. Every getter reads a DomNode2, returns null when it is absent and otherwise
 * converts it through ValueConverter with this binder's context into a BindingValue.
 */
using System;

internal sealed class RectangleBinder : BindingBase<RectangleElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetElementName()
	{
		return StringTable.GetString(-74639661);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetTargetName()
	{
		return StringTable.GetString(-74615765);
	}
	protected override void BindProperties(BindingContext<RectangleElement>.PropertyBuilder builder)
	{
		// X and Y are registered under the same name ids the point binders use, but here they are
		// read-only.
		builder.AddProperty(StringTable.GetString(-74897088), ValueKind.ReadOnly, new Func<RectangleElement, BindingValue>(GetX), null);
		builder.AddProperty(StringTable.GetString(-74897035), ValueKind.ReadOnly, new Func<RectangleElement, BindingValue>(GetY), null);
		builder.AddProperty(StringTable.GetString(-74902733), ValueKind.ReadOnly, new Func<RectangleElement, BindingValue>(GetWidth), null);
		// Height is read through an inline lambda whose logic matches GetHeight: a missing node
		// gives null, a present one is converted with the current context.
		builder.AddProperty(StringTable.GetString(-74903229), ValueKind.ReadOnly, new Func<RectangleElement, BindingValue>(element => 
		{
			DomNode2 height = element.Height;
			return (height == null) ? null : ValueConverter.Create(height, this.GetContext()).ToBindingValue();
		}), null);
		builder.AddProperty(StringTable.GetString(-74618862), ValueKind.ReadOnly, new Func<RectangleElement, BindingValue>(GetRx), null);
		builder.AddProperty(StringTable.GetString(-74618869), ValueKind.ReadOnly, new Func<RectangleElement, BindingValue>(GetRy), null);
	}
	/// <summary>
	/// An unset X attribute yields null, so callers must handle a missing value rather than expect
	/// zero.
	/// </summary>
	private BindingValue GetX(RectangleElement element)
	{
		DomNode2 x = element.X;
		return (x == null) ? null : ValueConverter.Create(x, this.GetContext()).ToBindingValue();
	}
	private BindingValue GetY(RectangleElement element)
	{
		DomNode2 y = element.Y;
		return (y == null) ? null : ValueConverter.Create(y, this.GetContext()).ToBindingValue();
	}
	private BindingValue GetWidth(RectangleElement element)
	{
		DomNode2 width = element.Width;
		return (width == null) ? null : ValueConverter.Create(width, this.GetContext()).ToBindingValue();
	}
	private BindingValue GetHeight(RectangleElement element)
	{
		DomNode2 height = element.Height;
		return (height == null) ? null : ValueConverter.Create(height, this.GetContext()).ToBindingValue();
	}
	/// <summary>
	/// Rx and Ry are the corner radii, each converted on its own, so one may be null while the
	/// other holds a value.
	/// </summary>
	private BindingValue GetRx(RectangleElement element)
	{
		DomNode2 rx = element.Rx;
		return (rx == null) ? null : ValueConverter.Create(rx, this.GetContext()).ToBindingValue();
	}
	private BindingValue GetRy(RectangleElement element)
	{
		DomNode2 ry = element.Ry;
		return (ry == null) ? null : ValueConverter.Create(ry, this.GetContext()).ToBindingValue();
	}
}
