/*
 * Resolves a fixed set of named colors to numeric ARGB values. The constructor fills a
 * name-to-color table, Populate exposes each name as read-only, and Create maps a prefixed member
 * name to its color's packed value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed partial class NamedColorResolver : RegistryComponent
{
	public NamedColorResolver()
	{
		colors = new Dictionary<string, Color>
		{
			{
				StringDecoder2.GetString(1580718173),
				Color.Transparent
			},
			{
				StringDecoder2.GetString(1580718449),
				Color.Black
			},
			{
				StringDecoder2.GetString(1580718341),
				Color.Blue
			},
			{
				StringDecoder2.GetString(1580682037),
				Color.Green
			},
			{
				StringDecoder2.GetString(1580718384),
				Color.Red
			},
			{
				StringDecoder2.GetString(1580718538),
				Color.Yellow
			},
			{
				StringDecoder2.GetString(1580718553),
				Color.White
			}
		};
	}

	public override Type ComponentType()
	{
		return componentType;
	}

	public override void Populate()
	{
		foreach (string val in colors.Keys)
		{
			Set(val, AccessFlags.Read);
		}
	}

	protected override Operand Create(string name, Operand target, Operand[] arguments)
	{
		// A name without the expected prefix, or one whose text after the first four characters
		// isn't in the table, falls through to the empty value.
		if (name.StartsWith(StringDecoder2.GetString(1581203701)))
		{
			string text = name.Substring(4, name.Length - 4);
			if (colors.ContainsKey(text))
			{
				Color color = colors[text];
				// ToArgb packs alpha, red, green and blue into one int, so Color.Red gives
				// 0xFFFF0000, which is -65536.
				return ResolveDouble(color.ToArgb());
			}
		}
		return GetEmptyValue();
	}

	static NamedColorResolver()
	{
		componentType = typeof(NamedColorSet);
	}
}
