/*
 * Presents a PDF document's information entries as a string dictionary whose own contents are a
 * cached text snapshot. Typed properties read and write through _di, while Add, Remove, Clear and
 * ClearCustomData edit _entries directly. Each setter and editing method then calls
 * UpdateComputedValues, which rebuilds the base dictionary so that enumerating this object shows
 * the current entries. The indexer does not use that snapshot: it reads _entries directly and
 * formats each value by its type. IsPredefinedKey separates standard keys from custom ones.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Aspose
{
    namespace Pdf
    {
        public sealed partial class DocumentInfo : Dictionary<string, string>
        {
            public string Title
            {
                get
                {
                    // Getters read straight from _di rather than from the cached base dictionary,
                    // so they never return stale values.
                    return _di.GetTitle();
                }
                set
                {
                    _di.SetTitle(value);
                    UpdateComputedValues();
                }
            }
            public string Creator
            {
                get
                {
                    return _di.GetCreator();
                }
                set
                {
                    // Marks that Creator was assigned explicitly, whatever the assigned value is.
                    _validCreator = true;
                    _di.SetCreator(value);
                    UpdateComputedValues();
                }
            }
            public string Author
            {
                get
                {
                    return _di.GetAuthor();
                }
                set
                {
                    _di.SetAuthor(value);
                    UpdateComputedValues();
                }
            }
            public string Subject
            {
                get
                {
                    return _di.GetSubject();
                }
                set
                {
                    _di.SetSubject(value);
                    UpdateComputedValues();
                }
            }
            public string Keywords
            {
                get
                {
                    return _di.GetKeywords();
                }
                set
                {
                    _di.SetKeywords(value);
                    UpdateComputedValues();
                }
            }
            public string Producer
            {
                get
                {
                    return _di.GetProducer();
                }
                set
                {
                    // SetProducer is reached through a cast, so _di must be a NativeInfoWriter or
                    // this setter throws InvalidCastException.
                    _validProducer = true;
                    ((NativeInfoWriter)_di).SetProducer(value);
                    UpdateComputedValues();
                }
            }
            public DateTime CreationDate
            {
                get
                {
                    return _di.GetCreationDate();
                }
                set
                {
                    _di.SetCreationDate(value);
                    // Setting CreationDate also overwrites the creation time zone with the
                    // machine's UTC offset at the present moment, not at the assigned date: a date
                    // in winter, set while the machine is on +02:00 summer time, gets +02:00. To
                    // keep a different offset, set CreationTimeZone after CreationDate.
                    _di.SetCreationTimeZone(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
                    UpdateComputedValues();
                }
            }
            public TimeSpan CreationTimeZone
            {
                get
                {
                    return _di.GetCreationTimeZone();
                }
                set
                {
                    _di.SetCreationTimeZone(value);
                    UpdateComputedValues();
                }
            }
            public TimeSpan ModTimeZone
            {
                get
                {
                    return _di.GetModTimeZone();
                }
                set
                {
                    _di.SetModTimeZone(value);
                    UpdateComputedValues();
                }
            }
            public DateTime ModDate
            {
                get
                {
                    return _di.GetModDate();
                }
                set
                {
                    _di.SetModDate(value);
                    // Like CreationDate, this replaces the modification time zone with the current
                    // local offset, so assign ModTimeZone afterwards if another offset is needed.
                    _di.SetModTimeZone(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
                    UpdateComputedValues();
                }
            }
            public string Trapped
            {
                get
                {
                    return _di.GetTrapped();
                }
                set
                {
                    _di.SetTrapped(value);
                    UpdateComputedValues();
                }
            }
            /// 
            /// <summary>
            /// Remove all entries from DocumentInfo, including predefined entries (respecting PDF 32000-1:2008 standard).
            /// </summary>
            /// <example>
            /// <para><strong>Removing all internal data and metadata:</strong></para>
            /// <code language="cs">
            /// DocumentInfo info = document.Info;
            /// foreach (KeyValuePair&lt;string, string&gt; entry in info)
            /// {
            ///   info.Remove(entry.Key);
            /// }
            /// document.Save(filename);
            /// </code>
            /// </example>
            public void Clear()
            {
                // Keys are copied first so that removal can index a fixed snapshot while _entries
                // shrinks. The loop bound is read once, so with 3 keys it removes keys[2], keys[1]
                // and then keys[0].
                List<string> keys = new List<string>(_entries.GetKeys());
                for (int entryNumber = _entries.GetKeys().Count - 1; entryNumber >= 0; entryNumber--)
                {
                    _entries.RemoveEntry(keys[entryNumber]);
                }
                UpdateComputedValues();
            }
            private void UpdateComputedValues()
            {
                // The snapshot is rebuilt from scratch on every edit rather than patched, so
                // removed keys also disappear here, and each edit costs time proportional to the
                // total number of entries.
                base.Clear();
                foreach (var pair in _entries)
                {
                    // Reference values are cached as their GetValueString text and all others via
                    // ToString, which differs from the type-specific formatting the indexer
                    // applies.
                    if (pair.Value is ReferenceValue)
                    {
                        base.Add(pair.Key, ((ReferenceValue)(pair.Value)).GetValueString());
                    }
                    else
                    {
                        base.Add(pair.Key, pair.Value.ToString());
                    }
                }
            }
            ///
            /// <summary>
            /// This method adds entry to the DocumentInfo. Please note that there are predefined keys, which must follow
            /// PDF 32000-1:2008 standard.
            /// </summary>
            /// <param name="key">The key - 'non-ASCII' string or other (doesn't ignore key case).</param>
            /// <param name="value">The value - string.</param>
            public void Add(string key, string value)
            {
                // The value is always wrapped as a StringValue bound to _entries, so anything
                // added here is stored as text. What happens to an existing key is decided by
                // AddEntry.
                _entries.AddEntry(key, new StringValue(_entries, value));
                UpdateComputedValues();
            }
            ///
            /// <summary>
            /// Removes the entry with the given key from the DocumentInfo.
            /// </summary>
            /// <param name="key">The key of the entry to be removed.</param>
            public void Remove(string key)
            {
                _entries.RemoveEntry(key);
                UpdateComputedValues();
            }
            public string this[string key]
            {
                get
                {
                    string info = null;
                    // A missing key yields null instead of throwing. Otherwise the value's type is
                    // probed in the order string, name, boolean, number, and a value of any other
                    // type also yields null.
                    if (_entries.ContainsKey(key))
                    {
                        if (_entries[key].AsString() != null)
                        {
                            info = ErrorLogger.FormatString(_entries, key);
                        }
                        else
                        {
                            if (_entries[key].AsName() != null)
                            {
                                info = ErrorLogger.FormatName(_entries, key);
                            }
                            else
                            {
                                if (_entries[key].AsBoolean() != null)
                                {
                                    // The stored boolean picks one of two resource strings.
                                    info = (_entries[key].AsBoolean().GetValue()) ? ResourceStrings.Get(1901664260) : ResourceStrings.Get(1901714429);
                                }
                                else
                                {
                                    if (_entries[key].AsNumber() != null)
                                    {
                                        // Invariant culture keeps the output the same on every
                                        // locale, so a value like 1.5 is written with a dot even
                                        // where the comma is the decimal separator.
                                        info = _entries[key].AsNumber().GetValue().ToString(CultureInfo.InvariantCulture);
                                    }
                                }
                            }
                        }
                    }
                    return info;
                }
                set
                {
                    // Assignment goes through Add, so the value is stored as a string and the
                    // snapshot is refreshed.
                    this.Add(key, value);
                }
            }
            /// 
            /// <summary>
            /// Removes all custom information (safe, won't harm <see cref="DocumentInfo"/>)
            /// </summary>
            public void ClearCustomData()
            {
                List<string> keys = new List<string>(_entries.GetKeys());
                for (int entryNumber = _entries.GetKeys().Count - 1; entryNumber >= 0; entryNumber--)
                {
                    // Uses the same reverse walk as Clear, but skips keys that IsPredefinedKey
                    // accepts, so standard entries survive.
                    if (!IsPredefinedKey(keys[entryNumber]))
                    {
                        _entries.RemoveEntry(keys[entryNumber]);
                    }
                }
                UpdateComputedValues();
            }
            ///
            /// <summary>
            /// Returns true if given key is PDF predefined.
            /// </summary>
            /// <param name="key">Key to be checked.</param>
            /// <returns>True if the key is pre-defined or false otherwise.</returns>
            public static bool IsPredefinedKey(string key)
            {
                // Checks the key against nine resource-string keys using string ==, which is
                // ordinal and case-sensitive. A key that differs from one of them only in case
                // counts as custom, so ClearCustomData removes it.
                if (key == ResourceStrings.Get(1902068532)
                    || key == ResourceStrings.Get(1902068553)
                    || key == ResourceStrings.Get(1902068604)
                    || key == ResourceStrings.Get(1902068567)
                    || key == ResourceStrings.Get(1902068502)
                    || key == ResourceStrings.Get(1902068483)
                    || key == ResourceStrings.Get(1902068452)
                    || key == ResourceStrings.Get(1901721632)
                    || key == ResourceStrings.Get(1902068518))
                {
                    return true;
                }
                return false;
            }
        }
    }
}
