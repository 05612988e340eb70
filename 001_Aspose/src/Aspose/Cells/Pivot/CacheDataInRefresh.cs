/*
 * Keeps two lookups for comparing a pivot table's fields before and after a change: kept cache
 * fields by name, and where each data field moved. InitOldDataFieldMap must run before the data
 * fields change and InitNewDataFieldMap after, since the second reads the names the first saved.
 * GetMapDataFieldIndex then answers for each old index.
 */
using System.Collections;

namespace Aspose.Cells.Pivot
{
    internal class CacheDataInRefresh
    {
        internal PivotTableRefreshOption RefreshOption;

        internal ArrayList keptPivotCacheFields;

        internal Hashtable OldCacheFieldMap;

        internal bool RemoveGroup;

        internal bool[] RemovedGroupBaseField;

        internal bool _isCacheModified;

        internal CacheDataInRefresh(PivotTable pt)
        {

        }

        internal CacheDataInRefresh(PivotCache pt)
        {

        }

        /// <summary>
        /// A null list becomes an empty one so later readers never see null; each field's _name
        /// maps to its list position, and Hashtable.Add throws if two fields share a name.
        /// </summary>
        internal void SetPivotCacheFields(ArrayList keptPivotCacheFields)
        {
            this.keptPivotCacheFields = keptPivotCacheFields;
            if(this.keptPivotCacheFields == null)
                this.keptPivotCacheFields = new ArrayList();
            this.OldCacheFieldMap = new Hashtable();
            if (this.keptPivotCacheFields != null)
            {
                for (int i = 0; i < this.keptPivotCacheFields.Count; i++)
                {
                    PivotCacheField tmp = (PivotCacheField)this.keptPivotCacheFields[i];
                    this.OldCacheFieldMap.Add(tmp._name, i);
                }       
            }

        }

        string[] OldDataFieldNames;
        internal void InitOldDataFieldMap(PivotTable pt)
        {
            OldDataFieldNames = new string[pt.DataFields.Count];
            for (int i = 0; i < pt.DataFields.Count; i++)
            {
                OldDataFieldNames[i] = pt.DataFields[i].Name;
            }
        }

        internal Hashtable DataFieldIndexMap;
        /// <summary>
        /// Old names are matched case-insensitively against the current data fields, and the first
        /// match wins. Only moved fields get an entry; a field at the same position gets none and a
        /// vanished one gets -1. Example: old [A, B], new [B] gives {0: -1, 1: 0}.
        /// </summary>
        internal void InitNewDataFieldMap(PivotTable pt)
        {
            this.DataFieldIndexMap = new Hashtable();
            for (int i = 0; i < this.OldDataFieldNames.Length; i++)
            {
                bool d = false;
                for (int j = 0; j < pt.DataFields.Count; j++)
                {
                    if (Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(this.OldDataFieldNames[i], pt.DataFields[j].Name))
                    {
                        if (i != j)
                        {
                            this.DataFieldIndexMap[i] = j;
                        }
                        d = true;
                        break;
                    }
                }
                if (!d)
                {
                    this.DataFieldIndexMap[i] = -1;
                }
            }
        }

        /// <summary>
        /// Returns -2 when the old index has no entry (same position), -1 when the field was
        /// removed, otherwise its new index.
        /// </summary>
        internal int GetMapDataFieldIndex(int index)
        {
            object obj= this.DataFieldIndexMap[index];
            if (obj == null)
                return -2;
            return (int)obj;
        }
    }
}
