/*
 * Registers two read-write property names for the Pdfform type, which TargetType reports, with
 * HostObjectBinding.hdkType as the reference type.
 */
using System;

internal sealed partial class OperatorRegistry2 : RegistrationBase
{
	/// <summary>
	/// Runs once, before the type is first used.
	/// </summary>
	static OperatorRegistry2()
	{
		clrType = typeof(Pdfform);
	}

	public override void RegisterOperators()
	{
		AddPropertyName(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
		AddPropertyName(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
	}

	public override Type TargetType
	{
		get
		{
			return clrType;
		}
	}

	protected override Type ReferenceType
	{
		get
		{
			return HostObjectBinding.hdkType;
		}
	}
}
