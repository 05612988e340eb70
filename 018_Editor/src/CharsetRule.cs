/*
 * Represents a charset at-rule as a wrapper around a System.Text.Encoding. FromBlock builds one
 * from a parsed at-rule block. SerializeTo writes it back as '@', the resolved rule name, a space,
 * the encoding's WebName in double quotes, and ';'. Equality and hashing both use the code page.
 */
using System;
using System.IO;
using System.Text;

internal readonly struct CharsetRule : IDescriptor, CssItem, Element2, IStringSerializable, IEquatable<CssItem>, IEquatable<CharsetRule>
{
	private readonly Encoding encoding;

	/// <summary>
	/// A null encoding is rejected, so only default(CharsetRule) can hold null, and GetHashCode
	/// maps that case to 0.
	/// </summary>
	public CharsetRule(Encoding encoding)
	{
		if (encoding == null)
		{
			throw new ArgumentNullException(StringResolver.Resolve(-1069069533));
		}
		this.encoding = encoding;
	}

	public Encoding GetEncoding()
	{
		return encoding;
	}

	public string GetName()
	{
		return StringResolver.Resolve(-1069069512);
	}

	public string GetDisplayName()
	{
		return encoding.WebName;
	}

	public CssRuleKind GetRuleKind()
	{
		return CssRuleKind.Charset;
	}

	public string Serialize(ISerializationOptions options)
	{
		// The pooled builder is filled through a StringWriter, which is disposed before Release
		// hands back the string.
		StringBuilder builder = StringBuilderPool.Acquire();
		StringWriter writer = new StringWriter(builder);
		try
		{
			SerializeTo(options, writer);
		}
		finally
		{
			((IDisposable)writer).Dispose();
		}
		return StringBuilderPool.Release(builder);
	}

	public void SerializeTo(ISerializationOptions options, TextWriter writer)
	{
		writer.Write('@');
		writer.Write(StringResolver.Resolve(-1069069623));
		writer.Write(' ');
		writer.Write('"');
		writer.Write(encoding.WebName);
		writer.Write('"');
		writer.Write(';');
	}

	public bool Equals(CharsetRule other)
	{
		// Only code pages are compared, so two Encoding objects obtained separately for the same
		// code page are equal.
		return encoding.CodePage == other.encoding.CodePage;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		// Unboxing with as CharsetRule? succeeds only for a boxed CharsetRule. Any other object
		// gives no value, and the result is false.
		CharsetRule? other = obj as CharsetRule?;
		return other.HasValue && Equals(other.Value);
	}

	bool IEquatable<CssItem>.Equals(CssItem other)
	{
		return Equals(other);
	}

	public override int GetHashCode()
	{
		if (encoding == null)
		{
			return 0;
		}
		return encoding.CodePage;
	}

	/// <summary>
	/// Returns null unless the owner name matches case-insensitively and the rule has no block. In
	/// the prelude, whitespace is skipped, and the first other literal must be a quoted string
	/// naming an encoding. Tokens after it are not examined.
	/// </summary>
	public static CharsetRule? FromBlock(SelectorBlock block)
	{
		if (block == null)
		{
			return null;
		}
		if (!block.Owner().GetName().Equals(StringResolver.Resolve(-1069069623), StringComparison.OrdinalIgnoreCase))
		{
			return null;
		}
		if (block.GetBlock() != null)
		{
			return null;
		}
		foreach (ComponentValue value in block.GetPrelude())
		{
			if (value.GetKind() != ComponentValue.BlockKind.LiteralValue)
			{
				return null;
			}
			if (value.GetToken().GetTokenKind() == CssTokenKind.WhitespaceToken)
			{
				continue;
			}
			QuotedStringToken token = value.GetToken() as QuotedStringToken;
			if (token == null)
			{
				return null;
			}
			Encoding encoding;
			try
			{
				encoding = Encoding.GetEncoding(token.GetName());
			}
			catch (ArgumentException)
			{
				return null;
			}
			return new CharsetRule?(new CharsetRule(encoding));
		}
		// An empty or whitespace-only prelude gives null.
		return null;
	}
}
