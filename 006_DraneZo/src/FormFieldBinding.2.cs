/*
 * Connects script calls to a form Field. RegisterMethods declares four methods and eight
 * properties, three of them write-only. InvokeMember dispatches by comparing memberName with
 * StringTable entries one after another. The handlers read or change the field's entries, value,
 * children, font size, alignment, read-only state, annotation flags and colours. Two formatter
 * instances, created once per binding, format numbers and dates. A name that matches nothing
 * returns undefined and never reaches a base implementation.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using DraneZo.Annotations;
using DraneZo.Forms;

internal class FormFieldBinding : ScriptFieldBase
{
	private static readonly Type targetType;

	private readonly TextFormatter textFormatter;

	private readonly DateFormatter dateFormatter;

	public FormFieldBinding()
	{
		textFormatter = new TextFormatter();
		dateFormatter = new DateFormatter();
	}

	static FormFieldBinding()
	{
		targetType = typeof(DraneZo.Forms.Field);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return targetType;
	}

	public override void RegisterMethods()
	{
		RegisterProperty(StringTable.Get(63700969), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63144095), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63144302), ArgumentKind.Write);
		RegisterProperty(StringTable.Get(63911625), ArgumentKind.Write);
		RegisterProperty(StringTable.Get(63670958), ArgumentKind.Write);
		RegisterMethod(StringTable.Get(63144318));
		RegisterMethod(StringTable.Get(63144256));
		RegisterMethod(StringTable.Get(63144235));
		RegisterMethod(StringTable.Get(63144253));
		RegisterProperty(StringTable.Get(63962344), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63144204), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63144220), ArgumentKind.ReadWrite);
	}

	protected override ScriptValue InvokeMember(string memberName, ScriptValue callerInstance, ScriptValue[] arguments)
	{
		Field field = (Field)callerInstance.GetHostObject();
		if (memberName == StringTable.Get(63144428))
		{
			// Undefined is returned both when the key is absent and when the entry exists but is
			// not a script.
			if (!field.GetEntries().ContainsKey(StringTable.Get(63161220)) || field.GetEntries()[StringTable.Get(63161220)].AsScript() == null)
			{
				return UndefinedValue();
			}
			return StringValue(field.GetEntries()[StringTable.Get(63161220)].AsScript().GetText());
		}
		if (memberName == StringTable.Get(63144439))
		{
			field.GetEntries().Set(StringTable.Get(63161220), new ScriptEntry((FieldHost)field.GetHost(), arguments[0].ToString()));
			return UndefinedValue();
		}
		if (memberName == StringTable.Get(63144253))
		{
			// The array is sized from field.Count and filled by enumerating the field, so the two
			// must agree on the number of children.
			ScriptValue[] kids = new ScriptValue[field.Count];
			int index = 0;
			foreach (Field kid in field)
			{
				kids[index] = ObjectValue(kid, kid.GetType());
				index++;
			}
			return ArrayValue(kids);
		}
		if (memberName == StringTable.Get(63144318))
		{
			// Needs at least six arguments. arguments[5] becomes a bool by comparison with one
			// StringTable value, and the field's current value is the input.
			string txt = textFormatter.FormatNumber(arguments[0].ToInt32(), arguments[1].ToInt32(), arguments[2].ToInt32(), arguments[4].ToString(), arguments[5].ToString() == StringTable.Get(63660532), FieldReader.GetValue(field));
			return StringValue(txt);
		}
		if (memberName == StringTable.Get(63144256))
		{
			// The third argument is optional; without it, the flag passed to the date formatter
			// stays false.
			bool isMtTextFldReadOnly = false;
			if (arguments.Length >= 3)
			{
				isMtTextFldReadOnly = arguments[2].ToString() == StringTable.Get(63660532);
			}
			string sct = dateFormatter.Format(arguments[0].ToInt32(), arguments[1].ToInt32(), isMtTextFldReadOnly, FieldReader.GetValue(field));
			return StringValue(sct);
		}
		// Rebuilds the field value by pairing the numeric groups captured from it with groups
		// captured from the format argument. A null or empty value returns an empty string, and if
		// either regex fails to match, the value comes back unchanged.
		if (memberName == StringTable.Get(63144235))
		{
			string format = arguments[0].ToString();
			string fieldValue = FieldReader.GetValue(field);
			if (string.IsNullOrEmpty(fieldValue))
			{
				return StringValue(string.Empty);
			}
			Regex regex = new Regex(StringTable.Get(63145486));
			Match match = regex.Match(fieldValue);
			Regex regex2 = new Regex(StringTable.Get(63145688));
			Match match2 = regex2.Match(format);
			string text = fieldValue;
			if (match2.Success && match.Success)
			{
				// num walks the format groups two at a time. For each captured number it takes a
				// token, then the text appended after the number. Once the format groups run out,
				// both become empty strings.
				int num = 1;
				try
				{
					text = string.Empty;
					for (int i = 1; i < match.Groups.Count; i++)
					{
						int value = int.Parse(match.Groups[i].Value);
						string text2 = ((num >= match2.Groups.Count) ? string.Empty : match2.Groups[num++].Value);
						string text3 = ((num >= match2.Groups.Count) ? string.Empty : match2.Groups[num++].Value);
						string empty = string.Empty;
						// Two tokens accept only 1 to 12 and two accept only 1 to 31. A number out
						// of range throws, and the catch below restores the original value.
						if (text2 == StringTable.Get(63685045))
						{
							if (value < 1 || value > 12)
							{
								throw new ArgumentException(StringTable.Get(63145852));
							}
							empty = value.ToString();
						}
						else if (text2 == StringTable.Get(63673916))
						{
							if (value < 1 || value > 12)
							{
								throw new ArgumentException(StringTable.Get(63145852));
							}
							empty = string.Format(StringTable.Get(63145816), value);
						}
						else if (text2 == StringTable.Get(63145618))
						{
							// DateTime's month parameter throws for values outside 1 to 12, which
							// also lands in the catch.
							DateTime dateTime = new DateTime(1, value, 1);
							empty = dateTime.ToString(StringTable.Get(63145813));
						}
						else if (text2 == StringTable.Get(63553610))
						{
							if (value < 1 || value > 31)
							{
								throw new ArgumentException(StringTable.Get(63145763));
							}
							empty = value.ToString();
						}
						else if (text2 == StringTable.Get(63451317))
						{
							if (value < 1 || value > 31)
							{
								throw new ArgumentException(StringTable.Get(63145763));
							}
							empty = string.Format(StringTable.Get(63145816), value);
						}
						else if (text2 == StringTable.Get(63145832))
						{
							// Keeps the last two digits, e.g. 1234 % 100 = 34.
							empty = string.Format(StringTable.Get(63145816), value % 100);
						}
						else if (text2 == StringTable.Get(63145825))
						{
							// Numbers below 100 are widened: 0 to 50 get 2000 added and 51 to 99
							// get 1900 added. Values of 100 or more pass through unchanged.
							if (value < 100)
							{
								if (value <= 50)
								{
									value += 2000;
								}
								else
								{
									value += 1900;
								}
							}
							empty = string.Format(StringTable.Get(63145737), value);
						}
						text += empty;
						text += text3;
					}
				}
				catch (Exception)
				{
					// Any failure, including int.Parse on a non-numeric group, discards the
					// partial text.
					text = fieldValue;
				}
			}
			return StringValue(text);
		}
		if (memberName == StringTable.Get(63144127))
		{
			// Null gives an empty string. Text that parses under invariant culture with
			// NumberStyles.Number, such as "1,234.5", becomes a number; anything else, including
			// an empty string, is returned as text.
			string numberText = FieldReader.GetValue(field);
			if (numberText == null)
			{
				return StringValue(string.Empty);
			}
			double number = 0d;
			if (double.TryParse(numberText, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
			{
				return NumberValue(number);
			}
			return StringValue(numberText);
		}
		if (memberName == StringTable.Get(63144079))
		{
			// If the argument's type name equals one StringTable value, the field is cleared to an
			// empty string instead of taking the argument's ToString.
			field.Value = ((arguments[0].GetTypeName() == StringTable.Get(63934663)) ? string.Empty : arguments[0].ToString());
			return UndefinedValue();
		}
		if (memberName == StringTable.Get(63144414))
		{
			return NumberValue(field.DefaultAppearance.FontSize);
		}
		if (memberName == StringTable.Get(63144365))
		{
			field.DefaultAppearance.FontSize = arguments[0].ToNumber();
			field.UpdateAppearance();
			return UndefinedValue();
		}
		if (memberName == StringTable.Get(63144368))
		{
			// Only three alignment strings are recognised; any other value leaves the alignment as
			// it was.
			string alignment = arguments[0].ToString();
			if (alignment == StringTable.Get(63676807))
			{
				field.HorizontalAlignment = DraneZo.HorizontalAlignment.Center;
			}
			else if (alignment == StringTable.Get(63671086))
			{
				field.HorizontalAlignment = DraneZo.HorizontalAlignment.Left;
			}
			else if (alignment == StringTable.Get(63677162))
			{
				field.HorizontalAlignment = DraneZo.HorizontalAlignment.Right;
			}
			return UndefinedValue();
		}
		if (memberName == StringTable.Get(63144324))
		{
			field.ReadOnly = arguments[0].ToBoolean();
			return UndefinedValue();
		}
		if (memberName == StringTable.Get(63145576))
		{
			// Case 1 removes Hidden and NoView and sets Print, so it makes a hidden field visible
			// again. Case 4 only clears Print. Other values do nothing.
			switch ((int)arguments[0].ToNumber())
			{
			case 1:
				field.Flags &= ~(AnnotationFlags.Hidden | AnnotationFlags.NoView);
				field.Flags |= AnnotationFlags.Print;
				break;
			// Cases 2 and 3 only add their flag. A fractional argument is truncated first, so 2.7
			// selects case 2.
			case 2:
				field.Flags |= AnnotationFlags.Hidden;
				break;
			case 3:
				field.Flags |= AnnotationFlags.NoView;
				break;
			case 4:
				field.Flags &= ~AnnotationFlags.Print;
				break;
			}
			return UndefinedValue();
		}
		if (memberName == StringTable.Get(63145598))
		{
			// The colour goes out as a signed ARGB int, so opaque colours are negative; opaque
			// white is -1.
			System.Drawing.Color background = field.Characteristics.Background;
			return NumberValue(background.ToArgb());
		}
		if (memberName == StringTable.Get(63145538))
		{
			// The number is read as packed ARGB. If its alpha byte is 0, e.g. 0x00FF0000, the
			// field is also flagged Hidden, and setting a visible colour later does not clear that
			// flag here.
			System.Drawing.Color background2 = System.Drawing.Color.FromArgb((int)arguments[0].ToNumber());
			if (background2.A == 0)
			{
				field.Flags |= AnnotationFlags.Hidden;
			}
			field.Characteristics.Background = System.Drawing.Color.FromArgb(background2.A, background2.R, background2.G, background2.B);
			return UndefinedValue();
		}
		if (memberName == StringTable.Get(63145558))
		{
			System.Drawing.Color color = field.Color.ToRgb();
			return NumberValue(color.ToArgb());
		}
		if (memberName == StringTable.Get(63145530))
		{
			// Same ARGB reading and alpha-0 hiding as the background setter, converted to
			// DraneZo.Color.
			System.Drawing.Color color2 = System.Drawing.Color.FromArgb((int)arguments[0].ToNumber());
			if (color2.A == 0)
			{
				field.Flags |= AnnotationFlags.Hidden;
			}
			field.Color = DraneZo.Color.FromArgb(color2.A, color2.R, color2.G, color2.B);
			return UndefinedValue();
		}
		return UndefinedValue();
	}
}
