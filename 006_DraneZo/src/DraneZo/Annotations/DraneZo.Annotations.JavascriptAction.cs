/*
 * Exposes form and document objects to a script engine. The FunctionBase subclasses each tie a
 * .NET type to the script side through GetScriptType, declare their property and method names in a
 * Register override, and answer calls in an Evaluate override. That override compares the
 * requested name against string-table entries and returns a ScriptValue. FormFieldBridge wraps a
 * Document, plus an optional ScriptEvent, to look up, create, delete and total form fields and to
 * format the event target's value. FieldPropertyBinding reads and writes properties of a wrapped
 * Field and formats its value as a number, a percentage or a date. The holder classes each create
 * one static instance when their type is first used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using DraneZo.Forms;
namespace DraneZo.Annotations
{
	/// <summary>
	/// Implements method of Javascript actions.
	/// </summary>
	public sealed partial class JavascriptAction : PdfAction
	{
		/// <summary>
		/// Binds four read-only names to ModeObject. The type is resolved once in the static
		/// constructor, and GetScriptType hands it to the script engine.
		/// </summary>
		private sealed class ModeResolverAction : FunctionBase
		{
			private static readonly Type scriptType;

			static ModeResolverAction()
			{
				scriptType = typeof(ModeObject);
			}

			public override void RegisterModeNames()
			{
				RegisterProperty(StringTable.GetString(-320052648), AccessLevel.Read);
				RegisterProperty(StringTable.GetString(-319916903), AccessLevel.Read);
				RegisterProperty(StringTable.GetString(-320250332), AccessLevel.Read);
				RegisterProperty(StringTable.GetString(-320250314), AccessLevel.Read);
			}

			public override Type GetScriptType()
			{
				return scriptType;
			}

			/// <summary>
			/// Names are tested in order and the first match wins. A recognized name maps to a
			/// number from 1 to 4. An unrecognized name is not an error and yields 0, not
			/// undefined.
			/// </summary>
			protected override ScriptValue EvaluateMode(string name, ScriptValue thisValue, ScriptValue[] args)
			{
				if (name == StringTable.GetString(-320250311))
				{
					return FromNumber(3d);
				}
				if (name == StringTable.GetString(-320249912))
				{
					return FromNumber(2d);
				}
				if (name == StringTable.GetString(-320249881))
				{
					return FromNumber(1d);
				}
				if (name == StringTable.GetString(-320249867))
				{
					return FromNumber(4d);
				}
				return FromNumber(0d);
			}
		}

		/// <summary>
		/// Creates a single ColorObject the first time the holder type is touched and keeps it in a
		/// static readonly field.
		/// </summary>
		private sealed class ModeActionHolder : SingletonHolderBase
		{
			private static readonly ColorObject instance;

			static ModeActionHolder()
			{
				instance = new ColorObject();
			}
		}

		/// <summary>
		/// Binds two read-only names to ColorObject and returns colors as their signed ARGB
		/// integer. Color.Red.ToArgb() is -65536, and Color.Transparent has alpha 0. The color
		/// setter further down reads these numbers back, so an alpha of 0 there hides the field.
		/// </summary>
		internal sealed class ColorResolverAction : FunctionBase
		{
			private static readonly Type scriptType;

			static ColorResolverAction()
			{
				scriptType = typeof(ColorObject);
			}

			public override Type GetScriptType()
			{
				return scriptType;
			}

			public override void RegisterColorNames()
			{
				RegisterProperty(StringTable.GetString(-319906531), AccessLevel.Read);
				RegisterProperty(StringTable.GetString(-319906432), AccessLevel.Read);
			}

			protected override ScriptValue EvaluateColor(string name, ScriptValue thisValue, ScriptValue[] args)
			{
				if (name == StringTable.GetString(-320250248))
				{
					return FromNumber(System.Drawing.Color.Transparent.ToArgb());
				}
				if (name == StringTable.GetString(-320250350))
				{
					return FromNumber(System.Drawing.Color.Red.ToArgb());
				}
				// Unlike the mode resolver, an unknown name here yields undefined rather than 0.
				return Undefined();
			}
		}

		/// <summary>
		/// Creates a single ModeObject the first time the holder type is touched and keeps it in a
		/// static readonly field.
		/// </summary>
		private sealed class ColorActionHolder : SingletonHolderBase
		{
			private static readonly ModeObject instance;

			static ColorActionHolder()
			{
				instance = new ModeObject();
			}
		}

		/// <summary>
		/// Binds one read-write name to ScriptEvent. The cast below requires that the engine invoke
		/// it with a ScriptEvent as the this value, or an InvalidCastException is thrown.
		/// </summary>
		internal sealed class ValueWrapperAction : FunctionBase
		{
			private static readonly Type scriptType;

			static ValueWrapperAction()
			{
				scriptType = typeof(ScriptEvent);
			}

			public override Type GetScriptType()
			{
				return scriptType;
			}

			public override void RegisterValueNames()
			{
				RegisterProperty(StringTable.GetString(-319895551), AccessLevel.ReadWrite);
			}

			protected override ScriptValue EvaluateValue(string name, ScriptValue thisValue, ScriptValue[] args)
			{
				ScriptEvent scriptEvent = (ScriptEvent)thisValue.GetObject();
				if (name == StringTable.GetString(-320249981))
				{
					return FromString(scriptEvent.GetValue());
				}
				if (name == StringTable.GetString(-320249965))
				{
					// The setter path reads args[0], so at least one argument must be supplied. It
					// returns undefined like every other unmatched path.
					scriptEvent.SetValue(args[0].ToString());
				}
				return Undefined();
			}
		}

		/// <summary>
		/// Script-side root object for a document. The one-argument constructor leaves currentValue
		/// null. The formatting branches dereference it without a check, so they need the
		/// two-argument constructor.
		/// </summary>
		private sealed class FormFieldBridge : ScriptObjectBase
		{
			private readonly Document document;
			private readonly ScriptEvent currentValue;

			public FormFieldBridge(Document document)
			{
				this.document = document;
			}

			public FormFieldBridge(Document document, ScriptEvent currentValue)
			{
				this.document = document;
				this.currentValue = currentValue;
			}

			public override void RegisterFieldNames()
			{
				DefineMethod(StringTable.GetString(-320253470));
				DefineMethod(StringTable.GetString(-320253453));
				DefineProperty(StringTable.GetString(-320253564), AccessLevel.Read);
				DefineMethod(StringTable.GetString(-320253547));
				DefineMethod(StringTable.GetString(-320253533));
				DefineMethod(StringTable.GetString(-320253510));
				DefineProperty(StringTable.GetString(-320145259), AccessLevel.Read);
				DefineMethod(StringTable.GetString(-320250044));
				DefineMethod(StringTable.GetString(-320250018));
				DefineMethod(StringTable.GetString(-320249993));
			}

			/// <summary>
			/// Any exception from the form indexer, or a result that is not a Field, becomes null.
			/// Callers therefore only have to test for null.
			/// </summary>
			private Field GetFormField(string name)
			{
				Field field = null;
				try
				{
					Field formField = document.Form[name] as Field;
					field = formField;
				}
				catch (Exception)
				{
				}
				return field;
			}

			protected override ScriptValue EvaluateField(string name, ScriptValue thisValue, ScriptValue[] args)
			{
				if (name == StringTable.GetString(-320250044))
				{
					int decimals = args[0].ToInt32();
					args[1].ToInt32();
					args[2].ToInt32();
					string currency = args[4].ToString();
					string currencyPosition = args[5].ToString();
					string value = currentValue.GetTarget().Value;
					if (value == null || value.Length == 0)
					{
						value = StringTable.GetString(-319896977);
					}
					// A comma is treated as the decimal point so that "3,5" and "3.5" both parse
					// under the invariant culture. When a point is present, commas are grouping
					// and are dropped.
					value = value.IndexOf('.') >= 0 ? value.Replace(",", string.Empty) : value.Replace(',', '.');
					// Math.Round uses round-half-to-even by default. For example, "1,234.5" with
					// decimals 0 becomes "1234.5" and then 1234, not 1235.
					string text = Math.Round(Convert.ToDouble(value, CultureInfo.InvariantCulture.NumberFormat), decimals).ToString(CultureInfo.InvariantCulture.NumberFormat);
					// The currency goes in front when the position argument equals the
					// string-table entry. Any other position text puts it after the number.
					if (currency != string.Empty)
					{
						if (currencyPosition == StringTable.GetString(-319944471))
						{
							text = currency + text;
						}
						else
						{
							text += currency;
						}
					}
					return FromString(text);
				}
				// Percentage formatting. Every comma becomes a point, with no grouping handling,
				// and the number is multiplied by 100 before rounding. Example: "0,125" becomes
				// 0.125, then 12.5, then rounds to 12.5 with one decimal. The format string is
				// assembled around the decimals count.
				if (name == StringTable.GetString(-320250018))
				{
					int decimals = args[0].ToInt32();
					args[1].ToInt32();
					string value = currentValue.GetTarget().Value;
					if (value == null || value.Length == 0)
					{
						value = StringTable.GetString(-319896977);
					}
					value = value.Replace(',', '.');
					double number = Convert.ToDouble(value, CultureInfo.InvariantCulture.NumberFormat);
					number *= 100d;
					string format = StringTable.GetString(-320253884) + decimals + StringTable.GetString(-320253879);
					return FromString(string.Format(CultureInfo.InvariantCulture, format, Math.Round(number, decimals)));
				}
				// Returns an empty string whatever the arguments are.
				if (name == StringTable.GetString(-320253510))
				{
					return FromString(string.Empty);
				}
				// Combines the values of several named fields. The count comes from args[1], and
				// the field names are read as its items. The result starts at 0 for the additive
				// operation and at 1, the multiplicative identity, for the multiplicative one.
				if (name == StringTable.GetString(-320253533))
				{
					string operation = args[0].ToString();
					int count = args[1].ToInt32();
					double result = 0d;
					if (operation == StringTable.GetString(-320253581))
					{
						result = 1d;
					}
					bool noValues = true;
					for (int index = 0; index < count; index++)
					{
						string fieldName = args[1].GetItem(FromNumber(index)).ToString();
						Field field = GetFormField(fieldName);
						if (field != null)
						{
							string value = JavascriptAction.GetFieldValue(field);
							if (value != null)
							{
								value = value.Replace(',', '.');
								// Set as soon as a field has any value, even one that fails to
								// parse. A field holding "2" and one holding "x" therefore sum to
								// 2, not null.
								noValues = false;
								double number;
								// Float accepts a sign, surrounding whitespace and an exponent but
								// no group separator. A value that fails to parse is skipped
								// silently and does not abort the whole operation.
								if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
								{
									if (operation == StringTable.GetString(-320253575))
									{
										result += number;
									}
									else if (operation == StringTable.GetString(-320253581))
									{
										result *= number;
									}
								}
							}
						}
					}
					// Null is returned only when no named field existed or none had a value.
					if (noValues)
					{
						return FromObject(null);
					}
					return FromNumber(result);
				}
				// Returns the named field wrapped under its runtime type, so type-specific
				// bindings such as TextBoxFieldBinding can apply. A missing field gives null.
				if (name == StringTable.GetString(-320253453))
				{
					string fieldName = args[0].ToString();
					Field field = GetFormField(fieldName);
					if (field == null)
					{
						return FromObject(null);
					}
					return Wrap(field, field.GetType());
				}
				// Creates a field from a type name, a zero-based page index and a coordinate
				// array. An unrecognized type name adds nothing and returns undefined.
				if (name == StringTable.GetString(-320253470))
				{
					string fieldName = args[0].ToString();
					string fieldType = args[1].ToString();
					int pageIndex = args[2].ToInt32();
					double[] coordinates = new double[4];
					int position = 0;
					// At most four coordinates are read. Further entries are ignored, and a
					// shorter array leaves the remaining corners at 0.
					for (int index = 0; index < args[3].ToNumber() && position < coordinates.Length; index++)
					{
						coordinates[position++] = args[3].GetItem(FromNumber(index)).ToNumber();
					}
					// The script's page index is zero-based. One is added for the Pages indexer
					// here and again for AddField, so both calls use the same page.
					Page page = document.Pages[pageIndex + 1];
					Rectangle rectangle = new Rectangle(coordinates[0], coordinates[1], coordinates[2], coordinates[3]);
					Field field = null;
					if (fieldType == StringTable.GetString(-319825660))
					{
						field = new TextBoxField(page, rectangle);
					}
					else if (fieldType == StringTable.GetString(-320157562))
					{
						field = new ButtonField(page, rectangle);
					}
					else if (fieldType == StringTable.GetString(-320321928))
					{
						field = new ComboBoxField(page, rectangle);
					}
					else if (fieldType == StringTable.GetString(-320253681))
					{
						field = new ListBoxField(page, rectangle);
					}
					else if (fieldType == StringTable.GetString(-320321942))
					{
						field = new RadioButtonField(page, rectangle);
					}
					else if (fieldType == StringTable.GetString(-320253679))
					{
						field = new SignatureField(page, rectangle);
					}
					if (field != null)
					{
						// The name is set before the field is added to the form, so it is already
						// in place when AddField runs.
						field.PartialName = fieldName;
						document.Form.AddField(field, pageIndex + 1);
						return Wrap(field, field.GetType());
					}
					return Undefined();
				}
				// Returns the document's page count.
				if (name == StringTable.GetString(-320253610))
				{
					return FromNumber(document.Pages.Count);
				}
				// Returns the event wrapped under its runtime type, or null when the bridge was
				// built without one.
				if (name == StringTable.GetString(-320253597))
				{
					if (currentValue == null)
					{
						return FromObject(null);
					}
					return Wrap(currentValue, currentValue.GetType());
				}
				// Deletes the named field if FindField returns it. A missing name is a silent
				// no-op, and undefined is returned in both cases.
				if (name == StringTable.GetString(-320253547))
				{
					string fieldName = args[0].ToString();
					Field field = document.Form.FindField(fieldName);
					if (field != null)
					{
						document.Form.Delete(field);
					}
				}
				return Undefined();
			}
		}

		/// <summary>
		/// Inherits every registered name and the evaluation logic of FieldPropertyBinding. It
		/// differs only in reporting TextBoxField as its script type and Field as its base type.
		/// </summary>
		private sealed class TextBoxFieldBinding : FieldPropertyBinding
		{
			private static readonly Type scriptType;
			private static readonly Type baseType;

			static TextBoxFieldBinding()
			{
				scriptType = typeof(TextBoxField);
				baseType = typeof(Field);
			}

			public override Type GetScriptType()
			{
				return scriptType;
			}

			protected override Type GetBaseType()
			{
				return baseType;
			}
		}

		/// <summary>
		/// Script bindings for any Field. Evaluation casts the this value to Field, so the engine
		/// must pass a wrapped field.
		/// </summary>
		internal class FieldPropertyBinding : FunctionBase
		{
			private static readonly Type scriptType;

			static FieldPropertyBinding()
			{
				scriptType = typeof(Field);
			}

			public override void RegisterFieldPropertyNames()
			{
				RegisterProperty(StringTable.GetString(-319895551), AccessLevel.ReadWrite);
				RegisterProperty(StringTable.GetString(-320249949), AccessLevel.ReadWrite);
				RegisterProperty(StringTable.GetString(-320249932), AccessLevel.Write);
				RegisterProperty(StringTable.GetString(-319819662), AccessLevel.Write);
				RegisterProperty(StringTable.GetString(-319905014), AccessLevel.Write);
				RegisterMethod(StringTable.GetString(-320250044));
				RegisterMethod(StringTable.GetString(-320250018));
				RegisterMethod(StringTable.GetString(-320249993));
				RegisterMethod(StringTable.GetString(-320250111));
				RegisterProperty(StringTable.GetString(-320144464), AccessLevel.Read);
				RegisterProperty(StringTable.GetString(-320250094), AccessLevel.ReadWrite);
			}

			public override Type GetScriptType()
			{
				return scriptType;
			}

			protected override ScriptValue EvaluateFieldProperty(string name, ScriptValue thisValue, ScriptValue[] args)
			{
				Field field = (Field)thisValue.GetObject();
				// Returns the text of a string entry in the field's dictionary under a fixed key.
				// The value is undefined when the key is missing or its entry is not a string.
				if (name == StringTable.GetString(-320250078))
				{
					string key = StringTable.GetString(-320233682);
					if (field.GetDictionary().ContainsKey(key) && field.GetDictionary()[key].AsString() != null)
					{
						return FromString(field.GetDictionary()[key].AsString().ExtractText());
					}
					return Undefined();
				}
				// The array is sized by field.Count and filled by enumerating the field. The two
				// must agree, or indexing past the end throws.
				if (name == StringTable.GetString(-320250111))
				{
					ScriptValue[] items = new ScriptValue[field.Count];
					int index = 0;
					foreach (Field child in field)
					{
						items[index++] = Wrap(child, child.GetType());
					}
					return FromArray(items);
				}
				// Unlike the bridge version, an empty value returns an empty string instead of
				// being defaulted. Rounding is left to the decimals count built into the format
				// string. Digit grouping is applied only when the separator style is 0.
				if (name == StringTable.GetString(-320250044))
				{
					int decimals = args[0].ToInt32();
					int separatorStyle = args[1].ToInt32();
					args[2].ToInt32();
					string currency = args[4].ToString();
					string currencyPosition = args[5].ToString();
					string value = JavascriptAction.GetFieldValue(field);
					if (value == null || value.Length == 0)
					{
						return FromString(string.Empty);
					}
					value = value.IndexOf('.') >= 0 ? value.Replace(",", string.Empty) : value.Replace(',', '.');
					double number = Convert.ToDouble(value, CultureInfo.InvariantCulture.NumberFormat);
					string format = StringTable.GetString(-320253884) + decimals + StringTable.GetString(-319881618);
					string text = string.Format(CultureInfo.InvariantCulture.NumberFormat, format, number);
					if (separatorStyle == 0)
					{
						// Without a decimal point the grouping counts from the end of the string.
						// For example, "12345" becomes "12,345" if the separator is a comma.
						int pointIndex = text.IndexOf('.');
						if (pointIndex == -1)
						{
							pointIndex = text.Length;
						}
						string grouped = string.Empty;
						// Walks the formatted number from right to left and inserts a group
						// separator each time the distance to the decimal point is a multiple of
						// three. Example: "1234567.89" becomes "1,234,567.89" if the separator is
						// a comma. Requiring a digit before the position keeps a separator from
						// leading the string or following a minus sign.
						for (int position = text.Length - 1; position >= 0; position--)
						{
							grouped = text[position].ToString() + grouped;
							int distance = pointIndex - position;
							if (distance % 3 == 0 && distance > 0 && position > 0 && char.IsDigit(text[position - 1]))
							{
								grouped = StringTable.GetString(-319887928) + grouped;
							}
						}
						text = grouped;
					}
					// Same currency placement rule as the bridge's number formatting.
					if (currency != string.Empty)
					{
						if (currencyPosition == StringTable.GetString(-319944471))
						{
							text = currency + text;
						}
						else
						{
							text += currency;
						}
					}
					return FromString(text);
				}
				// Same percentage formatting as the bridge, but it reads the wrapped field's value
				// through GetFieldValue instead of the event target.
				if (name == StringTable.GetString(-320250018))
				{
					int decimals = args[0].ToInt32();
					args[1].ToInt32();
					string value = JavascriptAction.GetFieldValue(field);
					if (value == null || value.Length == 0)
					{
						value = StringTable.GetString(-319896977);
					}
					value = value.Replace(',', '.');
					double number = Convert.ToDouble(value, CultureInfo.InvariantCulture.NumberFormat);
					number *= 100d;
					string format = StringTable.GetString(-320253884) + decimals + StringTable.GetString(-320253879);
					return FromString(string.Format(CultureInfo.InvariantCulture, format, Math.Round(number, decimals)));
				}
				// Reformats a date value. The value regex supplies three numeric groups, and the
				// pattern regex splits the requested layout into three part tokens and two
				// separators.
				if (name == StringTable.GetString(-320249993))
				{
					string pattern = args[0].ToString();
					string value = JavascriptAction.GetFieldValue(field);
					if (value == null)
					{
						return FromString(string.Empty);
					}
					Regex valueRegex = new Regex(StringTable.GetString(-320253872));
					Match valueMatch = valueRegex.Match(value);
					string firstText = valueMatch.Groups[1].Value;
					string secondText = valueMatch.Groups[2].Value;
					string yearText = valueMatch.Groups[3].Value;
					// A value that does not match the value pattern leaves a group empty, and an
					// empty string is returned. An empty field value is handled the same way.
					if (firstText.Length == 0 || secondText.Length == 0 || yearText.Length == 0)
					{
						return FromString(string.Empty);
					}
					int firstNumber = int.Parse(firstText);
					int secondNumber = int.Parse(secondText);
					int year = int.Parse(yearText);
					// Two-digit years below 80 map to 2000–2079 and the rest to 1900–1999.
					// Example: 79 becomes 2079 and 80 becomes 1980. A four-digit year is kept as
					// is.
					if (year < 80)
					{
						year += 2000;
					}
					else if (year < 100)
					{
						year += 1900;
					}
					// The two-digit year comes from year % 100, so 2079 is stored as 79, while the
					// four-digit entry keeps the full year.
					Dictionary<string, string> parts = new Dictionary<string, string>();
					parts.Add(StringTable.GetString(-319901824), string.Format(StringTable.GetString(-320253828), firstNumber));
					parts.Add(StringTable.GetString(-320097446), string.Format(StringTable.GetString(-320253828), secondNumber));
					parts.Add(StringTable.GetString(-320253937), string.Format(StringTable.GetString(-320253828), year % 100));
					parts.Add(StringTable.GetString(-320253930), string.Format(StringTable.GetString(-320253925), year));
					Regex patternRegex = new Regex(StringTable.GetString(-320253906));
					Match patternMatch = patternRegex.Match(pattern);
					string firstPart = patternMatch.Groups[1].Value;
					string firstSeparator = patternMatch.Groups[2].Value;
					string secondPart = patternMatch.Groups[3].Value;
					string secondSeparator = patternMatch.Groups[4].Value;
					string thirdPart = patternMatch.Groups[5].Value;
					string result = string.Empty;
					// A pattern token that is not a key in parts contributes nothing, but the
					// separators around it are still copied. A pattern the regex cannot match
					// therefore yields an empty string.
					if (parts.ContainsKey(firstPart))
					{
						result += parts[firstPart];
					}
					result += firstSeparator;
					if (parts.ContainsKey(secondPart))
					{
						result += parts[secondPart];
					}
					result += secondSeparator;
					if (parts.ContainsKey(thirdPart))
					{
						result += parts[thirdPart];
					}
					return FromString(result);
				}
				if (name == StringTable.GetString(-320249981))
				{
					return FromString(JavascriptAction.GetFieldValue(field));
				}
				// An argument whose script type name equals the string-table entry clears the
				// field. Anything else is stored as its string form.
				if (name == StringTable.GetString(-320249965))
				{
					if (args[0].GetTypeName() == StringTable.GetString(-320253486))
					{
						field.Value = string.Empty;
					}
					else
					{
						field.Value = args[0].ToString();
					}
					return Undefined();
				}
				// Reads the font size from the field's default appearance.
				if (name == StringTable.GetString(-320250053))
				{
					return FromNumber(field.DefaultAppearance.FontSize);
				}
				if (name == StringTable.GetString(-320253752))
				{
					// UpdateAppearance is called after the size change so that the field's
					// appearance reflects the new font size.
					field.DefaultAppearance.FontSize = args[0].ToNumber();
					field.UpdateAppearance();
					return Undefined();
				}
				if (name == StringTable.GetString(-320253723))
				{
					// An alignment text that matches none of the three entries leaves the current
					// alignment unchanged.
					string alignment = args[0].ToString();
					if (alignment == StringTable.GetString(-319906226))
					{
						field.HorizontalAlignment = HorizontalAlignment.Center;
					}
					else if (alignment == StringTable.GetString(-319904630))
					{
						field.HorizontalAlignment = HorizontalAlignment.Left;
					}
					else if (alignment == StringTable.GetString(-319906870))
					{
						field.HorizontalAlignment = HorizontalAlignment.Right;
					}
					return Undefined();
				}
				if (name == StringTable.GetString(-320253711))
				{
					// The argument is converted with the script engine's boolean rules before it
					// is assigned.
					field.ReadOnly = args[0].ToBoolean();
					return Undefined();
				}
				if (name == StringTable.GetString(-320253810))
				{
					// Display code 1 clears Hidden and NoView and sets Print, and code 4 clears
					// Print. Code 2 sets Hidden and code 3 sets NoView. Other codes change
					// nothing.
					switch ((int)args[0].ToNumber())
					{
						case 2:
							field.Flags |= AnnotationFlags.Hidden;
							break;
						case 4:
							field.Flags &= ~AnnotationFlags.Print;
							break;
						case 3:
							field.Flags |= AnnotationFlags.NoView;
							break;
						case 1:
							field.Flags &= ~(AnnotationFlags.Hidden | AnnotationFlags.NoView);
							field.Flags |= AnnotationFlags.Print;
							break;
					}
					return Undefined();
				}
				// Always reports 0, whatever the field.
				if (name == StringTable.GetString(-320253796))
				{
					return FromNumber(0d);
				}
				if (name == StringTable.GetString(-320253784))
				{
					// The number passes through long before the unchecked cast to int, so values
					// above int range wrap. 4294901760 (0xFFFF0000) becomes -65536, the same value
					// Color.Red.ToArgb() produces above.
					System.Drawing.Color color = System.Drawing.Color.FromArgb(unchecked((int)(long)args[0].ToNumber()));
					// A fully transparent color hides the field. The color is still assigned
					// afterwards, its components copied into the unqualified Color type.
					if (color.A == 0)
					{
						field.Flags |= AnnotationFlags.Hidden;
					}
					field.Color = Color.FromArgb(color.A, color.R, color.G, color.B);
				}
				// Every name not matched above, including setters that fall through, ends here
				// with undefined.
				return Undefined();
			}
		}
	}
}
