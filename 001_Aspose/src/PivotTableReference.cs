/*
 * Refers to a pivot table by sheet index and name, and resolves it against a worksheet collection
 * only when asked. Each lookup returns null when the sheet, the pivot table or the field cannot be
 * found.
 */
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotTableReference
{
	internal int SheetIndex=-1;
	internal string PivotTableName = string.Empty; 
 

	public PivotTableReference()
	{
	}
  

	internal void CopyFrom(PivotTableReference cond)
	{
		SheetIndex = cond.SheetIndex;
		PivotTableName=cond.PivotTableName;
	}

	internal PivotTable GetPivotTable(WorksheetCollection wsc)
	{
        Worksheet ws = wsc.GetSheetByIndex(SheetIndex);
        if (ws == null || !ws.HasPivotTables())
            return null;
        return ws.PivotTablesInternal[this.PivotTableName];
	}

	internal PivotItemCollection GetPivotItems(WorksheetCollection wsc, string gefname)
	{
		PivotTable pt=GetPivotTable(wsc);
		if( pt!=null )
		{
			PivotField pf=pt.BaseFields[gefname];
			if( pf!=null )
			{
				// Prepares the field against the table's data source and builds its items before
				// returning them. GetBaseField returns the field without this step.
				PivotFieldCollection.PrepareField(pf, pt.GetDataSource());
				pf.InitPivotItems();
				return pf.PivotItems;
			}
		}
		return null;
	}

	internal PivotField GetBaseField(WorksheetCollection wsc, string fieldname)
	{
		PivotTable pt=GetPivotTable(wsc);
		if( pt!=null )
		{
			return pt.BaseFields[fieldname];
		}
		return null;
	}
}
