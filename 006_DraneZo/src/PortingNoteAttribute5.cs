/*
 * Attribute that may be placed at most once on a class, struct, enum or interface, is not
 * inherited, and carries one string that Text reads and replaces.
 */
using System;

[PortingNoteAttribute4("Autoporter functionality. Not needed in java.")]
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
internal sealed class PortingNoteAttribute5 : Attribute
{
	string validator;

	public PortingNoteAttribute5(string validator)
	{
		this.validator = validator;
	}

	public String Text
	{
		get
		{
			return validator;
		}
		set
		{
			this.validator = value;
		}
	}
}
