/*
 * Stores an object identifier with optional byte-string parameters. Its factories build one from
 * an object or a tagged stream expression by way of a collection.
 */
using System;

/// <summary>
/// Wraps an object identifier with optional parameters; Open emits the identifier first, followed by
/// the parameters when they are present.
/// </summary>
internal sealed class KeyHolder : WritableContent
{
	private readonly ByteString parameters;

	private readonly ObjectIdentifier identifier;

	public KeyHolder(ObjectIdentifier identifier)
		: this(identifier, null)
	{
	}

	public KeyHolder(ObjectIdentifier identifier, ByteString parameters)
	{
		// The identifier is required and a null one throws. Null parameters are allowed and simply
		// leave the second sequence element out.
		this.identifier = identifier ?? throw new ArgumentNullException(StringTable.xjd(-301961055));
		this.parameters = parameters;
	}

	public static KeyHolder FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		// A KeyHolder passes through unchanged; other objects are converted to a collection first.
		return value as KeyHolder ?? new KeyHolder(Asn1Collection.FromObject(value));
	}

	public static KeyHolder Wrap(CellRangeExpression expression, bool isExplicit)
	{
		return new KeyHolder(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static KeyHolder WrapStrict(CellRangeExpression expression, bool isExplicit)
	{
		return new KeyHolder(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public ObjectIdentifier GetPrimary()
	{
		return identifier;
	}

	public ByteString GetSecondary()
	{
		return parameters;
	}

	public override BinaryObject Open()
	{
		if (parameters != null)
		{
			return new DerSequence(identifier, parameters);
		}
		return new DerSequence(identifier);
	}
}
