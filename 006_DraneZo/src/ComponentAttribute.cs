/*
 * Class-only, non-inherited attribute holding a target type, a name and a description behind
 * internal get/set pairs; each field stays null until its setter is called.
 */
using System;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class ComponentAttribute : Attribute {
	private Type targetType;
	private string name;
	private string description;

	internal Type GetTargetType()
	{
		return targetType;
	}

	internal void SetTargetType(Type value)
	{
		targetType = value;
	}

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal string GetDescription()
	{
		return description;
	}

	internal void SetDescription(string value)
	{
		description = value;
	}
}
