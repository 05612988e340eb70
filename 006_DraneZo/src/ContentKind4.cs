using System;

internal sealed partial class ContentKind4 : NamedConstant
{
	private static string[] names = { StringTable5.Lookup(-844989688), StringTable5.Lookup(-844989665), StringTable5.Lookup(-844989654), StringTable5.Lookup(-843824394) };

	/// <summary>
	/// Entries are positional. Keep keyTypes and values in the same order as the constants they
	/// match.
	/// </summary>
	private static PropertyId[] keyTypes = {PropertyId.PR_REF_INDEX_KEY,
										  PropertyId.PR_RELATIVE_ALIGN,
										  PropertyId.PR_RELATIVE_POSITION, 
										  PropertyId.PR_RENDERING_INTENT};

	/// <exclude/>
	public static ContentKind4 RefIndex = new ContentKind4(0);

	/// <exclude/>
	public static ContentKind4 RelativeAlign = new ContentKind4(1);

	/// <exclude/>
	public static ContentKind4 RelativePosition = new ContentKind4(2);

	/// <exclude/>
	public static ContentKind4 RenderingIntent = new ContentKind4(3);

	/// <summary>
	/// Must stay below the four constant fields. Static initializers run in textual order, so
	/// declared earlier it would hold four nulls.
	/// </summary>
	private static ContentKind4[] values = { RefIndex, RelativeAlign, RelativePosition, RenderingIntent };

	/// <summary>
	/// Tests whether the value is 203 or 204.
	/// </summary>
	public bool IsTrueKind()
	{
		return GetValue() == 203 || GetValue() == 204;
	}

	/// <summary>
	/// Tests whether the value is 201 or 202.
	/// </summary>
	public bool IsFalseKind()
	{
		return GetValue() == 201 || GetValue() == 202;
	}

	/// <summary>
	/// Finds the object identified by a string.
	/// ArgumentException is thrown if the string is bad.
	/// </summary>
	/// <param name="stringVal">The string denoting action</param>
	/// <returns>The object</returns>
	public static ContentKind4 FromName(string stringVal)
	{
		for (int i = 0; i < values.Length; i++)
		{
			// The comparison ignores case, because ToLower is applied to both sides. A null
			// stringVal throws NullReferenceException before any ArgumentException can be reached.
			if (values[i].GetName().ToLower() == stringVal.ToLower())
				return values[i];
		}
		// There is no fallback instance. Any unmatched name throws.
		throw new ArgumentException(StringTable5.Lookup(-843824387) + stringVal);
	}

	/// <summary>
	/// Finds the object identified by an integer value.
	/// ArgumentException is thrown if the int is bad.
	/// </summary>
	/// <param name="intVal">The integer key</param>
	/// <returns>The object</returns>
	public static ContentKind4 FromValue(int intVal)
	{
		for (int i = 0; i < values.Length; i++)
		{
			if (values[i].GetValue() == intVal)
				return values[i];
		}
		throw new ArgumentException(StringTable5.Lookup(-843824387) + intVal);
	}

	/// <summary>
	/// Finds the object with the name of this instance.
	/// </summary>
	/// <returns>The object</returns>
	private object Resolve()
	{
		// Maps this instance back to the shared static instance with the same name.
		return FromName(this.GetName());
	}

	/// <summary>
	/// Returns the name.
	/// </summary>
	/// <returns>The name.</returns>
	public override string ToString()
	{
		return GetName();
	}
}
