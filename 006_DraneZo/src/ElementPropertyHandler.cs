/*
 * Dispatches script member calls on an ElementData by comparing the member name against
 * StringTable keys. A nullable int, read by eusn and written by euso, is exposed both as a number
 * and as an invariant-culture string. Two string values are read by eusp and eusr and written by
 * eusq and euss. Getters return at once; after a setter, the call goes on to
 * base.InvokeElementMember.
 */
using System;
using System.Globalization;

internal sealed class ElementPropertyHandler : ElementMemberBase
{
	static ElementPropertyHandler()
	{
		ElementPropertyHandler.elementType = typeof(ElementData);
	}

	public override void Register()
	{
		this.eyvu(StringTable.xmn(-74987783), RegistrationKind.ReadWrite);
		this.eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
		this.eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
		this.eyvu(StringTable.xmn(-74890011), RegistrationKind.ReadWrite);
	}

	public override Type ElementType()
	{
		return ElementPropertyHandler.elementType;
	}

	protected override Type BaseType()
	{
		return FunctionRegistry.ebgj;
	}

	protected override ScriptValue InvokeElementMember(string name, ScriptValue target, ScriptValue[] args)
	{
		ElementData element = (ElementData)target.abcg();
		if (name == StringTable.xmn(-74987799))
		{
			int? value = element.eusn();
			// A missing value returns bmmq() instead of a number.
			if (value.HasValue)
			{
				value = element.eusn();
				return ElementPropertyHandler.bmmw(value.Value);
			}
			return ElementPropertyHandler.bmmq();
		}
		else if (name == StringTable.xmn(-74988003))
		{
			element.euso(new int?((int)args[0].abdh()));
		}
		else
		{
			if (name == StringTable.xmn(-74988031))
			{
				return ElementPropertyHandler.bmmu(element.eusp());
			}
			if (name == StringTable.xmn(-74987981))
			{
				element.eusq(args[0].ToString());
			}
			else
			{
				if (name == StringTable.xmn(-74987987))
				{
					return ElementPropertyHandler.bmmu(element.eusr());
				}
				if (name == StringTable.xmn(-74987949))
				{
					element.euss(args[0].ToString());
				}
				else if (name == StringTable.xmn(-74531184))
				{
					int? value = element.eusn();
					if (value.HasValue)
					{
						value = element.eusn();
						return ElementPropertyHandler.bmmu(value.Value.ToString(CultureInfo.InvariantCulture));
					}
					return ElementPropertyHandler.bmmq();
				}
				else
				{
					// Any name no branch matches throws LookupException, so unknown names never
					// reach the base handler.
					if (!(name == StringTable.xmn(-74531200)))
					{
						throw new LookupException(StringTable.xmn(-74987967));
					}
					// NumberStyles.Any with the invariant culture reads " 1,234 " as 1234 and
					// "12.0" as 12, while "12.5" throws OverflowException.
					element.euso(new int?(int.Parse(args[0].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture)));
				}
			}
		}
		return base.InvokeElementMember(name, target, args);
	}

	private static Type elementType;
}
