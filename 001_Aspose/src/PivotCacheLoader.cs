/*
 * Fills a pivot cache's record set from a records XML element. The constructor creates a
 * CacheRecordSet, stores it on the cache as cgig, and copies the cache fields. ReadPivotRecords
 * then turns each record child into one value array. Each single-letter child stores the value for
 * the field at its position, decoded by its letter.
 */
using System;

internal sealed class PivotCacheLoader
{
	private Aspose.Cells.Pivot.PivotCache pivotCache;
	private CacheField[] cacheFields;
	private CacheRecordSet recordSet;
	private int fieldCount;

	internal PivotCacheLoader(Aspose.Cells.Pivot.PivotCache cache, int count)
	{
		pivotCache = cache;
		recordSet = pivotCache.cgig = new CacheRecordSet(cache, count);
		cacheFields = new CacheField[cache.cgij.Count];
		for (int i = 0; i < cacheFields.Length; i++)
		{
			cacheFields[i] = cache.cgij[i];
		}
	}

	[BoolFlag(true)]
	internal void ReadPivotRecords(XmlTokenReader reader)
	{
		// fieldCount is read at load time, not at construction, and sizes every record array.
		fieldCount = pivotCache.xyt();
		if (recordSet != null)
		{
			recordSet.bjsd(fieldCount);
		}
		try
		{
			CheckRootElement(reader);
			if (reader.IsEmptyElement())
			{
				return;
			}
			reader.Read();
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				if (reader.GetQualifiedName() == StringTable.xjd(-301432573))
				{
					ReadRecord(reader);
				}
				else
				{
					reader.SkipElementContent();
				}
			}
		}
		catch (Exception)
		{
			throw;
		}
	}

	private void ReadRecord(XmlTokenReader reader)
	{
		// The array is added before it is filled, so an empty record element still adds an
		// unfilled row.
		Operand2[] tuple = new Operand2[fieldCount];
		recordSet.Add(tuple);
		int index = 0;
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			// Only single-letter names carry values; longer names are skipped without advancing
			// index.
			if (reader.GetQualifiedName().Length > 1)
			{
				reader.SkipElementContent();
				continue;
			}
			// Children past fieldCount still advance index but store nothing.
			if (index < tuple.Length)
			{
				ContextState attribute = reader.GetAttributeNode(StringTable.xjd(-301452720), null);
				switch (reader.GetQualifiedName()[0])
				{
				case 'x':
					recordSet.bjsc(tuple, index, (attribute == null) ? 0 : attribute.bgqp(0));
					break;
				case 's':
					recordSet.bjsc(tuple, index, attribute.bgqv());
					break;
				case 'n':
				{
					double number = ((attribute != null) ? attribute.bgqp(0.0) : 0.0);
					// Compact-storage fields keep the number truncated to int.
					if (cacheFields[index].IsCompactStorage())
					{
						recordSet.bjsc(tuple, index, (int)number);
					}
					else
					{
						recordSet.bjsc(tuple, index, number);
					}
					break;
				}
				case 'd':
				{
					double dateValue = PivotCacheReader.ampg(attribute.bgqv(), pivotCache.cgic.cgjn.cjet().Settings.Date1904, false);
					recordSet.bjsd(tuple, index, dateValue);
					break;
				}
				case 'b':
					recordSet.bjsc(tuple, index, attribute.bgqp(false));
					break;
				case 'e':
					recordSet.bjsc(tuple, index, AlignmentCode.ler(attribute.bgqv()));
					break;
				case 'm':
					recordSet.bjsc(tuple, index);
					break;
				}
			}
			index++;
			reader.SkipElementContent();
		}
	}

	private void CheckRootElement(XmlTokenReader reader)
	{
		reader.MoveToContent();
		// Anything other than the expected root element raises InvalidData before any record is
		// read.
		if (reader.GetNodeType() != NodeKind2.Element || reader.GetQualifiedName() != StringTable.xjd(-301117474))
		{
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301147473));
		}
	}
}
