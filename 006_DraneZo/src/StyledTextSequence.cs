/*
 * Value that holds a prefix and a list of CSS values and serializes them in CSSText. The text is
 * the prefix, then the first value, then each further value after a fixed separator, then the
 * suffix. The suffix is set only when the prefix equals one fixed string; otherwise it stays null,
 * and TextWriter writes nothing for it. Setting CSSText always throws, and enumeration yields the
 * values in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections;

internal sealed class StyledTextSequence : NotSupportedWriter, IEnumerable<CssValue3>, IEnumerable
{
	internal StyledTextSequence(string prefix, params CssValue3[] values) : base(3)
	{
		this.prefix = prefix;
		bool flag = this.prefix == StringDecoder2.GetString(1580709942);
		if (flag)
		{
			this.suffix = StringDecoder2.GetString(1580709332);
		}
		// ToList copies the params array into a list owned by this instance.
		this.values = values.ToList<CssValue3>();
	}

	public override string CSSText
	{
		get
		{
			StringWriter writer = new StringWriter();
			string result;
			try
			{
				StyleSerializer serializer = new StyleSerializer();
				writer.Write(this.prefix);
				// For values A, B, C the output is prefix A sep B sep C suffix; with no values it
				// is just prefix and suffix.
				bool flag = this.values.Count > 0;
				if (flag)
				{
					serializer.WriteDeclaration(this.values[0], writer);
					bool flag2 = this.values.Count > 1;
					if (flag2)
					{
						for (int i = 1; i < this.values.Count; i++)
						{
							writer.Write(StringDecoder2.GetString(1580706615));
							serializer.WriteDeclaration(this.values[i], writer);
						}
					}
				}
				writer.Write(this.suffix);
				result = writer.GetStringBuilder().ToString();
			}
			finally
			{
				IDisposable disposable;
				if ((disposable = (writer as IDisposable)) != null)
				{
					disposable.Dispose();
				}
			}
			return result;
		}
		set
		{
			ThrowHelper.ThrowError9();
		}
	}

	public IEnumerator<CssValue3> GetEnumerator()
	{
		return this.values.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	private string prefix;

	private string suffix;

	private List<CssValue3> values;
}
