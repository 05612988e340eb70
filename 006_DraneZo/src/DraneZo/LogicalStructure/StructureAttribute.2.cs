/*
 * Holds one typed value of a structure attribute and moves it between a document object and typed
 * getters and setters. The constructor first checks the key against a fixed table to decide which
 * value kinds it accepts (name, string, number, name array, number array), and also the required
 * array length. It then fills the first accepted kind that the document object can supply. Getters
 * return null for kinds the key does not accept. Setters check the kind, the key and the length
 * before storing. IsInitializedValue and ToString report whichever slot is filled.
 */
using DraneZo.Tagged;
using System;

namespace DraneZo.LogicalStructure
{
	public class StructureAttribute
	{
		private readonly AttributeKey key;

		/// <summary>
		/// The kind flags are fixed in the constructor and checked by every getter and setter. A
		/// key may accept more than one kind: Width takes a name or a number, and BorderThickness
		/// takes a number or a number array.
		/// </summary>
		private readonly bool isName;

		private readonly bool isString;

		private readonly bool isNumber;

		private readonly bool isArray;

		private readonly bool isArrayNumber;

		/// <summary>
		/// This is the element count the array setters require. The default of -1, which is also
		/// set for ColumnGap, ColumnWidths and Headers, turns the length check off because the
		/// setters test arrayLength &gt; 0.
		/// </summary>
		private readonly int arrayLength = -1;

		/// <summary>
		/// These are the value slots. After the constructor or a setter that calls ClearValues, at
		/// most one of them is non-null.
		/// </summary>
		private AttributeName nameValue;

		private string stringValue;

		private double? numberValue;

		private AttributeName[] arrayValue;

		private double?[] arrayNumberValue;

		public AttributeKey Key
		{
			get
			{
				return key;
			}
		}

		internal StructureAttribute(AttributeKey attributeKey, IDocumentObject valueObject)
		{
			key = attributeKey;
			// Every slot starts empty, so a missing or unreadable value object leaves the
			// attribute uninitialized rather than partly filled.
			ClearValues();
			// Keys are compared by reference through the (object) casts. Only the shared static
			// AttributeKey instances match; an equal but distinct instance falls through to the
			// final branch.
			if ((object)attributeKey == AttributeKey.Placement)
			{
				isName = true;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.WritingMode)
			{
				isName = true;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.BackgroundColor || (object)attributeKey == AttributeKey.BorderColor || (object)attributeKey == AttributeKey.Color || (object)attributeKey == AttributeKey.TextDecorationColor)
			{
				isName = false;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = true;
				arrayLength = 3;
			}
			else if ((object)attributeKey == AttributeKey.BorderStyle || (object)attributeKey == AttributeKey.TBorderStyle)
			{
				isName = true;
				isString = false;
				isNumber = false;
				isArray = true;
				isArrayNumber = false;
				arrayLength = 4;
			}
			else if ((object)attributeKey == AttributeKey.BorderThickness)
			{
				isName = false;
				isString = false;
				isNumber = true;
				isArray = false;
				isArrayNumber = true;
				arrayLength = 4;
			}
			else if ((object)attributeKey == AttributeKey.Padding || (object)attributeKey == AttributeKey.TPadding)
			{
				isName = false;
				isString = false;
				isNumber = true;
				isArray = false;
				isArrayNumber = true;
				arrayLength = 4;
			}
			else if ((object)attributeKey == AttributeKey.SpaceBefore || (object)attributeKey == AttributeKey.SpaceAfter || (object)attributeKey == AttributeKey.StartIndent || (object)attributeKey == AttributeKey.EndIndent || (object)attributeKey == AttributeKey.TextIndent)
			{
				isName = false;
				isString = false;
				isNumber = true;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.TextAlign)
			{
				isName = true;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.BBox)
			{
				isName = false;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = true;
				arrayLength = 4;
			}
			else if ((object)attributeKey == AttributeKey.Width)
			{
				isName = true;
				isString = false;
				isNumber = true;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.Height)
			{
				isName = true;
				isString = false;
				isNumber = true;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.BlockAlign)
			{
				isName = true;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.InlineAlign)
			{
				isName = true;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.BaselineShift)
			{
				isName = false;
				isString = false;
				isNumber = true;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.LineHeight)
			{
				isName = true;
				isString = false;
				isNumber = true;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.TextDecorationThickness)
			{
				isName = false;
				isString = false;
				isNumber = true;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.TextDecorationType)
			{
				isName = true;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.RubyAlign)
			{
				isName = true;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.RubyPosition)
			{
				isName = true;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.GlyphOrientationVertical)
			{
				isName = true;
				isString = false;
				isNumber = true;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.ColumnCount)
			{
				isName = false;
				isString = false;
				isNumber = true;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.ColumnGap || (object)attributeKey == AttributeKey.ColumnWidths)
			{
				isName = false;
				isString = false;
				isNumber = true;
				isArray = false;
				isArrayNumber = true;
				arrayLength = -1;
			}
			else if ((object)attributeKey == AttributeKey.ListNumbering)
			{
				isName = true;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.Role)
			{
				isName = true;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.Checked)
			{
				isName = true;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.Desc)
			{
				isName = false;
				isString = true;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.RowSpan || (object)attributeKey == AttributeKey.ColSpan)
			{
				isName = false;
				isString = false;
				isNumber = true;
				isArray = false;
				isArrayNumber = false;
			}
			else if ((object)attributeKey == AttributeKey.Headers)
			{
				isName = false;
				isString = false;
				isNumber = true;
				isArray = false;
				isArrayNumber = true;
				arrayLength = -1;
			}
			else if ((object)attributeKey == AttributeKey.Scope)
			{
				isName = true;
				isString = false;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			else
			{
				// Summary is the last key handled. Any key not matched above throws here, before
				// the value object is read.
				if ((object)attributeKey != AttributeKey.Summary)
				{
					throw new NotImplementedException($"Attribute key '{attributeKey.Key}' not implemented");
				}
				isName = false;
				isString = true;
				isNumber = false;
				isArray = false;
				isArrayNumber = false;
			}
			// A null value object gives an empty attribute, which is what
			// StructureAttributes.GetAttribute passes when the key is absent.
			if (valueObject == null)
			{
				return;
			}
			// Kinds are tried in a fixed order (name, string, number, name array, number array),
			// and the first accessor that returns non-null wins. For Width, a name value is
			// therefore taken before a number.
			if (isName)
			{
				ITextBlock nameObject = valueObject.GetAttributes();
				if (nameObject != null)
				{
					// The name is tied to this key, so later calls to SetNameValue and
					// SetArrayValue can compare keys.
					nameValue = AttributeName.FromNameAttributeKey(ValueConverter4.fjsx(nameObject, null), attributeKey);
					return;
				}
			}
			if (isString)
			{
				IDocumentNode stringObject = valueObject.GetAction();
				if (stringObject != null)
				{
					stringValue = ValueConverter4.fjsx(stringObject, null);
					return;
				}
			}
			if (isNumber)
			{
				INumericValue numberObject = valueObject.GetSource();
				if (numberObject != null)
				{
					numberValue = numberObject.__nc57dc61ffcc610a8b2ababbb();
					return;
				}
			}
			if (isArray)
			{
				IItemList3 names = valueObject.GetLayout();
				if (names != null)
				{
					// Each element becomes an AttributeName under the same key. The count is taken
					// from the document, and arrayLength is not checked here.
					arrayValue = new AttributeName[names.GetCount()];
					for (int i = 0; i < names.GetCount(); i++)
					{
						AttributeName attributeName = AttributeName.FromNameAttributeKey(ValueConverter4.fjsx(names[i], null), attributeKey);
						arrayValue[i] = attributeName;
					}
					return;
				}
			}
			if (!isArrayNumber)
			{
				return;
			}
			IItemList3 numbers = valueObject.GetLayout();
			if (numbers == null)
			{
				return;
			}
			// Positions are kept: an element with no numeric source is stored as null, so [1, x,
			// 3] reads as {1, null, 3}.
			arrayNumberValue = new double?[numbers.GetCount()];
			for (int j = 0; j < numbers.GetCount(); j++)
			{
				INumericValue numberItem = numbers[j].GetSource();
				if (numberItem != null)
				{
					arrayNumberValue[j] = numberItem.__nc57dc61ffcc610a8b2ababbb();
				}
				else
				{
					arrayNumberValue[j] = null;
				}
			}
		}

		/// <summary>
		/// Returns null both when the key does not accept names and when no name is stored. The
		/// other getters follow the same two-step rule.
		/// </summary>
		public AttributeName GetNameValue()
		{
			if (!isName)
			{
				return null;
			}
			if (nameValue == null)
			{
				return null;
			}
			return nameValue;
		}

		public string GetStringValue()
		{
			if (!isString)
			{
				return null;
			}
			if (stringValue == null)
			{
				return null;
			}
			return stringValue;
		}

		public double? GetNumberValue()
		{
			if (!isNumber)
			{
				return null;
			}
			if (!numberValue.HasValue)
			{
				return null;
			}
			return numberValue.Value;
		}

		public AttributeName[] GetArrayValue()
		{
			if (!isArray)
			{
				return null;
			}
			if (arrayValue == null)
			{
				return null;
			}
			return arrayValue;
		}

		public double?[] GetArrayNumberValue()
		{
			double?[] result = default(double?[]);
			if (!isArrayNumber)
			{
				return null;
			}
			if (arrayNumberValue == null)
			{
				return null;
			}
			result = arrayNumberValue;
			return result;
		}

		/// <summary>
		/// The name must carry this attribute's own key. Both checks run before ClearValues, so a
		/// rejected call leaves the previous value untouched.
		/// </summary>
		public void SetNameValue(AttributeName name)
		{
			if (!isName)
			{
				throw new TaggedException(ExceptionMessages.dirb, key.Key, name.Name);
			}
			if (name.AttributeKey.Key != key.Key)
			{
				throw new TaggedException(ExceptionMessages.dirb, key.Key, name.Name);
			}
			ClearValues();
			nameValue = name;
		}

		/// <summary>
		/// Only keys flagged as strings (Desc, Summary) accept this. ClearValues is not called
		/// here.
		/// </summary>
		public void SetStringValue(string value)
		{
			if (!isString)
			{
				throw new TaggedException(ExceptionMessages.dirb, key.Key, "String");
			}
			stringValue = value;
		}

		public void SetNumberValue(double number)
		{
			if (!isNumber)
			{
				throw new TaggedException(ExceptionMessages.dirb, key.Key, "Number");
			}
			ClearValues();
			numberValue = number;
		}

		/// <summary>
		/// The length is checked first; for BorderStyle, exactly 4 names are required. Then every
		/// element's key is compared with this key. Only after both checks pass are the slots
		/// cleared and the array stored.
		/// </summary>
		public void SetArrayValue(AttributeName[] array)
		{
			if (!isArray)
			{
				throw new TaggedException(ExceptionMessages.dirb, key.Key, "Array");
			}
			if (arrayLength > 0 && arrayLength != array.Length)
			{
				throw new TaggedException(ExceptionMessages.dirc, new string[1] { arrayLength.ToString() });
			}
			AttributeName[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				AttributeName attributeName = array2[i];
				if (attributeName.AttributeKey.Key != key.Key)
				{
					throw new TaggedException(ExceptionMessages.dirb, key.Key, attributeName.Name);
				}
			}
			ClearValues();
			arrayValue = array;
		}

		/// <summary>
		/// When arrayLength is 3 (colors) or 4, the array must match that length exactly. Null
		/// entries are allowed and are written out as PDF null by StructureAttributes.SetAttribute.
		/// </summary>
		public void SetArrayNumberValue(double?[] arrayNumber)
		{
			if (!isArrayNumber)
			{
				throw new TaggedException(ExceptionMessages.dirb, key.Key, "Array");
			}
			if (arrayLength > 0 && arrayLength != arrayNumber.Length)
			{
				throw new TaggedException(ExceptionMessages.dirc, new string[1] { arrayLength.ToString() });
			}
			ClearValues();
			arrayNumberValue = arrayNumber;
		}

		/// <summary>
		/// Each channel is scaled from 0–255 into 0–1. For example, RGB(255, 128, 0) becomes {1.0,
		/// ~0.502, 0.0}. The result goes through SetArrayNumberValue, so the key must accept number
		/// arrays of length 3.
		/// </summary>
		public void SetColorValue(Color color)
		{
			System.Drawing.Color color2 = color.ToRgb();
			double num = ((double)color2.R / 255.0);
			double num2 = ((double)color2.G / 255.0);
			double num3 = ((double)(int)color2.B / 255.0);
			double?[] arrayNumber = new double?[3] { num, num2, num3 };
			SetArrayNumberValue(arrayNumber);
		}

		/// <summary>
		/// Corners are stored as lower-left x, lower-left y, upper-right x, upper-right y. These
		/// four values match the length of 4 required for BBox.
		/// </summary>
		public void SetRectangleValue(Rectangle rectangle)
		{
			double? llx = rectangle.LLX;
			double? lly = rectangle.LLY;
			double? urx = rectangle.URX;
			double? ury = rectangle.URY;
			double?[] arrayNumber = new double?[4] { llx, lly, urx, ury };
			SetArrayNumberValue(arrayNumber);
		}

		/// <summary>
		/// True when any slot of an accepted kind holds a value. StructureAttributes.SetAttribute
		/// refuses attributes for which this is false.
		/// </summary>
		public bool IsInitializedValue
		{
			get
			{
				if (isName && nameValue != null)
				{
					return true;
				}
				if (isString && stringValue != null)
				{
					return true;
				}
				if (isNumber && numberValue.HasValue)
				{
					return true;
				}
				if (isArray && arrayValue != null)
				{
					return true;
				}
				if (isArrayNumber && arrayNumberValue != null)
				{
					return true;
				}
				return false;
			}
		}

		private void ClearValues()
		{
			nameValue = null;
			stringValue = null;
			numberValue = null;
			arrayValue = null;
			arrayNumberValue = null;
		}

		/// <summary>
		/// Uses the same kind order as the constructor. Array elements are each followed by a
		/// space, so {1, 0, 0.5} gives "1 0 0.5 " with a trailing space. A null number prints as
		/// nothing. An empty attribute gives an empty string.
		/// </summary>
		public override string ToString()
		{
			AttributeName nameValue = GetNameValue();
			if (nameValue != null)
			{
				return nameValue.Name;
			}
			string stringValue = GetStringValue();
			if (stringValue != null)
			{
				return stringValue;
			}
			double? numberValue = GetNumberValue();
			if (numberValue.HasValue)
			{
				return numberValue.ToString();
			}
			AttributeName[] arrayValue = GetArrayValue();
			if (arrayValue != null)
			{
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				AttributeName[] array = arrayValue;
				for (int i = 0; i < array.Length; i++)
				{
					AttributeName attributeName = array[i];
					stringBuilder.Append(attributeName.Name);
					stringBuilder.Append(' ');
				}
				return stringBuilder.ToString();
			}
			double?[] arrayNumberValue = GetArrayNumberValue();
			if (arrayNumberValue != null)
			{
				System.Text.StringBuilder stringBuilder2 = new System.Text.StringBuilder();
				double?[] array2 = arrayNumberValue;
				foreach (double? value in array2)
				{
					stringBuilder2.Append(value);
					stringBuilder2.Append(' ');
				}
				return stringBuilder2.ToString();
			}
			return string.Empty;
		}
	}
}
