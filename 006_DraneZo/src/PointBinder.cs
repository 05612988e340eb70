/*
 * Exposes a CoordinateElement's X and Y as read-write bound properties; getters wrap the float
 * with CreateValue and setters convert the incoming value back to float.
 */
using System;

internal sealed class PointBinder : BindingBase<CoordinateElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetElementName()
	{
		return StringTable.GetString(-74641208);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetTargetName()
	{
		return StringTable.GetString(-74637474);
	}
	protected override void BindProperties(BindingContext<CoordinateElement>.PropertyBuilder builder)
	{
		BindingContext<CoordinateElement>.PropertyBuilder target = builder;
		// Both properties carry a getter and a setter, matching ValueKind.ReadWrite.
		target.AddProperty(StringTable.GetString(-74897088), ValueKind.ReadWrite, new Func<CoordinateElement, BindingValue>(GetX), new Action<CoordinateElement, BindingValue>(SetX));
		builder.AddProperty(StringTable.GetString(-74897035), ValueKind.ReadWrite, new Func<CoordinateElement, BindingValue>(GetY), new Action<CoordinateElement, BindingValue>(SetY));
	}
	private BindingValue GetX(CoordinateElement element)
	{
		return this.CreateValue(element.X);
	}
	private void SetX(CoordinateElement element, BindingValue value)
	{
		// Convert.ChangeType accepts any IConvertible, so an int 3 becomes 3f and a string such as
		// "2.5" is parsed with the current culture; null or a non-convertible value throws instead
		// of assigning.
		element.X = (float)Convert.ChangeType(value.GetValue(), typeof(float));
	}
	private BindingValue GetY(CoordinateElement element)
	{
		return this.CreateValue(element.Y);
	}
	private void SetY(CoordinateElement element, BindingValue value)
	{
		element.Y = (float)Convert.ChangeType(value.GetValue(), typeof(float));
	}
}
