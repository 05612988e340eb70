/*
 * Holds index tables for pivot cache fields. These are a lowercase name-to-position table,
 * per-field maps from item index to value that are built on first use, and maps that re-resolve
 * captured field names against a pivot table or a cache. BuildFieldIndex must run before
 * SetItemIndex or GetItemIndex, since it sizes the per-field array. CaptureFieldNames must run
 * before MapFieldsToPivot, which reads the captured names. The constructors do nothing, so every
 * table starts null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.Pivot;

internal sealed class CacheBuilder
{
    internal Hashtable[] ValueIndexMaps;

    internal PivotTableRefreshOption RefreshOption;

    internal List<CacheField> FieldList;

    internal Hashtable FieldIndexByName;

    internal bool IsDirty;

    internal bool[] FieldFlags;

    private string[] dataFieldNames;

    private string[] baseFieldNames;

    internal Hashtable dataFieldMap;

    internal Hashtable baseFieldMap;

    /// <summary>
    /// Holds one Hashtable per field, indexed like FieldList; each is created on the first
    /// SetItemIndex for that field.
    /// </summary>
    private Hashtable[] itemIndexMaps;

    private Hashtable cacheFieldMap;

    internal CacheBuilder(PivotTable table)
    {
    }

    internal CacheBuilder(PivotCache cache)
    {
    }

    /// <summary>
    /// A null list is replaced with an empty one. Names are lowercased as keys, and a field with no
    /// name is keyed by a table prefix plus its position. When two fields share a name, the later
    /// position wins.
    /// </summary>
    internal void BuildFieldIndex(List<CacheField> fields)
    {
        FieldList = fields;
        if (FieldList == null)
        {
            FieldList = new List<CacheField>();
        }
        FieldIndexByName = new Hashtable();
        itemIndexMaps = new Hashtable[FieldList.Count];
        if (FieldList != null)
        {
            for (int i = 0; i < FieldList.Count; i++)
            {
                CacheField field = FieldList[i];
                FieldIndexByName[string.IsNullOrEmpty(field.Name) ? (StringTable.xjd(-301173470) + i) : field.Name.ToLower()] = i;
            }
        }
    }

    /// <summary>
    /// fieldIndex must be below the field count given to BuildFieldIndex; setting the same
    /// itemIndex again overwrites the earlier value.
    /// </summary>
    internal void SetItemIndex(int fieldIndex, int itemIndex, int value)
    {
        if (itemIndexMaps[fieldIndex] == null)
        {
            itemIndexMaps[fieldIndex] = new Hashtable();
        }
        itemIndexMaps[fieldIndex][itemIndex] = value;
    }

    /// <summary>
    /// Returns -1 both when the field has no map yet and when the item was never set.
    /// </summary>
    internal int GetItemIndex(int fieldIndex, int itemIndex)
    {
        if (itemIndexMaps[fieldIndex] == null)
        {
            return -1;
        }
        object value = itemIndexMaps[fieldIndex][itemIndex];
        if (value == null)
        {
            return -1;
        }
        return (int)value;
    }

    /// <summary>
    /// Snapshots the display names of data fields and the names of base fields, so MapFieldsToPivot
    /// can later find where each one moved.
    /// </summary>
    internal void CaptureFieldNames(PivotTable table)
    {
        dataFieldNames = new string[table.DataFields.Count];
        for (int i = 0; i < table.DataFields.Count; i++)
        {
            dataFieldNames[i] = table.DataFields[i].DisplayName;
        }
        baseFieldNames = new string[table.BaseFields.Count];
        for (int j = 0; j < table.BaseFields.Count; j++)
        {
            baseFieldNames[j] = table.BaseFields[j].Name;
        }
    }

    /// <summary>
    /// Each captured name is matched, ignoring case, against the table's current fields, and the
    /// first match gives its new position; a name no longer present maps to -1. If names A and B
    /// were captured and the table now holds only B, the data map becomes 0 to -1 and 1 to 0.
    /// </summary>
    internal void MapFieldsToPivot(PivotTable table)
    {
        dataFieldMap = new Hashtable();
        for (int i = 0; i < dataFieldNames.Length; i++)
        {
            bool found = false;
            for (int o = 0; o < table.DataFields.Count; o++)
            {
                if (StringHelper.EqualsIgnoreCase(dataFieldNames[i], table.DataFields[o].DisplayName))
                {
                    dataFieldMap[i] = o;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                dataFieldMap[i] = -1;
            }
        }
        baseFieldMap = new Hashtable();
        for (int j = 0; j < baseFieldNames.Length; j++)
        {
            bool matched = false;
            for (int k = 0; k < table.BaseFields.Count; k++)
            {
                if (StringHelper.EqualsIgnoreCase(baseFieldNames[j], table.BaseFields[k].Name))
                {
                    baseFieldMap[j] = k;
                    matched = true;
                    break;
                }
            }
            if (!matched)
            {
                baseFieldMap[j] = -1;
            }
        }
    }

    /// <summary>
    /// Before MapFieldsToPivot this returns the index unchanged. Afterwards an index beyond the
    /// captured names gives -2, which differs from the -1 stored for a name that was not found.
    /// </summary>
    internal int MapDataFieldIndex(int index)
    {
        if (dataFieldMap == null)
        {
            return index;
        }
        object value = dataFieldMap[index];
        if (value == null)
        {
            return -2;
        }
        return (int)value;
    }

    internal int MapBaseFieldIndex(int index)
    {
        if (baseFieldMap == null)
        {
            return index;
        }
        object value = baseFieldMap[index];
        if (value == null)
        {
            return -2;
        }
        return (int)value;
    }

    /// <summary>
    /// Maps each field to the first cache.cgij entry with the same name ignoring case, or to -1;
    /// with no FieldList the map stays empty.
    /// </summary>
    internal void MapCacheFields(PivotCache cache)
    {
        cacheFieldMap = new Hashtable();
        if (FieldList == null)
        {
            return;
        }
        for (int i = 0; i < FieldList.Count; i++)
        {
            bool found = false;
            string name = FieldList[i].Name;
            for (int o = 0; o < cache.cgij.Count; o++)
            {
                string cacheName = cache.cgij[o].Name;
                if (StringHelper.EqualsIgnoreCase(name, cacheName))
                {
                    cacheFieldMap[i] = o;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                cacheFieldMap[i] = -1;
            }
        }
    }

    /// <summary>
    /// Unlike the pivot maps, this returns -1 both before mapping and for unmatched or unknown
    /// indexes.
    /// </summary>
    internal int GetCacheFieldIndex(int index)
    {
        if (cacheFieldMap == null)
        {
            return -1;
        }
        object value = cacheFieldMap[index];
        if (value == null)
        {
            return -1;
        }
        return (int)value;
    }
}
