/*
 * A text formatter base in which the virtual helpers route through the abstract text and code
 * conversions, so subclasses supply only those.
 */
using System;
internal abstract class TextCodec : ITextFormatter
{
	public abstract string GetDisplayText();
	public abstract string GetText();
	public abstract char FirstCharOf(string name);
	public abstract int CodeOf(string name);
	public abstract string ToText(int g);
	public abstract string ToText(char? g);
	/// <summary>
	/// Converts the char to text, then looks up that text's code. Null text, a code above 255 or
	/// any exception yields 0.
	/// </summary>
	public virtual int CodeOf(char code)
	{
		string source = null;
		bool flag = false;
		int result;
		try
		{
			// Overload resolution picks ToText(char), which wraps the char as char? for the
			// abstract overload.
			string text = this.ToText(code);
			source = text;
			flag = source == null;
			if (flag)
			{
				result = 0;
			}
			else
			{
				int num = this.CodeOf(source);
				bool flag2 = num > 255;
				if (flag2)
				{
					result = 0;
				}
				else
				{
					result = num;
				}
			}
		}
		catch (Exception)
		{
			result = 0;
		}
		return result;
	}
	public virtual string ToText(char g)
	{
		string text = this.ToText(new char?(g));
		return text;
	}

	public virtual string ToText(int? num)
	{
		// num.Value throws InvalidOperationException when num has no value.
		string text = this.ToText(num.Value);
		return text;
	}
}
