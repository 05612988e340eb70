/*
 * Pairs a required EncryptedKeyInfo with an optional WritableContent and encodes them as a
 * DerSequence of one or two elements. Null content makes the constructor throw
 * ArgumentNullException, and the public constructors allow no fallback, a ByteString or a
 * ByteBuffer7. Wrap converts other inputs through Asn1Collection.
 */
using System;

internal sealed class ExpressionWrapper : WritableContent
{
	private readonly EncryptedKeyInfo content;

	private readonly WritableContent fallback;

	private ExpressionWrapper(EncryptedKeyInfo publicKeyInfo, WritableContent parameters)
	{
		content = publicKeyInfo ?? throw new ArgumentNullException(StringTable.xjd(-301988802));
		fallback = parameters;
	}

	public ExpressionWrapper(EncryptedKeyInfo publicKeyInfo)
		: this(publicKeyInfo, (WritableContent)null)
	{
	}

	public ExpressionWrapper(EncryptedKeyInfo publicKeyInfo, ByteString derNullParams)
		: this(publicKeyInfo, (WritableContent)derNullParams)
	{
	}

	public ExpressionWrapper(EncryptedKeyInfo publicKeyInfo, ByteBuffer7 derNullParams)
		: this(publicKeyInfo, (WritableContent)derNullParams)
	{
	}

	public static ExpressionWrapper Wrap(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		// An existing wrapper is returned as is rather than wrapped again, and a null input gives
		// null.
		ExpressionWrapper wrapper = obj as ExpressionWrapper;
		if (wrapper != null)
		{
			return wrapper;
		}
		return new ExpressionWrapper(Asn1Collection.FromObject(obj));
	}

	public static ExpressionWrapper Wrap(CellRangeExpression obj, bool explicitly)
	{
		return new ExpressionWrapper(Asn1Collection.FromStream(obj, explicitly));
	}

	public static ExpressionWrapper WrapRelaxed(CellRangeExpression obj, bool explicitly)
	{
		return new ExpressionWrapper(Asn1Collection.FromStreamOptional(obj, explicitly));
	}

	public EncryptedKeyInfo GetContent()
	{
		return content;
	}

	public bool HasFallback()
	{
		return fallback != null;
	}

	/// <summary>
	/// A ByteBuffer7 fallback makes this false even though HasFallback is true.
	/// </summary>
	public bool IsStreamFallback()
	{
		return fallback is ByteString;
	}

	public WritableContent GetFallback()
	{
		return fallback;
	}

	public override BinaryObject Open()
	{
		// When present, the fallback is the second element, after the content.
		if (fallback != null)
		{
			return new DerSequence(content, fallback);
		}
		return new DerSequence(content);
	}
}
