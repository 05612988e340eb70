/*
 * Holds vCard records grouped under named properties and offers typed ways to read them.
 * ForEachRecord walks every property in the map and hands each non-null record to a callback.
 * FindRecords builds on it to collect the records of one type that pass a predicate. GetRecords
 * and GetArray instead read a single property whose key is the given name passed through
 * StringUtilities.AppendSuffix. These lookups return null rather than an empty array when nothing
 * matches.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Represents a container for vCard records.
    /// </summary>
    /// <remarks>The container class contains groups of records that sharing the same characterizing feature.</remarks>
    public class VCardRecordset : VCardBasePackage
    {
        internal void ForEachRecord(Action<VCardRecord> action)
        {
            // A recordset with no property map runs no callbacks.
            if (this.GetPropertyMap() == null) return;
            foreach (MetadataProperty property in this.GetPropertyMap().Values)
            {
                // The as-cast succeeds only when the array's runtime element type is VCardRecord
                // or a subclass, so properties holding other values give null and are skipped.
                var value = property.Value.ToArray<MetadataPackage>() as VCardRecord[];
                if (value == null) continue;
                foreach (var record in value)
                {
                    if (record != null) action(record);
                }
            }
        }

        internal T[] FindRecords<T>(Predicate<T> predicate)
            where T : VCardRecord
        {
            var records = new List<T>();
            this.ForEachRecord(record =>
            {
                T matchingRecord = record as T;
                if (matchingRecord != null)
                {
                    if (predicate(matchingRecord))
                    {
                        records.Add(matchingRecord);
                    }
                }
            });

            // Callers get null, not an empty array, when no record matches.
            if (records.Count > 0)
            {
                return records.ToArray();
            }

            return null;
        }

        internal TRecord[] GetRecords<TRecord>(string propertyName)
            where TRecord : VCardRecord
        {
            VCardRecord[] array =
                GetValue(StringUtilities.AppendSuffix(propertyName)).ToArray<VCardRecord>();

            if (array == null)
            {
                return null;
            }

            var res = new List<TRecord>();
            foreach (var record in array)
            {
                TRecord exRecord = record as TRecord;
                if (exRecord != null)
                {
                    res.Add(exRecord);
                }
            }

            // Records of other subclasses are dropped, and if none remain, null is returned, as in
            // FindRecords.
            if (res.Count > 0)
            {
                return res.ToArray();
            }

            return null;
        }

        private T[] GetArray<T>(string propertyName)
            where T : VCardRecord
        {
            return GetValue(StringUtilities.AppendSuffix(propertyName)).ToArray<T>();
        }
    }
}
