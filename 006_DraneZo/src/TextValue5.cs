/*
 * Wraps a string as a value. Intern maps null or empty text to the shared Empty instance and
 * passes other text through a static gate filter, casting the result back. The nested parser
 * strips matching outer quotes, or otherwise substitutes MapAlias's result when there is one,
 * before interning.
 */
using System;
internal sealed class TextValue5 : Value2
{
	internal sealed class QuotedTextParser : ResolverNode
	{
		public override Value2 ResolveTarget(ParseContext context, string text, TreeNodeBase node)
		{
			int last = text.Length - 1;
			// Needs at least two characters, so a lone quote is interned as is; e.g. 'ab' has last
			// 3, and Substring(1, 2) gives ab.
			if (last > 0)
			{
				char quote = text[0];
				if ((quote == '"' || quote == '\'') && text[last] == quote)
				{
					// Quoted text builds a new instance directly and bypasses Intern and the gate.
					return new TextValue5(text.Substring(1, last - 1));
				}
				string mapped = MapAlias(text);
				if (mapped != null)
				{
					text = mapped;
				}
			}
			return Intern(text);
		}
	}

	private static PermissionGate gate;

	public static TextValue5 Empty;

	private readonly string value;

	protected TextValue5(string value)
	{
		this.value = value;
	}

	public static TextValue5 Intern(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return Empty;
		}
		return (TextValue5)gate.Filter(new TextValue5(text));
	}

	public override string GetText()
	{
		return value;
	}

	public override bool Equals(object obj)
	{
		if (this == obj)
		{
			return true;
		}
		TextValue5 other = obj as TextValue5;
		if (other != null)
		{
			if (!(other.value == value))
			{
				return other.value.Equals(value);
			}
			return true;
		}
		return false;
	}

	public override int GetHashCode()
	{
		// Hashes the wrapped string, consistent with the value-based Equals above.
		return value.GetHashCode();
	}

	public override object GetValue()
	{
		return value;
	}

	static TextValue5()
	{
		gate = new PermissionGate();
		Empty = new TextValue5(string.Empty);
	}
}
