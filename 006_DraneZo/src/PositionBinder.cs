/*
 * Exposes the four coordinates of an EndpointPair, X, Y, X2 and Y2, as read-write bound
 * properties. Each getter wraps the float with CreateValue, and each setter converts the incoming
 * value to float with Convert.ChangeType before assigning it.
 */
using System;

internal sealed class PositionBinder : BindingBase<EndpointPair>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetElementName()
	{
		return StringTable.GetString(-74637765);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetTargetName()
	{
		// This target name uses the same string id as the point binder's, so both binders attach
		// to the same target.
		return StringTable.GetString(-74637474);
	}
	protected override void BindProperties(BindingContext<EndpointPair>.PropertyBuilder builder)
	{
		BindingContext<EndpointPair>.PropertyBuilder target = builder;
		// X and Y reuse the property name ids of the point binder, so scripts address them the
		// same way on both element kinds.
		target.AddProperty(StringTable.GetString(-74897088), ValueKind.ReadWrite, new Func<EndpointPair, BindingValue>(GetX), new Action<EndpointPair, BindingValue>(SetX));
		builder.AddProperty(StringTable.GetString(-74897035), ValueKind.ReadWrite, new Func<EndpointPair, BindingValue>(GetY), new Action<EndpointPair, BindingValue>(SetY));
		// The second endpoint gets its own names, X2 and Y2, registered after the first pair.
		builder.AddProperty(StringTable.GetString(-74890032), ValueKind.ReadWrite, new Func<EndpointPair, BindingValue>(GetX2), new Action<EndpointPair, BindingValue>(SetX2));
		builder.AddProperty(StringTable.GetString(-74619320), ValueKind.ReadWrite, new Func<EndpointPair, BindingValue>(GetY2), new Action<EndpointPair, BindingValue>(SetY2));
	}
	private BindingValue GetX(EndpointPair element)
	{
		return this.CreateValue(element.X);
	}
	private void SetX(EndpointPair element, BindingValue value)
	{
		// A value that Convert.ChangeType cannot turn into float, including null, throws here and
		// leaves X unchanged.
		element.X = (float)Convert.ChangeType(value.GetValue(), typeof(float));
	}
	private BindingValue GetY(EndpointPair element)
	{
		return this.CreateValue(element.Y);
	}
	private void SetY(EndpointPair element, BindingValue value)
	{
		element.Y = (float)Convert.ChangeType(value.GetValue(), typeof(float));
	}
	private BindingValue GetX2(EndpointPair element)
	{
		return this.CreateValue(element.X2);
	}
	private void SetX2(EndpointPair element, BindingValue value)
	{
		// Setting X2 touches only the second endpoint; the first pair keeps its values.
		element.X2 = (float)Convert.ChangeType(value.GetValue(), typeof(float));
	}
	private BindingValue GetY2(EndpointPair element)
	{
		return this.CreateValue(element.Y2);
	}
	private void SetY2(EndpointPair element, BindingValue value)
	{
		element.Y2 = (float)Convert.ChangeType(value.GetValue(), typeof(float));
	}
}
