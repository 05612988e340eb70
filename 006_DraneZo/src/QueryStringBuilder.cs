/*
 * Builds query-string text from name/value pairs and joins each encoded name=value with '&'. The
 * overloads without an encoding fall back to EncodingHelper's default. Names and values are turned
 * into bytes in that encoding, then passed to the byte-level Compose, which keeps ASCII letters,
 * digits, '-', '.' and '_', turns spaces into '+', and hands every other byte to UrlEncoder. The
 * TextSegment2 overload can swap the value for the encoding's WebName or the segment's raw value,
 * depending on marker strings in each tuple's third item. Each call acquires pooled StringBuilders
 * and releases them.
 */
using System;

internal sealed class QueryStringBuilder : ITextComposer
{
	public string Compose(System.Collections.Generic.List<System.Tuple<string, TextSegment2, string>> parameters)
	{
		return Compose(parameters, (System.Text.Encoding)null);
	}

	public string Compose(System.Collections.Generic.List<System.Tuple<string, TextSegment2, string>> parameters, System.Text.Encoding encoding)
	{
		// A null encoding selects the default. Otherwise EncodingHelper.Resolve picks the
		// encoding, so the one used may differ from the argument.
		System.Text.Encoding actualEncoding = encoding == null ? EncodingHelper.GetDefaultEncoding() : EncodingHelper.Resolve(encoding);
		System.Text.StringBuilder builder = StringBuilderPool2.Acquire();
		bool isFirst = true;

		foreach (System.Tuple<string, TextSegment2, string> parameter in parameters)
		{
			string name = Compose(new System.Collections.Generic.List<byte>(actualEncoding.GetBytes(parameter.Item1)));
			string value = parameter.Item2.GetValue();

			// When the third item matches one table string and the encoded name matches another,
			// the value becomes the encoding's WebName. The name is compared after encoding.
			if (StringTable.GetString(-1036669274).Equals(parameter.Item3) && StringTable.GetString(-1036991412).Equals(name))
			{
				value = actualEncoding.WebName;
			}
			else if (StringTable.GetString(-1036701881).Equals(parameter.Item3))
			{
				// A different table string in the third item selects the segment's raw value
				// instead of GetValue().
				value = parameter.Item2.GetRawValue();
			}

			// Whichever value was chosen is encoded the same way as the name.
			value = Compose(new System.Collections.Generic.List<byte>(actualEncoding.GetBytes(value)));

			// The flag places '&' only between pairs. An empty list yields an empty string, and a
			// single pair yields "name=value" with no separator.
			if (isFirst)
			{
				isFirst = false;
			}
			else
			{
				builder.Append('&');
			}

			builder.Append(name);
			builder.Append('=');
			builder.Append(value);
		}

		// The text is captured before the builder goes back to the pool.
		string result = builder.ToString();
		StringBuilderPool2.Release(builder);
		return result;
	}

	public string Compose(System.Collections.Generic.List<System.Tuple<string, string>> parameters)
	{
		return Compose(parameters, (System.Text.Encoding)null);
	}

	public string Compose(System.Collections.Generic.List<System.Tuple<string, string>> parameters, System.Text.Encoding encoding)
	{
		System.Text.Encoding actualEncoding = encoding == null ? EncodingHelper.GetDefaultEncoding() : EncodingHelper.Resolve(encoding);
		System.Text.StringBuilder builder = StringBuilderPool2.Acquire();
		bool isFirst = true;

		foreach (System.Tuple<string, string> parameter in parameters)
		{
			string name = Compose(new System.Collections.Generic.List<byte>(actualEncoding.GetBytes(parameter.Item1)));
			string value = parameter.Item2;
			value = Compose(new System.Collections.Generic.List<byte>(actualEncoding.GetBytes(value)));

			if (isFirst)
			{
				isFirst = false;
			}
			else
			{
				builder.Append('&');
			}

			builder.Append(name);
			builder.Append('=');
			builder.Append(value);
		}

		string result = builder.ToString();
		StringBuilderPool2.Release(builder);
		return result;
	}

	/// <summary>
	/// Example: the bytes of "a b-c/" become "a+b-c" followed by UrlEncoder's form of byte 47. Byte
	/// 32 is tested first, so a space never reaches the escape branch.
	/// </summary>
	internal string Compose(System.Collections.Generic.List<byte> bytes)
	{
		System.Text.StringBuilder builder = StringBuilderPool2.Acquire();

		foreach (byte value in bytes)
		{
			if (value == 32)
			{
				builder.Append('+');
				continue;
			}

			if (CharClassifier.IsAsciiLetterOrDigit(value) || CharClassifier.IsOneOf((int)value, 45, 46, 95))
			{
				builder.Append((char)value);
			}
			else
			{
				builder.Append(new UrlEncoder().EncodeByte(value));
			}
		}

		string result = builder.ToString();
		StringBuilderPool2.Release(builder);
		return result;
	}
}
