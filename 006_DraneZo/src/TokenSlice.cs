using System;

/// <summary>
/// A view over a range of a shared buffer; it holds no copy, so changes to the buffer show through
/// the slice.
/// </summary>
internal sealed class TokenSlice
{
	#region Fields

	readonly NullableText buffer;
	readonly IntRange5 span;

	#endregion

	#region ctor

	public TokenSlice(NullableText text, IntRange5 slice)
	{
		buffer = text;
		span = slice;
	}

	#endregion

	#region Properties

	internal IntRange5 GetSpan()
	{
		return span;
	}

	internal NullableText GetBuffer()
	{
		return buffer;
	}

	/// <summary>
	/// Gets the size of the string slice.
	/// </summary>
	public int GetLength()
	{
		return GetSpan().Length();
	}

	#endregion

	#region Indexer

	internal int this[Int32 index]
	{
		// The index is relative to the start of the span and is not checked against its length, so
		// only 0..GetLength()-1 stays within the slice.
		get { return GetBuffer()[GetSpan().Start() + index]; }
	}

	#endregion

	#region Methods

	/// <summary>
	/// Evaluates if the string slice is equal with the given string.
	/// </summary>
	public Boolean StartsWithText(String text)
	{
		// Despite the name, the lengths must be equal, so this is a full equality test and not a
		// prefix test.
		if (span.Length() != text.Length)
		{
			return false;
		}

		var len = span.Length();
		var pos = GetSpan().Start();

		for (int i = 0; i < len; i++)
		{
			if (GetBuffer()[pos + i] != text[i])
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Evaluates if the string slice is equal with the given string.
	/// Case insensitive.
	/// </summary>
	public Boolean EqualsIgnoreCase(String text)
	{
		// A length mismatch fails at once, before any character is compared.
		if (span.Length() != text.Length)
		{
			return false;
		}

		var len = span.Length();
		var pos = GetSpan().Start();

		for (int i = 0; i < len; i++)
		{
			if (!NullableText.CharEquals(GetBuffer()[pos + i], text[i]))
			{
				return false;
			}
		}

		return true;
	}

	public String ToText()
	{
		var chars = new Char[span.Length()];
		buffer.CopyTo(span.Start(), chars, 0, span.Length());
		return new String(chars, 0, chars.Length);
	}

	public NullableText Decode(StringInterner2 parser)
	{
		var chars = new Char[span.Length()];
		buffer.CopyTo(span.Start(), chars, 0, span.Length());
		var str = new String(chars, 0, chars.Length);
		// The slice text is interned, so equal slices return the text already held by the
		// interner.
		return parser.GetOrAdd(str).Text;
	}

	public override String ToString()
	{
		return ToText();
	}

	#endregion
}
