using System.Collections.Generic;
using System.Xml;
using System.Text;

internal sealed class EntryCollection13 : List<LedgerEntry>
{
	public string ToXmlFragment()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(
			StringDecoder2.GetString(1580589271)
            );
		stringBuilder.Append(StringDecoder2.GetString(1580589194));
		foreach (LedgerEntry current in this)
		{
			stringBuilder.Append(StringDecoder2.GetString(1580589831));
			// Label, description and note appear only when non-null; the flag, ids and amount are
			// always written.
			bool hasLabel = current.GetLabel() != null;
			if (hasLabel)
			{
				// Text values are XML-escaped, while the non-string values go through XmlConvert
				// for invariant formatting.
				stringBuilder.Append(StringDecoder2.GetString(1580589870) + System.Security.SecurityElement.Escape(current.GetLabel()) + StringDecoder2.GetString(1580589872));
			}
			stringBuilder.Append(StringDecoder2.GetString(1580590037) + XmlConvert.ToString(current.GetIsActive()) + StringDecoder2.GetString(1580590075));
			bool hasDescription = current.GetDescription() != null;
			if (hasDescription)
			{
				stringBuilder.Append(StringDecoder2.GetString(1580589976) + System.Security.SecurityElement.Escape(current.GetDescription()) + StringDecoder2.GetString(1580589999));
			}
			stringBuilder.Append(StringDecoder2.GetString(1580590013) + XmlConvert.ToString(current.GetSecondId()) + StringDecoder2.GetString(1580589643));
			stringBuilder.Append(StringDecoder2.GetString(1580589648) + XmlConvert.ToString(current.GetAmount()) + StringDecoder2.GetString(1580589667));
			stringBuilder.Append(StringDecoder2.GetString(1580589581) + XmlConvert.ToString(current.GetFirstId()) + StringDecoder2.GetString(1580589594));
			bool hasNote = current.GetNote() != null;
			if (hasNote)
			{
				stringBuilder.Append(StringDecoder2.GetString(1580589602) + System.Security.SecurityElement.Escape(current.GetNote()) + StringDecoder2.GetString(1580589773));
			}
			stringBuilder.Append(StringDecoder2.GetString(1580589791));
			stringBuilder.Append(StringDecoder2.GetString(1580589798));
		}
		stringBuilder.Append(StringDecoder2.GetString(1580589704));
		return stringBuilder.ToString();
	}
}
