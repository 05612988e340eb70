/*
 * An attribute for a property or field, at most one per member, holding binding settings: name,
 * type, order, format, required flag, mode and an optional limit. The settings are read and
 * written through get/set method pairs. Both constructors start with mode Any and required set to
 * true. The constructor that takes a type also stores that type.
 */
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal sealed class BindingAttribute : Attribute
{
	private string bindingName;

	private Type bindingType;

	private int bindingOrder;

	private string format;

	private bool required;

	private ScalarStyle bindingMode;

	/// <summary>
	/// Nullable, so an unset limit can be told apart from a limit equal to the default value.
	/// </summary>
	private InstanceProvider3? limit;

	public BindingAttribute()
	{
		SetBindingMode(ScalarStyle.Any);
		SetRequired(true);
	}

	public BindingAttribute(Type validatorType)
		: this()
	{
		SetBindingType(validatorType);
		// A null validator type throws ArgumentNullException after the field has already been
		// assigned.
		if (GetBindingType() == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1579421508));
		}
	}

	internal string GetBindingName()
	{
		return bindingName;
	}

	internal void SetBindingName(string value)
	{
		bindingName = value;
	}

	internal Type GetBindingType()
	{
		return bindingType;
	}

	internal void SetBindingType(Type value)
	{
		bindingType = value;
	}

	internal int GetBindingOrder()
	{
		return bindingOrder;
	}

	internal void SetBindingOrder(int value)
	{
		bindingOrder = value;
	}

	internal string GetFormat()
	{
		return format;
	}

	internal void SetFormat(string value)
	{
		format = value;
	}

	internal bool IsRequired()
	{
		return required;
	}

	internal void SetRequired(bool value)
	{
		required = value;
	}

	internal ScalarStyle GetBindingMode()
	{
		return bindingMode;
	}

	internal void SetBindingMode(ScalarStyle value)
	{
		bindingMode = value;
	}

	internal InstanceProvider3 GetLimit()
	{
		// Returns the default InstanceProvider3 when no limit was set, so callers use HasLimit to
		// tell the two apart.
		return limit.GetValueOrDefault();
	}

	internal void SetLimit(InstanceProvider3 value)
	{
		limit = value;
	}

	internal bool HasLimit()
	{
		return limit.HasValue;
	}
}
