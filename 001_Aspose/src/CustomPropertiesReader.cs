/// <summary>
/// Opens an archive entry as an XML reader and finds the first child element matching one name.
/// Each matching child of that element becomes a CustomPropertyItem holding two attribute values,
/// collected in a RecordFinder. Returns null for a missing entry, an empty root or no match, and
/// closes the reader before returning or rethrowing.
/// </summary>
internal sealed class CustomPropertiesReader
{
	public CustomPropertiesReader()
	{
	}

	public static RecordFinder ReadDocumentProperties(ZipArchive tcd)
	{
		XmlTokenReader obj = StreamHelper.OpenEntry(tcd, StringTable.xjd(-301426504), true);
		if (obj == null)
		{
			return null;
		}
		try
		{
			obj.MoveToContent();
			if (obj.IsEmptyElement())
			{
				obj.SkipElementContent();
				obj.Close();
				return null;
			}
			obj.Read();
			while (DocumentHelpers.AdvanceToStart(obj))
			{
				if (obj.GetQualifiedName() == StringTable.xjd(-301425064))
				{
					obj.Read();
					RecordFinder properties = new RecordFinder();
					while (DocumentHelpers.AdvanceToStart(obj))
					{
						if (obj.GetQualifiedName() == StringTable.xjd(-301425080))
						{
							CustomPropertyItem item = new CustomPropertyItem();
							item.botc = obj.GetAttributeValue(StringTable.xjd(-301424711), null);
							item.botd = obj.GetAttributeValue(StringTable.xjd(-301424727), null);
							properties.awpt.Add(item);
							obj.SkipElementContent();
						}
						else
						{
							obj.SkipElementContent();
						}
					}
					// Returns after the first matching element, so later siblings are never read.
					obj.Close();
					return properties;
				}
				else
				{
					obj.SkipElementContent();
				}
			}
			obj.Close();
			return null;
		}
		catch
		{
			obj.Close();
			throw;
		}
	}
}
