/*
 * Exposes FieldDescriptor objects to scripts, adding dynamic members per object on top of three
 * fixed ones. When an object is bound, the keys of the descriptor's property dictionary become
 * read-write members. InvokeMember later resolves prefixed member names against that same
 * dictionary, so the two methods rely on the keys staying the same.
 */
using System;
using System.Collections.Generic;

internal sealed class FieldDescriptorBinding : BindingProvider
{
	private static readonly Type targetType;

	static FieldDescriptorBinding()
	{
		targetType = typeof(FieldDescriptor);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return targetType;
	}

	public override void RegisterMethods()
	{
		RegisterProperty(StringTable.Get(63884533), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63410226), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(64706507), ArgumentKind.Read);
	}

	/// <summary>
	/// Registration happens once per descriptor: IsRegistered guards the loop and
	/// SetRegistered(true) closes it, so binding the same descriptor again adds nothing. A
	/// non-descriptor host or a null dictionary skips the loop.
	/// </summary>
	protected override void OnObjectBound(ScriptValue memberObject)
	{
		base.OnObjectBound(memberObject);
		FieldDescriptor descriptor = memberObject.GetHostObject() as FieldDescriptor;
		if (descriptor != null && descriptor.GetProperties() != null && !descriptor.IsRegistered())
		{
			foreach (KeyValuePair<string, FieldProperty> item in descriptor.GetProperties())
			{
				RegisterProperty(item.Key, ArgumentKind.ReadWrite);
			}
			descriptor.SetRegistered(true);
		}
	}

	protected override ScriptValue InvokeMember(string memberName, ScriptValue callerInstance, ScriptValue[] arguments)
	{
		FieldDescriptor descriptor = (FieldDescriptor)callerInstance.GetHostObject();
		if (memberName == StringTable.Get(64706500))
		{
			ValueInfo info = descriptor.GetSource().GetValueInfo();
			return ObjectValue(info, info.GetType());
		}
		if (descriptor.GetProperties() != null)
		{
			if (memberName.StartsWith(StringTable.Get(63143939)))
			{
				// Substring(4) drops the first four characters of the member name and uses the
				// rest as the key. A key that is not found falls through to base.InvokeMember.
				string key3 = memberName.Substring(4);
				if (descriptor.GetProperties().TryGetValue(key3, out FieldProperty value))
				{
					return ObjectValue(value, value.GetType());
				}
			}
			else if (memberName.StartsWith(StringTable.Get(63389249)))
			{
				string key4 = memberName.Substring(4);
				if (descriptor.GetProperties().TryGetValue(key4, out var value2))
				{
					// Needs at least one argument. After the value is stored, control still goes
					// on to base.InvokeMember below.
					value2.Value = arguments[0].ToString();
				}
			}
		}
		return base.InvokeMember(memberName, callerInstance, arguments);
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetObjectType()
	{
		return TypeCatalog.ObjectType;
	}
}
