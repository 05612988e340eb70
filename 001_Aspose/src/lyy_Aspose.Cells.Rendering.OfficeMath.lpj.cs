/*
 * Holds three required parts and one optional part and encodes them as a DER sequence. The
 * constructors reject a null for any of the first three parts and accept a null fourth. Open
 * writes primary, secondary and resolver in that order and appends settings only when it is not
 * null. The static helpers turn an arbitrary object, or a parsed expression, into an instance
 * through Asn1Collection.
 */
using System;

internal sealed partial class ComponentGroup : WritableContent
{
	private readonly ValueWrapper4 primary;

	private readonly FunctionWrapper secondary;

	private readonly BodyBlock resolver;

	private readonly GroupInfo settings;

	public ComponentGroup(ValueWrapper4 fontRef, FunctionWrapper styleRef, BodyBlock sizeRef)
		: this(fontRef, styleRef, sizeRef, null)
	{
	}

	public ComponentGroup(ValueWrapper4 fontRef, FunctionWrapper styleRef, BodyBlock sizeRef, GroupInfo writingSystemRef)
	{
		primary = fontRef ?? throw new ArgumentNullException(StringTable.GetString(-301741562));
		secondary = styleRef ?? throw new ArgumentNullException(StringTable.GetString(-301741453));
		resolver = sizeRef ?? throw new ArgumentNullException(StringTable.GetString(-301741464));
		settings = writingSystemRef;
	}

	/// <summary>
	/// Returns null for null and returns the same instance when obj is already a ComponentGroup.
	/// Anything else is converted with Asn1Collection.FromObject.
	/// </summary>
	public static ComponentGroup FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		return obj as ComponentGroup ?? new ComponentGroup(Asn1Collection.FromObject(obj));
	}

	/// <summary>
	/// Wrap goes through FromStream and WrapAlternate through FromStreamOptional; both pass
	/// isExplicit through unchanged.
	/// </summary>
	public static ComponentGroup Wrap(CellRangeExpression expression, bool isExplicit)
	{
		return new ComponentGroup(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static ComponentGroup WrapAlternate(CellRangeExpression expression, bool isExplicit)
	{
		return new ComponentGroup(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public ValueWrapper4 GetPrimary()
	{
		return primary;
	}

	public FunctionWrapper GetSecondary()
	{
		return secondary;
	}

	public BodyBlock GetResolver()
	{
		return resolver;
	}

	public GroupInfo GetSettings()
	{
		return settings;
	}

	public override BinaryObject Open()
	{
		if (settings != null)
		{
			return new DerSequence(new WritableContent[] { primary, secondary, resolver, settings });
		}
		return new DerSequence(new WritableContent[] { primary, secondary, resolver });
	}
}
