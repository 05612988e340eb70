/*
 * Holds six float coefficients parsed from a text value, copies them into a graphics context's
 * color adjustment, and formats them back to text. Each field starts at -32769, just below the
 * accepted range of -32768 to 32768, which marks it as not given. Parse fills the fields in order
 * from the tokens it finds. Accept replaces any field outside the range with a default, and
 * ToString writes only the fields at or above -32768.
 */
using System.Runtime.InteropServices;
using System.Text;
using DraneZo;

internal sealed class ColorTransform : NumberFormatterBase
{
	/// <summary>
	/// -32769 is the unset marker; both Accept and ToString test against -32768 to tell it apart.
	/// </summary>
	internal float coefficient1 = -32769f;

	internal float coefficient2 = -32769f;

	internal float coefficient3 = -32769f;

	internal float coefficient4 = -32769f;

	internal float coefficient5 = -32769f;

	internal float coefficient6 = -32769f;

	public ColorTransform()
	{
	}

	public override string GetKey()
	{
		return StringDecoder2.GetString(1581196378);
	}

	public float GetCoefficient1()
	{
		return coefficient1;
	}

	public void SetCoefficient1(float value)
	{
		coefficient1 = value;
	}

	public float GetCoefficient2()
	{
		return coefficient2;
	}

	public void SetCoefficient2(float value)
	{
		coefficient2 = value;
	}

	public float GetCoefficient3()
	{
		return coefficient3;
	}

	public void SetCoefficient3(float value)
	{
		coefficient3 = value;
	}

	public float GetCoefficient4()
	{
		return coefficient4;
	}

	public void SetCoefficient4(float value)
	{
		coefficient4 = value;
	}

	public float GetCoefficient5()
	{
		return coefficient5;
	}

	public void SetCoefficient5(float value)
	{
		coefficient5 = value;
	}

	public float GetCoefficient6()
	{
		return coefficient6;
	}

	public void SetCoefficient6(float value)
	{
		coefficient6 = value;
	}

	/// <summary>
	/// The first two characters are skipped before tokenizing, so content of length 2 or less
	/// changes nothing. Tokens fill coefficient1 onward; two tokens set only the first two fields,
	/// and the rest keep their prior values. float.Parse throws on a token that is not a number in
	/// the formatter culture. The method always returns 0.
	/// </summary>
	public override int Parse(string content)
	{
		if (content.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(content.Substring(2), StringDecoder2.GetString(1580704150));
			if (tokenizer.HasNext())
			{
				coefficient1 = float.Parse(tokenizer.NextToken(), NumberFormatterBase.Culture);
			}
			if (tokenizer.HasNext())
			{
				coefficient2 = float.Parse(tokenizer.NextToken(), NumberFormatterBase.Culture);
			}
			if (tokenizer.HasNext())
			{
				coefficient3 = float.Parse(tokenizer.NextToken(), NumberFormatterBase.Culture);
			}
			if (tokenizer.HasNext())
			{
				coefficient4 = float.Parse(tokenizer.NextToken(), NumberFormatterBase.Culture);
			}
			if (tokenizer.HasNext())
			{
				coefficient5 = float.Parse(tokenizer.NextToken(), NumberFormatterBase.Culture);
			}
			if (tokenizer.HasNext())
			{
				coefficient6 = float.Parse(tokenizer.NextToken(), NumberFormatterBase.Culture);
			}
		}
		return 0;
	}

	/// <summary>
	/// Out-of-range values, including the unset marker and NaN (every comparison with NaN is
	/// false), fall back to 0 for odd-numbered coefficients and 255 for even-numbered ones. For
	/// example, coefficient2 left at -32769 is applied as 255.
	/// </summary>
	public override void Accept(IGraphicsContext3 p)
	{
		if (coefficient1 >= -32768f && coefficient1 <= 32768f)
		{
			p.GetSettings().GetColorAdjustment().SetCoefficient1(coefficient1);
		}
		else
		{
			p.GetSettings().GetColorAdjustment().SetCoefficient1(0f);
		}
		if (coefficient2 >= -32768f && coefficient2 <= 32768f)
		{
			p.GetSettings().GetColorAdjustment().SetCoefficient2(coefficient2);
		}
		else
		{
			p.GetSettings().GetColorAdjustment().SetCoefficient2(255f);
		}
		if (coefficient3 >= -32768f && coefficient3 <= 32768f)
		{
			p.GetSettings().GetColorAdjustment().SetCoefficient3(coefficient3);
		}
		else
		{
			p.GetSettings().GetColorAdjustment().SetCoefficient3(0f);
		}
		if (coefficient4 >= -32768f && coefficient4 <= 32768f)
		{
			p.GetSettings().GetColorAdjustment().SetCoefficient4(coefficient4);
		}
		else
		{
			p.GetSettings().GetColorAdjustment().SetCoefficient4(255f);
		}
		if (coefficient5 >= -32768f && coefficient5 <= 32768f)
		{
			p.GetSettings().GetColorAdjustment().SetCoefficient5(coefficient5);
		}
		else
		{
			p.GetSettings().GetColorAdjustment().SetCoefficient5(0f);
		}
		if (coefficient6 >= -32768f && coefficient6 <= 32768f)
		{
			p.GetSettings().GetColorAdjustment().SetCoefficient6(coefficient6);
		}
		else
		{
			p.GetSettings().GetColorAdjustment().SetCoefficient6(255f);
		}
	}

	public override string ToString()
	{
		// Starts with the same key string that GetKey returns.
		StringBuilder sbResult = new StringBuilder(StringDecoder2.GetString(1581196378));
		// Only coefficient1 has no leading comma, so if it is unset and coefficient2 is set, the
		// numbers begin with ",". Values above 32768 are still written here, although Accept would
		// replace them.
		if (coefficient1 >= -32768f)
		{
			sbResult.Append(coefficient1.ToString(NumberFormatterBase.Culture));
		}
		if (coefficient2 >= -32768f)
		{
			sbResult.Append(',');
			sbResult.Append(coefficient2.ToString(NumberFormatterBase.Culture));
		}
		if (coefficient3 >= -32768f)
		{
			sbResult.Append(',');
			sbResult.Append(coefficient3.ToString(NumberFormatterBase.Culture));
		}
		if (coefficient4 >= -32768f)
		{
			sbResult.Append(',');
			sbResult.Append(coefficient4.ToString(NumberFormatterBase.Culture));
		}
		if (coefficient5 >= -32768f)
		{
			sbResult.Append(',');
			sbResult.Append(coefficient5.ToString(NumberFormatterBase.Culture));
		}
		if (coefficient6 >= -32768f)
		{
			sbResult.Append(',');
			sbResult.Append(coefficient6.ToString(NumberFormatterBase.Culture));
		}
		sbResult.Append(';');
		return sbResult.ToString();
	}
}

/// <summary>
/// Keeps a read-only DOM element reference, fixed at construction, alongside the descriptor built
/// from the component info.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Window)]
internal abstract class ValueHolder11<T0> : FieldDescriptor2 where T0 : DomElement
{
	private readonly T0 value;

	public T0 GetValue3()
	{
		return value;
	}

	protected ValueHolder11(T0 value, ComponentInfo3 info)
		: base(info)
	{
		this.value = value;
	}
}

/// <summary>
/// Encrypt wraps the bytes in an ASN.1 OCTET STRING element, and Decrypt returns the same array
/// instance it was given.
/// </summary>
internal sealed class ByteArrayFactory : ICipher
{
	public AsnElement Encrypt(byte[] data)
	{
		return new AsnElement(Asn1Tag.OctetString, data);
	}

	public byte[] Decrypt(byte[] data)
	{
		return data;
	}
}
