/*
 * Publishes the type vjj to its host: RegisterProperties passes four names to anez and registers
 * twenty-two properties, all read-write except the last, which is read-only. CollectFields adds
 * one read-write property per named child before the base class collects its own, and
 * ResolveMember answers a count member and prefixed child lookups, passing every other name to the
 * base class.
 */
using System;
using System.Collections.Generic;

internal sealed class ObjectTypeDescriptor : RegistrationBase
{
	static ObjectTypeDescriptor()
	{
		ObjectTypeDescriptor.objectType = typeof(vjj);
	}

	public override void RegisterProperties()
	{
		this.anez(StringTable.xlq(-320842312));
		this.anez(StringTable.xlq(-320842412));
		this.anez(StringTable.xlq(-320842396));
		this.anez(StringTable.xlq(-320842369));
		this.anfa(StringTable.xlq(-320499840), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320491144), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320143910), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320499894), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-319906596), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320499998), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320501482), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320490546), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320490543), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320490522), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320490517), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320490512), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320599022), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488131), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320144000), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-319919609), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-319907130), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-319906653), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-319906626), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-319906293), AccessLevel.Read);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type ObjectType()
	{
		return ObjectTypeDescriptor.objectType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type NullableType()
	{
		return HostObjectBinding.hdkType;
	}

	protected override void CollectFields(HostObject host, Dictionary<string, bool> fields)
	{
		foreach (HostObject child in host.apsi().dxcr())
		{
			// Children with null or empty names get no property.
			bool hasNoName = string.IsNullOrEmpty(child.apse());
			if (!hasNoName)
			{
				// Each property name is a StringTable prefix plus the child's name; it is skipped
				// when host.bqrw() already knows it, and the fields dictionary stops a repeated
				// child name from being registered twice.
				string fieldName = StringTable.xlq(-319881362) + child.apse();
				bool isKnown = host.bqrw().__n247e84cb2eefecf2774bcb7e(fieldName);
				if (!isKnown)
				{
					bool isNew = !fields.__n247e84cb2eefecf2774bcb7e(fieldName);
					if (isNew)
					{
						this.anfa(fieldName, AccessLevel.ReadWrite);
						fields.__n8b7e51a1aa2c307e999aefb7(fieldName, true);
					}
				}
			}
		}
		// The base call runs after the loop, so fields already holds the child names when it runs.
		base.CollectFields(host, fields);
	}

	protected override ScriptValue ResolveMember(string name, ScriptValue self, ScriptValue[] args)
	{
		vjj target = (vjj)self.__n9eef85fa4a3690657110e47c();
		bool isCountMember = name == StringTable.xlq(-320853877);
		ScriptValue result;
		if (isCountMember)
		{
			// The count member returns fcki() wrapped through dawr.
			result = dawr(target.fcki());
		}
		else
		{
			bool isChildMember = name.StartsWith(StringTable.xlq(-320853861));
			if (isChildMember)
			{
				// Everything after the first five characters is taken as the child name; when apry
				// finds no child, the name goes to the base resolution.
				string childName = name.Substring(5);
				HostObject child = target.apry(childName);
				bool found = child != null;
				if (found)
				{
					result = dawo(child, child.GetType());
				}
				else
				{
					result = base.ResolveMember(name, self, args);
				}
			}
			else
			{
				result = base.ResolveMember(name, self, args);
			}
		}
		return result;
	}

	private static readonly Type objectType;
}
