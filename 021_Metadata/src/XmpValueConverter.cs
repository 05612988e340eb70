/*
 * Turns a generic XMP value into a typed result. If the value already has the target XMP type, its
 * value is returned directly. If it is text, the target type is constructed from that string. Null
 * input, other value types, and text that the constructor rejects with ArgumentException all give
 * null.
 */
using System;
using GalnoRas.Metadata.Standards.Xmp;
internal sealed class XmpValueConverter
{
	public XmpRational AsRational(XmpValueBase value)
	{
		if (value == null)
		{
			return null;
		}
		// Returns the existing instance itself rather than building a new one.
		XmpRational rational = value as XmpRational;
		if (rational != null)
		{
			return rational;
		}
		XmpText text = value as XmpText;
		if (text == null)
		{
			return null;
		}
		// Only ArgumentException is caught, so any other exception thrown while parsing the text
		// reaches the caller.
		try
		{
			return new XmpRational(text.Value);
		}
		catch (ArgumentException)
		{
			return null;
		}
	}

	/// <summary>
	/// Returns null rather than false for input it cannot convert, so callers can tell a missing
	/// value apart from a false one.
	/// </summary>
	public bool? AsBoolean(XmpValueBase value)
	{
		if (value == null)
		{
			return null;
		}
		XmpBoolean boolean = value as XmpBoolean;
		if (boolean != null)
		{
			return boolean.Value;
		}
		XmpText text = value as XmpText;
		if (text == null)
		{
			return null;
		}
		try
		{
			return new XmpBoolean(text.Value).Value;
		}
		catch (ArgumentException)
		{
			return null;
		}
	}

	public int? AsInteger(XmpValueBase value)
	{
		if (value == null)
		{
			return null;
		}
		XmpInteger integer = value as XmpInteger;
		if (integer != null)
		{
			// The explicit cast narrows Value to int.
			return (int)integer.Value;
		}
		XmpText text = value as XmpText;
		if (text == null)
		{
			return null;
		}
		try
		{
			// Text is parsed through XmpInteger first and then narrowed to int, in the same way as
			// the direct case.
			return (int)new XmpInteger(text.Value).Value;
		}
		catch (ArgumentException)
		{
			return null;
		}
	}

	public double? AsReal(XmpValueBase value)
	{
		if (value == null)
		{
			return null;
		}
		XmpReal real = value as XmpReal;
		if (real != null)
		{
			return real.Value;
		}
		XmpText text = value as XmpText;
		if (text == null)
		{
			return null;
		}
		try
		{
			// Parsing goes through XmpReal, so text counts as valid exactly when that constructor
			// accepts it.
			return new XmpReal(text.Value).Value;
		}
		catch (ArgumentException)
		{
			return null;
		}
	}

	public DateTime? AsDate(XmpValueBase value)
	{
		if (value == null)
		{
			return null;
		}
		XmpDate date = value as XmpDate;
		if (date != null)
		{
			return date.Value;
		}
		XmpText text = value as XmpText;
		if (text == null)
		{
			return null;
		}
		try
		{
			return new XmpDate(text.Value).Value;
		}
		catch (ArgumentException)
		{
			return null;
		}
	}

	public Guid? AsGuid(XmpValueBase value)
	{
		if (value == null)
		{
			return null;
		}
		XmpGuid guid = value as XmpGuid;
		if (guid != null)
		{
			return guid.Value;
		}
		XmpText text = value as XmpText;
		if (text == null)
		{
			return null;
		}
		try
		{
			return new XmpGuid(text.Value).Value;
		}
		catch (ArgumentException)
		{
			return null;
		}
	}
}
