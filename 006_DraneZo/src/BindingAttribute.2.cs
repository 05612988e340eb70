/*
 * Attribute for binding metadata on a field or property, at most one per member. It holds naming,
 * ordering, formatting, requirement, access mode and an optional scope. Both constructors start
 * with access mode Any and required set to true, and the Type overload also needs a non-null
 * target type.
 */
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
internal sealed class BindingAttribute : Attribute
{
	private string name;

	private Type targetType;

	private int order;

	private string format;

	private bool required;

	private ScalarStyle accessMode;

	/// <summary>
	/// Nullable so that "never set" can be told apart from any real ScopeKind value; only SetScope
	/// gives it a value.
	/// </summary>
	private ScopeKind? scope;

	public BindingAttribute()
	{
		SetAccessMode(ScalarStyle.Any);
		SetRequired(true);
	}

	public BindingAttribute(Type returnType)
		: this()
	{
		SetTargetType(returnType);
		// The check runs after the field is assigned, so a null argument throws
		// ArgumentNullException from the constructor and no attribute is created.
		if (GetTargetType() == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-843744496));
		}
	}

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal Type GetTargetType()
	{
		return targetType;
	}

	internal void SetTargetType(Type value)
	{
		targetType = value;
	}

	internal int GetOrder()
	{
		return order;
	}

	internal void SetOrder(int value)
	{
		order = value;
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

	internal ScalarStyle GetAccessMode()
	{
		return accessMode;
	}

	internal void SetAccessMode(ScalarStyle value)
	{
		accessMode = value;
	}

	/// <summary>
	/// When no scope was set this returns default(ScopeKind), so callers need HasScope to tell that
	/// apart from an explicit default.
	/// </summary>
	internal ScopeKind GetScope()
	{
		return scope.GetValueOrDefault();
	}

	internal void SetScope(ScopeKind value)
	{
		scope = new ScopeKind?(value);
	}

	internal bool HasScope()
	{
		return scope.HasValue;
	}
}
