/*
 * Serializes a list of field descriptors to one XML string: fixed opening text, then one block per
 * field in list order, then fixed closing text.
 */
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml;

internal sealed class XmlSerializableList : List<FieldDescriptor>
{
	/// <summary>
	/// Builds the XML by hand; names, values and defaults are appended XML-escaped, while numbers and
	/// flags go through XmlConvert for invariant formatting.
	/// </summary>
	public string ToXmlString()
	{
		FieldDescriptor field = null;
		StringBuilder stringBuilder = new StringBuilder(StringTable.GetString(244286842));
		stringBuilder.Append(StringTable.GetString(244286743));
		// The using block disposes the enumerator even if a getter throws.
		using (List<FieldDescriptor>.Enumerator enumerator = GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				field = enumerator.Current;
				stringBuilder.Append(StringTable.GetString(244286890));
				// Name, value and default are emitted only when non-null, so a null leaves the
				// element out while an empty string still writes it.
				if (field.GetName() != null)
				{
					stringBuilder.Append(StringTable.GetString(244286899) + SecurityElement.Escape(field.GetName()) + StringTable.GetString(244287065));
				}
				// The field type goes out as its integer value.
				stringBuilder.Append(StringTable.GetString(244287076) + XmlConvert.ToString((int)field.GetFieldType()) + StringTable.GetString(244286982));
				if (field.GetValue() != null)
				{
					stringBuilder.Append(StringTable.GetString(244287009) + SecurityElement.Escape(field.GetValue()) + StringTable.GetString(244287026));
				}
				// The required flag, error code and max length are always written; XmlConvert
				// renders the flag as true or false.
				stringBuilder.Append(StringTable.GetString(244287180) + XmlConvert.ToString(field.IsRequired()) + StringTable.GetString(244287190));
				stringBuilder.Append(StringTable.GetString(244287225) + XmlConvert.ToString(field.GetRequiredErrorCode()) + StringTable.GetString(244287118));
				stringBuilder.Append(StringTable.GetString(244287132) + XmlConvert.ToString(field.GetMaxLength()) + StringTable.GetString(244287143));
				if (field.GetDefaultValue() != null)
				{
					stringBuilder.Append(StringTable.GetString(244287311) + SecurityElement.Escape(field.GetDefaultValue()) + StringTable.GetString(244287324));
				}
				stringBuilder.Append(StringTable.GetString(244287330));
				stringBuilder.Append(StringTable.GetString(244287243));
			}
		}
		stringBuilder.Append(StringTable.GetString(244287249));
		return stringBuilder.ToString();
	}
}
