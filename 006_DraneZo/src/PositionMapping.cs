/*
 * Binds six float coordinates of a qsu object, X, Y, X1, Y1, X2 and Y2, as read-write values under
 * names from StringTable. Each getter boxes the float for fazb. Each setter converts the incoming
 * value to float with Convert.ChangeType before storing it.
 */
using System;

internal sealed class PositionMapping : BindingBase<qsu>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string MappingName()
	{
		return StringTable.xmn(-74637631);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string MappingKey()
	{
		return StringTable.xmn(-74637474);
	}

	protected override void DefineMappings(BindingContext<qsu>.PropertyBuilder _Params)
	{
		// These X and Y keys are the same two that ExtendedPropertyRegistry registers last for
		// uux.
		_Params.fazh(StringTable.xmn(-74897088), ValueKind.ReadWrite, GetX, SetX);
		_Params.fazh(StringTable.xmn(-74897035), ValueKind.ReadWrite, GetY, SetY);
		_Params.fazh(StringTable.xmn(-74619302), ValueKind.ReadWrite, GetX1, SetX1);
		_Params.fazh(StringTable.xmn(-74619309), ValueKind.ReadWrite, GetY1, SetY1);
		_Params.fazh(StringTable.xmn(-74890032), ValueKind.ReadWrite, GetX2, SetX2);
		_Params.fazh(StringTable.xmn(-74619320), ValueKind.ReadWrite, GetY2, SetY2);
	}

	private BindingValue GetX(qsu _O)
	{
		return fazb((object)_O.X);
	}

	private void SetX(qsu _O, BindingValue Value)
	{
		// Convert.ChangeType parses a string with the current culture and converts other
		// IConvertible values. A null, a non-convertible object or an unparsable string throws,
		// and X keeps its old value.
		_O.X = (float)Convert.ChangeType(Value.abdk(), typeof(float));
	}

	private BindingValue GetY(qsu _O)
	{
		return fazb((object)_O.Y);
	}

	private void SetY(qsu _O, BindingValue Value)
	{
		_O.Y = (float)Convert.ChangeType(Value.abdk(), typeof(float));
	}

	private BindingValue GetX1(qsu _O)
	{
		return fazb((object)_O.X1);
	}

	private void SetX1(qsu _O, BindingValue Value)
	{
		_O.X1 = (float)Convert.ChangeType(Value.abdk(), typeof(float));
	}

	private BindingValue GetY1(qsu _O)
	{
		return fazb((object)_O.Y1);
	}

	private void SetY1(qsu _O, BindingValue Value)
	{
		_O.Y1 = (float)Convert.ChangeType(Value.abdk(), typeof(float));
	}

	private BindingValue GetX2(qsu _O)
	{
		return fazb((object)_O.X2);
	}

	private void SetX2(qsu _O, BindingValue Value)
	{
		_O.X2 = (float)Convert.ChangeType(Value.abdk(), typeof(float));
	}

	private BindingValue GetY2(qsu _O)
	{
		return fazb((object)_O.Y2);
	}

	private void SetY2(qsu _O, BindingValue Value)
	{
		// The same conversion rules hold for every setter in this class.
		_O.Y2 = (float)Convert.ChangeType(Value.abdk(), typeof(float));
	}
}
