/*
 * Keeps a header value made of one token followed by named parameters, and renders it as the token
 * followed by the parameters joined with ';'. The token is checked on every assignment. Parameters
 * live in a list that GetCookies creates on first use, and ParameterEntry.FindEntry looks them up
 * by name. A text parameter is stored quoted, and in Base64 when it holds non-ASCII, or
 * percent-encoded when its name ends with a looked-up suffix; a date is stored quoted in
 * CookieHelper's format. Getters undo these forms and return null when a parameter is absent or
 * unreadable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

[ComVisible(true)]
[Priority(PriorityLevel.Level3)]
internal sealed class CookieHeader
{
	private List<ParameterEntry> parameters;

	private string headerValue;

	/// <summary>
	/// Each parameter is cloned through ICloneable, so edits to the copy's entries do not reach the
	/// source; a source with no parameter list leaves the copy's list unallocated.
	/// </summary>
	internal CookieHeader(CookieHeader source)
	{
		ParameterEntry entry = null;
		this.headerValue = source.headerValue;
		if (source.parameters != null)
		{
			foreach (ParameterEntry item in source.parameters)
			{
				entry = item;
				this.GetCookies().Add((ParameterEntry)((ICloneable)entry).Clone());
			}
		}
	}

	public CookieHeader(string identity)
	{
		CookieHeader.CheckValue(identity, StringTable5.Lookup(-845109918));
		this.headerValue = identity;
	}

	public string GetValue()
	{
		return this.headerValue;
	}

	public void SetValue(string value)
	{
		CookieHeader.CheckValue(value, StringTable5.Lookup(-844755475));
		this.headerValue = value;
	}

	/// <summary>
	/// Until this runs the parameters field may be null, and the other methods pass it to the
	/// ParameterEntry helpers in that state.
	/// </summary>
	public ICollection<ParameterEntry> GetCookies()
	{
		if (this.parameters == null)
		{
			this.parameters = new List<ParameterEntry>();
		}
		return this.parameters;
	}

	public string GetDomain()
	{
		return this.GetParameter(StringTable5.Lookup(-844749392));
	}

	public void SetDomain(string value)
	{
		this.SetParameter(StringTable5.Lookup(-844749392), value);
	}

	public string GetPath()
	{
		return this.GetParameter(StringTable5.Lookup(-845012494));
	}

	public void SetPath(string value)
	{
		this.SetParameter(StringTable5.Lookup(-845012494), value);
	}

	private string GetKind()
	{
		return this.GetParameter(StringTable5.Lookup(-845109892));
	}

	private void SetKind(string value)
	{
		this.SetParameter(StringTable5.Lookup(-845109892), value);
	}

	private DateTimeOffset? GetExpiry()
	{
		return this.GetDate(StringTable5.Lookup(-845110004));
	}

	private void SetExpiry(DateTimeOffset? value)
	{
		this.SetDate(StringTable5.Lookup(-845110004), value);
	}

	private DateTimeOffset? GetIssued()
	{
		return this.GetDate(StringTable5.Lookup(-845109992));
	}

	private void SetIssued(DateTimeOffset? value)
	{
		this.SetDate(StringTable5.Lookup(-845109992), value);
	}

	private DateTimeOffset? GetNotBefore()
	{
		return this.GetDate(StringTable5.Lookup(-845109968));
	}

	private void SetNotBefore(DateTimeOffset? value)
	{
		this.SetDate(StringTable5.Lookup(-845109968), value);
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = StringBuilderPool.Acquire();
		stringBuilder.Append(this.headerValue);
		// The pooled builder goes back to the pool only after its text has been copied out.
		ParameterEntry.JoinEntries(this.parameters, ';', true, stringBuilder);
		string result = stringBuilder.ToString();
		StringBuilderPool.Release(stringBuilder);
		return result;
	}

	public override bool Equals(object rhs)
	{
		var other = rhs as CookieHeader;
		// The token compares case-insensitively, and the parameters compare as an unordered
		// collection through AreEqualEntries.
		return other != null && string.Equals(this.headerValue, other.headerValue, StringComparison.OrdinalIgnoreCase) && CookieHeader.AreEqualEntries(this.parameters, other.parameters);
	}

	private static bool AreEqualEntries(List<ParameterEntry> x, List<ParameterEntry> y)
	{
		// A null list and an empty list count as equal.
		if (x == null || x.Count == 0)
		{
			return y == null || y.Count == 0;
		}
		if (y == null || x.Count != y.Count)
		{
			return false;
		}
		// Each entry of y can be matched only once, so duplicates must occur the same number of
		// times: x = [a, a] against y = [a, b] matches the first a to y[0], finds no free match
		// for the second a, and returns false.
		bool[] used = new bool[y.Count];
		foreach (ParameterEntry entry in x)
		{
			bool found = false;
			for (int i = 0; i < y.Count; i++)
			{
				if (!used[i] && object.Equals(entry, y[i]))
				{
					used[i] = true;
					found = true;
					break;
				}
			}
			if (!found)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the length of the token that CookieHelper finds at index, with that substring in
	/// value, or 0 with value left null.
	/// </summary>
	private static int GetTokenLength(string parameter, int index, out string value)
	{
		value = null;
		int num = CookieHelper.GetTokenLength(parameter, index);
		if (num == 0)
		{
			return 0;
		}
		value = parameter.Substring(index, num);
		return num;
	}

	private static void CheckValue(string value, string parameterName)
	{
		if (string.IsNullOrEmpty(value))
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-845109824), parameterName));
		}
		// The whole string must be one token: if the token in "ab cd" stops at the space, its
		// length of 2 differs from 5 and a FormatException is thrown.
		if (CookieHeader.GetTokenLength(value, 0, out string a) != value.Length)
		{
			throw new FormatException(string.Format(StringTable5.Lookup(-845109771), value));
		}
	}

	private DateTimeOffset? GetDate(string name)
	{
		var entry = ParameterEntry.FindEntry(this.parameters, name);
		if (entry != null)
		{
			string text = entry.GetValue();
			// Surrounding quotes are stripped before parsing; a date that fails to parse reads as
			// null, the same as a missing one.
			if (this.IsQuoted(text))
			{
				text = text.Substring(1, text.Length - 2);
			}
			if (CookieHelper.TryParseDate(text, out DateTimeOffset result))
			{
				return new DateTimeOffset?(result);
			}
		}
		return null;
	}

	private void SetDate(string name, DateTimeOffset? value)
	{
		var entry = ParameterEntry.FindEntry(this.parameters, name);
		// A null value removes the parameter; when the parameter is absent nothing changes.
		if (value == null)
		{
			if (entry != null)
			{
				this.parameters.Remove(entry);
				return;
			}
		}
		else
		{
			string text = StringTable5.Lookup(-844745277) + CookieHelper.FormatDate(value.Value) + StringTable5.Lookup(-844745277);
			if (entry != null)
			{
				entry.SetValue(text);
				return;
			}
			this.GetCookies().Add(new ParameterEntry(name, text));
		}
	}

	private string GetParameter(string name)
	{
		var entry = ParameterEntry.FindEntry(this.parameters, name);
		if (entry != null)
		{
			// A name without the suffix first tries the quoted Base64 form and otherwise returns
			// the stored text as is; a name with the suffix yields a value only when the
			// percent-encoded form decodes, otherwise null.
			if (!name.EndsWith(StringTable5.Lookup(-844755688), StringComparison.Ordinal))
			{
				string decoded;
				if (this.TryDecodeMime(entry.GetValue(), out decoded))
				{
					return decoded;
				}
				return entry.GetValue();
			}
			else
			{
				string decoded;
				if (this.TryDecodeExtended(entry.GetValue(), out decoded))
				{
					return decoded;
				}
			}
		}
		return null;
	}

	private void SetParameter(string name, string value)
	{
		var entry = ParameterEntry.FindEntry(this.parameters, name);
		// A null or empty value removes the parameter instead of storing an empty one.
		if (string.IsNullOrEmpty(value))
		{
			if (entry != null)
			{
				this.parameters.Remove(entry);
				return;
			}
		}
		else
		{
			string text = string.Empty;
			if (name.EndsWith(StringTable5.Lookup(-844755688), StringComparison.Ordinal))
			{
				text = EncodingFactory.EncodeExtended(value);
			}
			else
			{
				text = this.EncodeValue(value);
			}
			if (entry != null)
			{
				entry.SetValue(text);
				return;
			}
			this.GetCookies().Add(new ParameterEntry(name, text));
		}
	}

	/// <summary>
	/// Builds the stored form of a plain parameter value. Input that is already quoted is unwrapped
	/// and then quoted again, and its inner text may not contain the quote delimiter, or
	/// ArgumentException is thrown. Non-ASCII text is Base64-encoded and quoted, ASCII text that is
	/// not a single token is quoted as it is, and a plain token is stored bare.
	/// </summary>
	private string EncodeValue(string value)
	{
		string text = value;
		bool flag = false;
		if (this.IsQuoted(text))
		{
			text = text.Substring(1, text.Length - 2);
			flag = true;
		}
		if (text.IndexOf(StringTable5.Lookup(-844745277), 0, StringComparison.Ordinal) >= 0)
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-845109876), value));
		}
		if (this.RequiresEncoding(text))
		{
			flag = true;
			text = this.EncodeMime(text);
		}
		else if (!flag && CookieHeader.GetTokenLength(text, 0, out string a) != text.Length)
		{
			flag = true;
		}
		if (flag)
		{
			text = StringTable5.Lookup(-844745277) + text + StringTable5.Lookup(-844745277);
		}
		return text;
	}

	private bool IsQuoted(string A_0)
	{
		// A value needs at least two characters, so a lone delimiter does not count as quoted.
		return A_0.Length > 1 && A_0.StartsWith(StringTable5.Lookup(-844745277), StringComparison.Ordinal) && A_0.EndsWith(StringTable5.Lookup(-844745277), StringComparison.Ordinal);
	}

	private bool RequiresEncoding(string A_0)
	{
		string text = A_0;
		for (int i = 0; i < text.Length; i++)
		{
			// Any character above U+007F, that is outside 7-bit ASCII, calls for the Base64 form.
			if (text[i] > '\u007F')
			{
				return true;
			}
		}
		return false;
	}

	private string EncodeMime(string A_0)
	{
		// The text is encoded as UTF-8 bytes in Base64 and placed between a looked-up prefix and
		// suffix.
		string text = Convert.ToBase64String(Encoding.UTF8.GetBytes(A_0));
		return StringTable5.Lookup(-845109848) + text + StringTable5.Lookup(-845109689);
	}

	private bool TryDecodeMime(string A_0, out string A_1)
	{
		A_1 = null;
		string text = A_0;
		// Only quoted values of ten or more characters are tried.
		if (!this.IsQuoted(text) || text.Length < 10)
		{
			return false;
		}
		// The value must split on '?' into exactly five parts. The first, third and fifth parts
		// must match looked-up markers, the third ignoring case; the second names the encoding and
		// the fourth holds the Base64 data. An unknown encoding name or bad Base64 returns false
		// instead of throwing.
		string[] array = text.Split(new char[] { '?' });
		if (array.Length != 5 || array[0] != StringTable5.Lookup(-845109682) || array[4] != StringTable5.Lookup(-845109675) || array[2].ToLowerInvariant() != StringTable5.Lookup(-844752831))
		{
			return false;
		}
		try
		{
			Encoding encoding = Encoding.GetEncoding(array[1]);
			byte[] bytes = Convert.FromBase64String(array[3]);
			A_1 = encoding.GetString(bytes, 0, bytes.Length);
			return true;
		}
		catch (ArgumentException)
		{
		}
		catch (FormatException)
		{
		}
		return false;
	}

	private bool TryDecodeExtended(string A_0, out string A_1)
	{
		A_1 = null;
		// The value must contain exactly two apostrophes: the text before the first names the
		// encoding, the text after the last is the encoded data, and anything between them is
		// ignored.
		int num = A_0.IndexOf('\'');
		if (num == -1)
		{
			return false;
		}
		int num2 = A_0.LastIndexOf('\'');
		if (num == num2 || A_0.IndexOf('\'', num + 1) != num2)
		{
			return false;
		}
		string name = A_0.Substring(0, num);
		string text = A_0.Substring(num2 + 1, A_0.Length - (num2 + 1));
		StringBuilder stringBuilder = StringBuilderPool.Acquire();
		try
		{
			Encoding encoding = Encoding.GetEncoding(name);
			byte[] array = new byte[text.Length];
			int num3 = 0;
			// Consecutive %XX escapes are gathered as bytes and decoded together, so a multi-byte
			// character split across escapes comes out whole; all other characters are copied
			// unchanged. With UTF-8, "%C3%A9x" decodes its two bytes to one character and then
			// appends 'x'.
			for (int i = 0; i < text.Length; i++)
			{
				if (Uri.IsHexEncoding(text, i))
				{
					array[num3++] = (byte)Uri.HexUnescape(text, ref i);
					// HexUnescape moves i past the escape, and stepping back one cancels the
					// loop's own i++.
					i--;
				}
				else
				{
					if (num3 > 0)
					{
						stringBuilder.Append(encoding.GetString(array, 0, num3));
						num3 = 0;
					}
					stringBuilder.Append(text[i]);
				}
			}
			if (num3 > 0)
			{
				stringBuilder.Append(encoding.GetString(array, 0, num3));
			}
		}
		catch (ArgumentException)
		{
			// An unknown encoding name makes the decode return false.
			return false;
		}
		A_1 = stringBuilder.ToString();
		StringBuilderPool.Release(stringBuilder);
		return true;
	}
}
