/*
 * Serializes name/value pairs in form-urlencoded style. Each list overload turns every name and
 * value into bytes with the chosen encoding and escapes them through the byte-list overload. The
 * pairs are then joined as name=value with '&' between them. In the three-part overload, the value
 * text can be replaced depending on the third tuple item. String builders come from a pool and go
 * back to it once the result string is taken.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class FormUrlEncoder : ITextSerializer2
{
	public string __nd8419cefb82214596d461213(List<Tuple<string, FormValue, string>> paramList)
	{
		return __nd8419cefb82214596d461213(paramList, null);
	}

	public string __nd8419cefb82214596d461213(List<Tuple<string, FormValue, string>> paramList, Encoding encoding)
	{
		// A null encoding falls back to EncodingFactory.bgyt(); a non-null one is passed through
		// EncodingFactory.bgzs first.
		Encoding encoding2 = ((encoding != null) ? EncodingFactory.bgzs(encoding) : EncodingFactory.bgyt());
		StringBuilder stringBuilder = StringBuilderPool.funb();
		bool isFirst = true;
		foreach (Tuple<string, FormValue, string> param in paramList)
		{
			string item = __nd8419cefb82214596d461213(new List<byte>(encoding2.GetBytes(param.Item1)));
			string text = param.Item2.__nbdf3de18be5b39524ca52f8e();
			// The name is compared in its escaped form. When both table matches hold, the value
			// becomes the encoding's WebName, so the charset name sent matches the bytes actually
			// produced.
			if (StringTable5.Lookup(-844716053).Equals(param.Item3) && StringTable5.Lookup(-844900587).Equals(item))
			{
				text = encoding2.WebName;
			}
			else if (StringTable5.Lookup(-844749243).Equals(param.Item3))
			{
				text = param.Item2.__n172f7ab4e214864383e712b5();
			}
			text = __nd8419cefb82214596d461213(new List<byte>(encoding2.GetBytes(text)));
			// The flag adds '&' only between pairs, so pairs a/1 and b/2 give "a=1&b=2". An empty
			// list gives an empty string.
			if (isFirst)
			{
				isFirst = false;
			}
			else
			{
				stringBuilder.Append('&');
			}
			stringBuilder.Append(item);
			stringBuilder.Append('=');
			stringBuilder.Append(text);
		}
		string result = stringBuilder.ToString();
		// The result is copied out before the builder returns to the pool, because the pool may
		// hand the builder out again.
		StringBuilderPool.func(stringBuilder);
		return result;
	}

	public string __nd8419cefb82214596d461213(List<Tuple<string, string>> paramList)
	{
		return __nd8419cefb82214596d461213(paramList, null);
	}

	public string __nd8419cefb82214596d461213(List<Tuple<string, string>> paramList, Encoding encoding)
	{
		Encoding encoding2 = ((encoding != null) ? EncodingFactory.bgzs(encoding) : EncodingFactory.bgyt());
		StringBuilder stringBuilder = StringBuilderPool.funb();
		bool isFirst = true;
		foreach (Tuple<string, string> param in paramList)
		{
			string item = __nd8419cefb82214596d461213(new List<byte>(encoding2.GetBytes(param.Item1)));
			string text = param.Item2;
			text = __nd8419cefb82214596d461213(new List<byte>(encoding2.GetBytes(text)));
			if (isFirst)
			{
				isFirst = false;
			}
			else
			{
				stringBuilder.Append('&');
			}
			stringBuilder.Append(item);
			stringBuilder.Append('=');
			stringBuilder.Append(text);
		}
		string result = stringBuilder.ToString();
		StringBuilderPool.func(stringBuilder);
		return result;
	}

	/// <summary>
	/// Escapes byte by byte, so a character that encodes to several bytes yields one escape per
	/// byte.
	/// </summary>
	internal string __nd8419cefb82214596d461213(List<byte> bytes)
	{
		byte c = default(byte);
		StringBuilder stringBuilder = StringBuilderPool.funb();
		foreach (byte item in bytes)
		{
			c = item;
			// Byte 32 (space) becomes '+', so "a b" encodes as "a+b".
			if (c == 32)
			{
				stringBuilder.Append('+');
				continue;
			}
			// Bytes accepted by CharClassifier.amah, or equal to 45, 46 or 95 ('-', '.', '_'), are
			// copied as characters. Every other byte is written through ByteBuffer2.bfzt.
			if (CharClassifier.amah(c) || CharClassifier.alzx((int)c, 45, 46, 95))
			{
				stringBuilder.Append((char)c);
			}
			else
			{
				stringBuilder.Append(ByteBuffer2.bfzt(c));
			}
		}
		string result = stringBuilder.ToString();
		StringBuilderPool.func(stringBuilder);
		return result;
	}
}
