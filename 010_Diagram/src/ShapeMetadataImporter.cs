/*
 * Copies metadata from the direct children of a parsed tree node into document properties and
 * custom properties. Both Apply methods walk the children in order, act only on element nodes, and
 * take each element's local name as the key and its inner text as the value. Custom property names
 * are decoded from the _xHHHH_ escape form, and the element's type attribute selects the value
 * kind. StripMarkup is a standalone string helper.
 */
using System;
using System.Text;
using Aspose.Diagram;

internal sealed class ShapeMetadataImporter
{
	/// <summary>
	/// Each known local name sets one property, and unknown names are ignored. When a name repeats,
	/// the last element wins.
	/// </summary>
	public static void ApplyDocumentProperties(TreeNode2 root, DocumentProperties properties)
	{
		TreeNode2 node = root.GetFirstChild();
		while (node != null)
		{
			if (node.NodeKind == XmlNodeType.Element)
			{
				// Every element child is cast to AttributeNode, so an element node of another type
				// throws.
				AttributeNode attribute = (AttributeNode) node;
				string value = attribute.GetInnerText();
				string localName = attribute.LocalName;
				string name;
				if ((name = localName) != null)
				{
					if (name == StringTable.GetString2(-231440167))
					{
						properties.Subject = value;
					}
					else if (name == StringTable.GetString2(-231468250))
					{
						properties.Manager = value;
					}
					else if (name == StringTable.GetString2(-231440244))
					{
						properties.Keywords = value;
					}
					else if (name == StringTable.GetString2(-231412947))
					{
						properties.Desc = value;
					}
					else if (name == StringTable.GetString2(-231440195))
					{
						properties.Category = value;
					}
					else if (name == StringTable.GetString2(-231440345))
					{
						properties.Manager = value;
					}
					else if (name == StringTable.GetString2(-231420863))
					{
						properties.Company = value;
					}
				}
			}

			node = node.GetNextSibling();
		}
	}

	/// <summary>
	/// Removes every occurrence of four fixed substrings, one Replace pass each, in this order.
	/// </summary>
	public static string StripMarkup(string text)
	{
		return text.Replace(StringTable.GetString2(-231468283), string.Empty)
			.Replace(StringTable.GetString2(-231431227), string.Empty)
			.Replace(StringTable.GetString2(-231468259), string.Empty)
			.Replace(StringTable.GetString2(-231421870), string.Empty);
	}

	[ConditionalWrite(true)]
	public static void ApplyCustomProperties(TreeNode2 root, CustomPropCollection customProps)
	{
		TreeNode2 node = root.GetFirstChild();
		while (node != null)
		{
			if (node.NodeKind == XmlNodeType.Element)
			{
				AttributeNode attribute = (AttributeNode) node;
				string type = attribute.GetValue(StringTable.GetString2(-231468267));
				AddCustomProperty(attribute.LocalName, attribute.GetInnerText(), type, customProps);
			}

			node = node.GetNextSibling();
		}
	}

	[ConditionalWrite(true)]
	private static void AddCustomProperty(string name, string value, string type, CustomPropCollection customProps)
	{
		name = DecodeName(name);
		string kind;
		if ((kind = type) != null)
		{
			if (kind == StringTable.GetString2(-231468067))
			{
				CustomProp prop = new CustomProp();
				prop.Name = name;
				prop.CustomValue.ValueString = value;
				customProps.Add(prop);
			}
			else
			{
				if (kind == StringTable.GetString2(-231468087))
				{
					CustomProp prop = new CustomProp();
					prop.Name = name;
					prop.CustomValue.ValueNumber = DataConversionHelper.ParseInvariantDouble(value);
					customProps.Add(prop);
				}
				else
				{
					if (kind == StringTable.GetString2(-231468037))
					{
						CustomProp prop = new CustomProp();
						prop.Name = name;
						// Equals is an exact, case-sensitive match with one fixed string; any
						// other text gives false.
						prop.CustomValue.ValueBool = value.Equals(StringTable.GetString2(-231419467));
						customProps.Add(prop);
					}
					else
					{
						if (kind == StringTable.GetString2(-231468055))
						{
							CustomProp prop = new CustomProp();
							prop.Name = name;
							prop.CustomValue.ValueDate = DiagramValueConverter.ParseUtcDate(value);
							customProps.Add(prop);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Each _xHHHH_ sequence with four hex digits becomes the character with that code, so
	/// "Due_x0020_Date" gives "Due Date". An underscore without a valid sequence is copied as is.
	/// </summary>
	private static string DecodeName(string name)
	{
		StringBuilder result = new StringBuilder();
		// A name that starts with the fixed prefix loses its first two characters before decoding.
		if (name.StartsWith(StringTable.GetString2(-231467817)))
		{
			name = name.Substring(2);
		}

		int length = name.Length;
		for (int index = 0; index < length; index++)
		{
			char current = name[index];
			// The check index + 6 < length keeps the closing underscore inside the string before
			// any digit is read.
			if ((current == '_') && ((index + 6) < length) && (name[index + 1] == 'x') && (name[index + 6] == '_'))
			{
				bool isHex = true;
				StringBuilder hex = new StringBuilder();
				for (int position = index + 2; position < (index + 6); position++)
				{
					char digit = name[position];
					if (!IsHexDigit(digit))
					{
						isHex = false;
						break;
					}
					else
					{
						hex.Append(name[position]);
					}
				}

				if (isHex)
				{
					// Four hex digits give at most 0xFFFF, so the cast to char keeps every bit.
					int code = Convert.ToInt32(hex.ToString(), 16);
					char decoded = (char) code;
					result.Append(decoded);
					// Together with the loop's increment, this skips all seven characters of the
					// sequence.
					index += 6;
				}
				else
				{
					result.Append(current);
				}
			}
			else
			{
				result.Append(current);
			}
		}

		return result.ToString();
	}

	private static bool IsHexDigit(char value)
	{
		if ((((value >= '0') && (value <= '9')) || (((value >= 'a') && (value <= 'f')) || ((value >= 'A') && (value <= 'F')))))
		{
			return true;
		}

		return false;
	}
}
