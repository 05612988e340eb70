/*
 * Serializes the collection's data points into one XML string, writing each point's fields in a
 * fixed order between opening and closing text from StringTable2.
 */
using System.Text;

/// <summary>
/// Provides a collection of data points.
/// </summary>
internal sealed class NodeCollection : System.Collections.ObjectModel.Collection<DataPoint>
{
	/// <summary>
	/// Builds the XML text of all items in the collection.
	/// </summary>
	/// <returns>Returns the XML text.</returns>
	public string ToXmlString()
	{
		StringBuilder builder = new StringBuilder(StringTable2.GetString(1901434502));

		// Data packet open tag
		builder.Append(StringTable2.GetString(1901434453));

		// Points are written in collection order; an empty collection yields only the opening and
		// closing text.
		foreach (DataPoint trans in this)
		{
			builder.Append(StringTable2.GetString(1901434326));

			// Null text fields are omitted rather than written empty; Escape replaces XML special
			// characters such as < and & in the value.
			if (trans.Email != null)
				builder.Append(StringTable2.GetString(1901434353) + System.Security.SecurityElement.Escape(trans.Email) + StringTable2.GetString(1901434347));

			// Non-text fields are always written, formatted by XmlConvert independent of the
			// current culture.
			builder.Append(StringTable2.GetString(1901434244) + System.Xml.XmlConvert.ToString(trans.LinkId) + StringTable2.GetString(1901434274));

			if (trans.Number != null)
				builder.Append(StringTable2.GetString(1901434179) + System.Security.SecurityElement.Escape(trans.Number) + StringTable2.GetString(1901434190));

			builder.Append(StringTable2.GetString(1901434236) + System.Xml.XmlConvert.ToString(trans.CurrentBalance) + StringTable2.GetString(1901434130));
			builder.Append(StringTable2.GetString(1901434123) + System.Xml.XmlConvert.ToString(trans.TransId) + StringTable2.GetString(1901434170));
			builder.Append(StringTable2.GetString(1901434156) + System.Xml.XmlConvert.ToString(trans.Amount) + StringTable2.GetString(1901434053));

			if (trans.Description != null)
				builder.Append(StringTable2.GetString(1901434109) + System.Security.SecurityElement.Escape(trans.Description) + StringTable2.GetString(1901434092));

			// Each point ends with two more table strings before the next one begins.
			builder.Append(StringTable2.GetString(1901434014));
			builder.Append(StringTable2.GetString(1901434041));
		}

		// Data packet close tag
		builder.Append(StringTable2.GetString(1901433939));

		return builder.ToString();
	}
}
