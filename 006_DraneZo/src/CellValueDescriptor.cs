/*
 * Publishes the type eon with five read-write properties named through StringTable, and intercepts
 * two pairs of member names in ResolveMember before deferring to the base class.
 */
using System;

internal sealed class CellValueDescriptor : RegistrationBase
{
	static CellValueDescriptor()
	{
		CellValueDescriptor.cellValueType = typeof(eon);
	}

	public override void RegisterProperties()
	{
		this.anfa(StringTable.xlq(-320842598), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320503613), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-319895551), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type ObjectType()
	{
		return CellValueDescriptor.cellValueType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type NullableType()
	{
		return HostObjectBinding.hdkType;
	}

	protected override ScriptValue ResolveMember(string name, ScriptValue self, ScriptValue[] args)
	{
		eon cell = (eon)self.__n9eef85fa4a3690657110e47c();
		// Either of the first two names reads the cell through bbso and wraps the result with
		// dawp.
		if (name == StringTable.xlq(-320842582) || name == StringTable.xlq(-320249981))
		{
			return dawp(cell.bbso());
		}
		// Either of the other two names passes the first argument's text to bbsp and returns
		// dawk's result, so args must hold at least one item.
		if (name == StringTable.xlq(-320842682) || name == StringTable.xlq(-320249965))
		{
			cell.bbsp(args[0].ToString());
			return dawk();
		}
		return base.ResolveMember(name, self, args);
	}

	private static readonly Type cellValueType;
}
