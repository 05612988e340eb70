/*
 * A template node tied to one key in a value dictionary: a char value becomes a one-character key
 * for StringTable4.FindValueByKey, Applies reports whether that lookup gives non-empty text, and
 * Render appends the text. The nested factory builds the node from the key alone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

internal sealed class CharKeyCondition : TemplateEngine.INode
{
	private string key; // default: null

	public CharKeyCondition(string key)
	{
		this.key = key;
	}

	public bool Applies(System.Collections.Generic.Dictionary<string, object> values)
	{
		// The key is read by direct indexing, with no ContainsKey check as in Render, and a null
		// value returns false before Format is reached.
		object value = values[this.key];
		return value != null && this.Format(value).Length > 0;
	}

	private string Format(object value)
	{
		if (value is char)
		{
			return StringTable4.FindValueByKey(((char)value).ToString());
		}
		// Any value that is not a char throws here, with the value's runtime type name in the
		// message.
		throw new System.ArgumentException(StringDecoder2.GetString(1579539778) + value.GetType().Name);
	}

	public void Render(System.Text.StringBuilder output, System.Collections.Generic.Dictionary<string, object> values)
	{
		if (!values.ContainsKey(this.key))
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1579536991) + this.key);
		}
		object value = values[this.key];
		output.Append(this.Format(value));
	}

	public string Describe()
	{
		return StringDecoder2.GetString(1580711842) + this.key + StringDecoder2.GetString(1579539712);
	}

	internal sealed class CharKeyConditionFactory : TemplateEngine.IHelperFactory
	{
		public TemplateEngine.INode Create(string key, string argument)
		{
			// The argument is ignored; only the key is kept.
			return new CharKeyCondition(key);
		}

		public string Name()
		{
			return StringDecoder2.GetString(1580467717);
		}
	}
} /* end class */
