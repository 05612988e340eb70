/*
 * Represents one number format entry of a measure as a dictionary, exposing a unit label, a
 * conversion factor, a fraction style, precision, denominator, separators and surrounding text as
 * typed properties. Getters fall back to fixed defaults when the dictionary or the key is missing:
 * 1 for the factor, ShowAsDecimal for the style, 100 for precision, 16 for the denominator, false
 * for forcing and null for strings. WriteXml and ReadXml exchange four of these values as
 * attributes of an element that the caller has already opened. Fraction styles travel through XML
 * as enum names and are mapped back by ParseFractionStyle.
 */
using System.Globalization;
using System.Xml;

namespace DraneZo.Annotations
{
	public partial class Measure
	{
		///<summary>Represents formatting information for displaying a measure annotation</summary>
		public class NumberFormat
		{
			#region private
			/// <summary>
			/// Returns null when the dictionary is missing or the key is absent; otherwise it
			/// returns the entry's extracted string.
			/// </summary>
			private string GetStringValue(string key)
			{
				string result = null;
				if (GetValueMap() != null)
				{
					if (GetValueMap().ContainsKey(key))
						result = (string)GetValueMap()[key].ToStringObject().ExtractString();
				}

				return result;
			}

			/// <summary>
			/// Wraps an existing entry dictionary, for example one taken from a format list,
			/// without changing it.
			/// </summary>
			internal NumberFormat(IObjectDictionary format)
			{
				formatDictionary = format;
			}
			#endregion private

			#region Public

			private IObjectDictionary formatDictionary;
			///<summary>Create Format item</summary>
			public NumberFormat(Measure measure)
			{
				// A new dictionary is created against the measure's dictionary, and a name entry
				// is set so that a fresh format carries it before any property is assigned.
				formatDictionary = new PdfDictionaryObject(measure.GetValueMap());
				formatDictionary.SetValue(StringTable2.GetString2(-1499676679), new PdfName(StringTable2.GetString2(-1500248283)));
			}

			internal IObjectDictionary GetValueMap() => formatDictionary;

			///<summary>Represents the unit label associated with this format</summary>
			public string UnitLabel
			{
				get
				{
					 // Returns null unless the key is present and its value converts to a string
					 // object.
					 string result = null;
					 if (formatDictionary != null)
					 {
					 	if (formatDictionary.ContainsKey(StringTable2.GetString2(-1499532395)))
					 	{
					 		var val = formatDictionary[StringTable2.GetString2(-1499532395)];
					 		if (val.ToStringObject() != null)
					 			result = (string)val.ToStringObject().ExtractString();
					 	}
					 }
					 return result;
				}
				set
				{
					// When there is no dictionary, the assignment is silently dropped rather than
					// thrown.
					if (formatDictionary != null)
						formatDictionary.SetValue(StringTable2.GetString2(-1499532395), new AlternateTextObject(formatDictionary, value));
				}
			}

			///<summary>Represents a real number that shall be multiplied with the decimal quantity in default user space units to obtain the value in this unit.</summary>
			public double ConvresionFactor
			{
				get
				{
					// An absent or non-numeric entry leaves the result at 1.
					double result = 1;
					if (GetValueMap() != null)
					{
						if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499532283)) && GetValueMap()[StringTable2.GetString2(-1499532283)].ToNumber() != null)
							result = (double)GetValueMap()[StringTable2.GetString2(-1499532283)].ToNumber().ToDouble();
					}
					return result;
				}
				set => GetValueMap().SetValue(StringTable2.GetString2(-1499532283), new PdfNumberObject(value));
			}

			/// <summary>
			/// Matches the exact, case-sensitive enum names that WriteXml produces, so "Truncate"
			/// gives Truncate, while "truncate", null or any unknown text falls back to Round.
			/// </summary>
			internal FractionStyle ParseFractionStyle(string value)
			{
				if (value == FractionStyle.ShowAsFraction.ToString())
					return FractionStyle.ShowAsFraction;

				if (value == FractionStyle.Round.ToString())
					return FractionStyle.Round;

				if (value == FractionStyle.ShowAsDecimal.ToString())
					return FractionStyle.ShowAsDecimal;

				if (value == FractionStyle.Truncate.ToString())
					return FractionStyle.Truncate;

				return FractionStyle.Round;
			}

			///<summary>Represents the fraction display function. </summary>
			public FractionStyle FractionDisplayment
			{
				get
				{
					// ShowAsDecimal is returned when the key is absent, the entry has no name, or
					// the name matches none of the three compared strings.
					FractionStyle result = FractionStyle.ShowAsDecimal;
					if (GetValueMap() != null)
					{
						if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499532235)))
						{
							INamedValue name = (INamedValue)GetValueMap()[StringTable2.GetString2(-1499532235)].GetChildren2();
							if (name != null)
							{
								string text = name.ToString();
								if (text == StringTable2.GetString2(-1499532235))
									result = FractionStyle.ShowAsFraction;
								else if (text == StringTable2.GetString2(-1499707980))
									result = FractionStyle.Round;
								else if (text == StringTable2.GetString2(-1499532387))
									result = FractionStyle.Truncate;
							}
						}
					}
					return result;
				}
				set
				{
					// The initial name is kept only for ShowAsDecimal, because the switch
					// overwrites it for the other three styles.
					var name = StringTable2.GetString2(-1499685331);
					switch (value)
					{
						case FractionStyle.Round:
							name = StringTable2.GetString2(-1499707980);
							break;
						case FractionStyle.ShowAsFraction:
							name = StringTable2.GetString2(-1499532235);
							break;
						case FractionStyle.Truncate:
							name = StringTable2.GetString2(-1499532387);
							break;
					}

					GetValueMap().SetValue(StringTable2.GetString2(-1499532235), new PdfName(name));
				}
			}

			///<summary>Represents a number to which a fractional result will be rounded.</summary>
			public int Precision
			{
				get
				{
					// 100 is returned when the key is absent or its value is not a number.
					int result = 100;
					if (GetValueMap() != null)
					{
						if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499685331)))
						{
							IntegerValue2 value = (IntegerValue2)GetValueMap()[StringTable2.GetString2(-1499685331)].ToNumber();
							if (value != null)
								result = (int)value.ToInt32();
						}
					}

					return result;
				}
				set => GetValueMap().SetValue(StringTable2.GetString2(-1499685331), new PdfNumberObject(value));
			}

			///<summary>Represents the denominator used for a fractional display</summary>
			public int Denominator
			{
				get
				{
					// 16 is returned when the key is absent or its value is not a number.
					int result = 16;
					if (GetValueMap() != null)
					{
						if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499685331)))
						{
							IntegerValue2 value = (IntegerValue2)GetValueMap()[StringTable2.GetString2(-1499685331)].ToNumber();
							if (value != null)
								result = (int)value.ToInt32();
						}
					}

					return result;
				}
				set => GetValueMap().SetValue(StringTable2.GetString2(-1499685331), new PdfNumberObject(value));
			}

			///<summary>Represents a boolean value that shall be used to indicate whether a fractional display shall be forced to use Denominator as the denominator even if an integer numerator results. </summary>
			public bool ForceDenominator
			{
				get
				{
					// False is returned when the key is absent or its value yields no toggle.
					bool result = false;
					if (GetValueMap() != null)
					{
						if (GetValueMap().ContainsKey(StringTable2.GetString2(-1500248362)))
						{
							IToggleable3 value = (IToggleable3)GetValueMap()[StringTable2.GetString2(-1500248362)].GetMeta();
							if (value != null)
								result = (bool)value.ToBoolean();
						}
					}
					return result;
				}
				set => GetValueMap().SetValue(StringTable2.GetString2(-1500248362), new BooleanValue(value));
			}

			/// <summary>
			/// Like the three string properties after it, the getter returns null when the key is
			/// absent, and the setter wraps the text in a new text object stored under its key.
			/// </summary>
			public string ThousandsSeparator
			{
				get => GetStringValue(StringTable2.GetString2(-1500211802));
				set => GetValueMap().SetValue(StringTable2.GetString2(-1500211802), new AlternateTextObject(GetValueMap(), value));
			}

			public string FractionSeparator
			{
				get => GetStringValue(StringTable2.GetString2(-1499510193));
				set => GetValueMap().SetValue(StringTable2.GetString2(-1499510193), new AlternateTextObject(GetValueMap(), value));
			}

			public string BeforeText
			{
				get => GetStringValue(StringTable2.GetString2(-1500248383));
				set => GetValueMap().SetValue(StringTable2.GetString2(-1500248383), new AlternateTextObject(GetValueMap(), value));
			}

			public string AfterText
			{
				get => GetStringValue(StringTable2.GetString2(-1500212413));
				set => GetValueMap().SetValue(StringTable2.GetString2(-1500212413), new AlternateTextObject(GetValueMap(), value));
			}

			/// <summary>
			/// Writes an attribute only when its key is present, so values that merely come from
			/// defaults are not emitted.
			/// </summary>
			internal void WriteXml(System.Xml.XmlWriter writer)
			{
				if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499532395)))
					writer.WriteAttributeString(StringTable2.GetString2(-1500248328), UnitLabel);

				// The invariant culture writes 0.5 as "0.5" under every thread culture; ReadXml
				// parses it with the same culture, so the value round-trips.
				if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499532283)))
					writer.WriteAttributeString(StringTable2.GetString2(-1500248341), ConvresionFactor.ToString(CultureInfo.InvariantCulture));

				if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499532235)))
					writer.WriteAttributeString(StringTable2.GetString2(-1500248429), FractionDisplayment.ToString());

				if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499510193)))
					writer.WriteAttributeString(StringTable2.GetString2(-1500248388), FractionSeparator);
			}

			/// <summary>
			/// Each attribute is applied only if present, so absent attributes leave the new
			/// format's entries unset. A malformed conversion factor makes double.Parse throw
			/// FormatException.
			/// </summary>
			internal void ReadXml(System.Xml.XmlReader reader)
			{
				if (reader.MoveToAttribute(StringTable2.GetString2(-1500248328)))
					UnitLabel = reader.GetAttribute(StringTable2.GetString2(-1500248328));

				if (reader.MoveToAttribute(StringTable2.GetString2(-1500248341)))
					ConvresionFactor = double.Parse(reader.GetAttribute(StringTable2.GetString2(-1500248341)), CultureInfo.InvariantCulture);

				if (reader.MoveToAttribute(StringTable2.GetString2(-1500248429)))
					FractionDisplayment = ParseFractionStyle(reader.GetAttribute(StringTable2.GetString2(-1500248429)));

				if (reader.MoveToAttribute(StringTable2.GetString2(-1500248388)))
					FractionSeparator = reader.GetAttribute(StringTable2.GetString2(-1500248388));
			}

			///<summary>Represents the style of fractional display</summary>
			public enum FractionStyle
			{
				/// <summary>
				/// Zero makes ShowAsDecimal the default value of FractionStyle.
				/// </summary>
				ShowAsDecimal = 0,
				ShowAsFraction = 1,
				Round = 2,
				Truncate = 3,
			}

			#endregion public
		}
	}
}
