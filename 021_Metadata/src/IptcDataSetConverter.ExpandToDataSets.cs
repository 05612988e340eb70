using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Iptc;

internal sealed partial class IptcDataSetConverter
{
	/// <summary>
	/// Expands a data set into raw records, one for each value of an array value.
	/// </summary>
	/// <param name="dataSet">Data set.</param>
	/// <returns>Raw records.</returns>
	private IEnumerable<Envelope> ExpandToDataSets(IptcDataSet dataSet)
	{
		// Deferred like any iterator: the check runs on first enumeration.
		ArgumentGuard.ThrowIfNull(dataSet, StringTable.GetTagName(-510363334));
		// An array yields one record per element, each repeating the record and data-set numbers.
		// A null array yields nothing.
		if (dataSet.Value.Type == MetadataPropertyType.PropertyValueArray)
		{
			PropertyValue[] values = dataSet.Value.ToArray<PropertyValue>();
			if (values != null)
			{
				foreach (PropertyValue value in values)
				{
					byte[] data = ConvertPropertyValue(value);
					// The length comes from the converted bytes, so it matches the payload.
					yield return new Envelope(dataSet.RecordNumber, dataSet.DataSetNumber, data.Length, data);
				}
			}
		}
		else
		{
			byte[] data = ConvertPropertyValue(dataSet.Value);
			yield return new Envelope(dataSet.RecordNumber, dataSet.DataSetNumber, data.Length, data);
		}
	}
}
