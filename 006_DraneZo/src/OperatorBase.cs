/*
 * Base for content-stream operators that carry a keyword and an enabled flag. WriteTo emits a
 * newline, then the operands from a subclass's WriteOperands, then the keyword. The Write helpers
 * send each value to ValueWriter5.Default and follow it with a space, so the keyword comes after
 * the operands. Execution runs SetContentStream, then CanExecute, then ExecuteSafely, then the
 * subclass's ExecuteCore. The static Format methods turn stream objects into text, recursing
 * through FormatObject for nested arrays and dictionaries.
 */
using System;
using System.Text;

internal abstract class OperatorBase : IContentWriter2
{
	/// <summary>
	/// Context passed to ValueWriter5 for values that refer to document objects; null until
	/// SetHandler is called.
	/// </summary>
	private DocumentContext handler;

	private readonly string name = string.Empty;

	/// <summary>
	/// Gates execution; IsEnabled and CanExecute both return it.
	/// </summary>
	protected bool enabled = true;

	protected OperatorBase(string opKeyword)
	{
		// A null keyword throws, but an empty one is accepted.
		if (opKeyword == null)
		{
			throw new System.ArgumentNullException(StringDecoder2.GetString(1581179009));
		}
		name = opKeyword;
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	/// <summary>
	/// Does nothing by default; operators that take operands override it.
	/// </summary>
	public virtual void SetOperators(System.Collections.Generic.IList<PdfValue> operands)
	{
	}

	public void WriteTo(IByteWriter output)
	{
		// The leading newline separates this operator from earlier output, and each operand
		// already ends in a space before the keyword.
		output.Write('\n');
		WriteOperands(output);
		output.Write(GetName());
	}

	protected virtual void WriteOperands(IByteWriter output)
	{
	}

	protected void WriteOperand(IByteWriter writer, PdfValue operand)
	{
		ValueWriter5.Default.WriteValue(writer, operand, GetHandler());
		writer.Write(' ');
	}

	protected void WriteOperandArray(IByteWriter writer, PdfValue[] operands)
	{
		ValueWriter5.Default.WriteArray(writer, operands, GetHandler());
		writer.Write(' ');
	}

	protected void WriteBool(IByteWriter writer, bool operand)
	{
		ValueWriter5.Default.WriteBool(writer, operand);
		writer.Write(' ');
	}

	protected void WriteDictionary(IByteWriter writer, System.Collections.Generic.Dictionary<string, PdfValue> operands)
	{
		ValueWriter5.Default.WriteObject(writer, operands, GetHandler());
		writer.Write(' ');
	}

	protected void WriteInt(IByteWriter writer, int operand)
	{
		ValueWriter5.Default.WriteInt(writer, operand);
		writer.Write(' ');
	}

	protected void WriteName(IByteWriter writer, string operand)
	{
		ValueWriter5.Default.WriteString(writer, operand);
		writer.Write(' ');
	}

	protected void WriteNull(IByteWriter writer)
	{
		ValueWriter5.Default.WriteNull(writer);
		writer.Write(' ');
	}

	protected void WriteReal(IByteWriter writer, double operand)
	{
		ValueWriter5.Default.WriteDouble(writer, operand);
		writer.Write(' ');
	}

	protected void WriteObject(IByteWriter writer, SignatureKey operand)
	{
		ValueWriter5.Default.WriteToken(writer, operand, GetHandler());
		writer.Write(' ');
	}

	/// <summary>
	/// Raw bytes end with a newline byte rather than a space; null writes nothing at all.
	/// </summary>
	protected void WriteStream(IByteWriter writer, byte[] operand)
	{
		if (operand != null)
		{
			writer.Write(operand);
			writer.Write((byte)10);
		}
	}

	public bool CanExecute()
	{
		return enabled;
	}

	private void ExecuteSafely(PageRenderer2 state)
	{
		// Every exception from ExecuteCore is caught. Only OutOfMemoryException, or an
		// ArgumentException whose text contains the decoded marker after position zero, is
		// rethrown with its stack intact. All others are dropped, so the caller carries on.
		System.Exception ex = null;
		try
		{
			ExecuteCore(state);
		}
		catch (System.Exception ex2)
		{
			ex = ex2;
			if (ex is System.OutOfMemoryException || (ex is System.ArgumentException && ex.ToString().IndexOf(StringDecoder2.GetString(1581179034)) > 0))
			{
				throw;
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string GetName()
	{
		return name;
	}

	public void SetContentStream(PageRenderer2 state)
	{
		// A disabled operator skips ExecuteCore entirely.
		if (CanExecute())
		{
			ExecuteSafely(state);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public DocumentContext GetHandler()
	{
		return handler;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetHandler(DocumentContext value)
	{
		handler = value;
	}

	public virtual DraneZo.Operator GetOperator(int index)
	{
		return DraneZo.Operator.Create(index, this);
	}

	/// <summary>
	/// The default appends only the keyword; subclasses can override it to add operands.
	/// </summary>
	public virtual void AppendTo(System.Text.StringBuilder builder)
	{
		builder.Append(GetName());
	}

	protected abstract void ExecuteCore(PageRenderer2 state);

	internal static string FormatObject(IStreamObject operand)
	{
		// The order of checks matters: the type test for INamedValueMap runs before HasSdl, and
		// any object matching none of the checks falls back to ToString.
		if (operand.HasYuv())
		{
			return FormatString(operand.GetYuv());
		}
		if (operand.HasEpg())
		{
			return FormatName(operand.GetEpg());
		}
		if (operand is INamedValueMap)
		{
			return FormatDictionary(operand.GetNamedValueMap());
		}
		if (operand.HasSdl())
		{
			return FormatArray(operand.GetSdl());
		}
		if (operand.HasFwk())
		{
			return FormatBool(operand.GetFwk());
		}
		return operand.ToString();
	}

	internal static string FormatBool(IFlagValue operand)
	{
		// Picks one of two decoded strings by the inner flag.
		if (operand.GetFwk().GetFlag())
		{
			return StringDecoder2.GetString(1580669102);
		}
		return StringDecoder2.GetString(1580717535);
	}

	internal static string FormatArray(IMutableNodeList operand)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		// Element texts are joined by single spaces with none at the start, so an empty array
		// formats an empty string.
		foreach (IStreamObject element in operand)
		{
			if (stringBuilder.Length > 0)
			{
				stringBuilder.Append(' ');
			}
			stringBuilder.Append(FormatObject(element));
		}
		return string.Format(StringDecoder2.GetString(1580446107), stringBuilder.ToString());
	}

	internal static string FormatDictionary(INamedValueMap operand)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		foreach (System.Collections.Generic.KeyValuePair<string, IStreamObject> item in operand)
		{
			// Each entry's key and recursively formatted value go through the same format,
			// concatenated with no extra separator.
			stringBuilder.Append(string.Format(StringDecoder2.GetString(1580246516), item.Key, FormatObject(item.Value)));
		}
		return string.Format(StringDecoder2.GetString(1581179070), stringBuilder.ToString());
	}

	internal static string FormatName(ITextCursor operand)
	{
		// The cast throws InvalidCastException for any other ITextCursor implementation. At the
		// end, the raw text is returned unescaped; otherwise the escaped ToString text is wrapped.
		EncodedText2 text = (EncodedText2)(object)operand;
		if (text.IsAtEnd())
		{
			return text.GetRawText();
		}
		return string.Format(StringDecoder2.GetString(1580289968), EscapeString(operand.ToString()));
	}

	internal static string FormatString(INamedValue operand)
	{
		// `as` yields null for a non-PathReference, which then reaches PathReference's string
		// conversion.
		return (string)(operand as PathReference);
	}

	internal static string EscapeString(string value)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(value.Length);
		foreach (char c in value)
		{
			switch (c)
			{
				case '\n':
					stringBuilder.Append(StringDecoder2.GetString(1580709562));
					break;
				case '\r':
					stringBuilder.Append(StringDecoder2.GetString(1580708164));
					break;
				case '\t':
					stringBuilder.Append(StringDecoder2.GetString(1580708173));
					break;
				case '\b':
					stringBuilder.Append(StringDecoder2.GetString(1580497234));
					break;
				case '\f':
					stringBuilder.Append(StringDecoder2.GetString(1580446556));
					break;
				case '(':
					stringBuilder.Append(StringDecoder2.GetString(1581234405));
					break;
				case ')':
					stringBuilder.Append(StringDecoder2.GetString(1581179724));
					break;
				case '\\':
					stringBuilder.Append(StringDecoder2.GetString(1580669046));
					break;
				default:
					// Characters at 128 or above become the decoded prefix plus three octal
					// digits.
					if (c >= 128)
					{
						stringBuilder.Append(StringDecoder2.GetString(1580711810) + ToOctal(c));
					}
					else
					{
						stringBuilder.Append(c);
					}
					break;
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Builds exactly three digits from the low bits, least significant first. For example, 233
	/// gives 1, then 5, then 3, so "351". Only the low nine bits are kept.
	/// </summary>
	private static string ToOctal(int value)
	{
		string result = string.Empty;
		for (int i = 0; i < 3; i++)
		{
			result = (char)('0' + (value & 7)) + result;
			value >>= 3;
		}
		return result;
	}

	internal static string FormatReal(double value)
	{
		decimal num2;
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		// The cast throws OverflowException for NaN, infinity or values beyond decimal range.
		decimal d = (decimal)value;
		if (d < decimal.Zero)
		{
			d = -d;
			stringBuilder.Append('-');
		}
		// Truncates toward zero; magnitudes beyond int range make this conversion throw
		// OverflowException.
		int num = (int)d;
		stringBuilder.Append(PdfUtility.IntToString(num));
		num2 = System.Math.Abs(d - (decimal)num);
		// The point appears only when the fraction exceeds 0.0000001, so 3.0 prints "3".
		if (num2 > new decimal(1, 0, 0, false, 7))
		{
			stringBuilder.Append('.');
		}
		int num3 = 0;
		// Emits at most eight digits, each by multiplying the rest by ten. For 1.25: 2.5 gives 2
		// with 0.5 left, then 5.0 gives 5 with 0 left, so the result is "1.25".
		while (num2 > new decimal(1, 0, 0, false, 7) && num3 < 8)
		{
			num3++;
			num2 *= new decimal(10);
			int num4 = (int)num2;
			num2 -= (decimal)num4;
			stringBuilder.Append(num4);
		}
		return stringBuilder.ToString();
	}
}
