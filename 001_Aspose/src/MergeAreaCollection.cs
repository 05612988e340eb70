/*
 * Keeps a list of entries, each a book index with a first and a last sheet index. It offers
 * lookups, plus in-place updates that adjust those ranges when sheets are inserted, removed, moved
 * or renumbered. The values 65535 and 65534 are stored as reserved pairs with their own finders,
 * and the shifting logic steps around them. Some lookups scan from the front and return the first
 * match, while others scan from the back and return the last. Several of them append a new entry
 * when nothing matches and return its position.
 */
using System.Collections;
using Aspose.Cells;

internal sealed class MergeAreaCollection : CollectionBase {
        public MergeAreaCollection() {
        }

        /// <summary>
        /// Performs a stable partition: entries of bookIndex move to the front in their original
        /// order, and the others keep theirs. For example, books [1, 2, 1] with bookIndex 1 become
        /// [1, 1, 2]. Removing at index and inserting at front only shifts entries that were
        /// already visited, so the loop neither skips nor revisits one.
        /// </summary>
        internal void MoveToFront(int bookIndex) {
            var front = 0;
            for (var index = 0; index < Count; index++) {
                var entry = (ArrayCellInfo)InnerList[index];
                if (entry.BookIndex != bookIndex) {
                    continue;
                }

                if (index > front) {
                    InnerList.RemoveAt(index);
                    InnerList.Insert(front, entry);
                }

                front++;
            }
        }

        /// <summary>
        /// Appends three values per entry (book, then first sheet, then last sheet), so target
        /// grows by 3 × Count.
        /// </summary>
        internal void ExportTriplets(ArrayList target) {
            for (var index = 0; index < Count; index++) {
                var entry = (ArrayCellInfo)InnerList[index];
                target.Add(entry.BookIndex);
                target.Add(entry.FirstSheet);
                target.Add(entry.LastSheet);
            }
        }

    public ArrayCellInfo this[int index] {
            get {
                // Out-of-range indices return null instead of throwing, and GetGroup,
                // IsWholeSheetMatch and GetValueFor rely on this.
                if (index < 0 || index >= InnerList.Count) {
                    return null;
                }

                return (ArrayCellInfo)InnerList[index];
            }
        }

        /// <summary>
        /// Scans backward, so when duplicates exist the last matching position is returned.
        /// </summary>
        internal int IndexOfMatch(ArrayCellInfo entry) {
            for (var index = InnerList.Count - 1; index > -1; index--) {
                if (entry.Matches((ArrayCellInfo)InnerList[index])) {
                    return index;
                }
            }

            return -1;
        }

        internal void CloneFrom(MergeAreaCollection source) {
            InnerList.Clear();
            for (var index = 0; index < source.Count; index++) {
                var entry = source[index];
                // Each copy is a new object, so later edits to either collection leave the other
                // unchanged.
                var copy = new ArrayCellInfo(entry.BookIndex, entry.FirstSheet, entry.LastSheet);
                InnerList.Add(copy);
            }
        }

        /// <summary>
        /// Looks for an exact triple match from the front. Unlike AddEntry, it never appends a
        /// duplicate.
        /// </summary>
        internal int GetOrAddEntry(ushort bookIndex, ushort firstSheet, ushort lastSheet) {
            int index;
            ArrayCellInfo entry;
            for (index = 0; index < Count; index++) {
                entry = (ArrayCellInfo)InnerList[index];
                if (entry.BookIndex == bookIndex && entry.FirstSheet == firstSheet && entry.LastSheet == lastSheet) {
                    return index;
                }
            }

            var added = new ArrayCellInfo(bookIndex, firstSheet, lastSheet);
            InnerList.Add(added);
            return InnerList.Count - 1;
        }

        internal int AddEntry(int bookIndex, int firstSheet, int lastSheet) {
            var entry = new ArrayCellInfo(bookIndex, firstSheet, lastSheet);
            InnerList.Add(entry);
            return Count - 1;
        }

        /// <summary>
        /// A range that holds the removed sheet loses one sheet at its end, and a single-sheet
        /// range becomes the 65535 pair. Ranges wholly after the sheet shift down by one unless a
        /// bound is 65534 or above. For example, removing sheet 3 turns 2–5 into 2–4, 4–6 into 3–5,
        /// and 3–3 into 65535–65535.
        /// </summary>
        internal void RemoveCode(ushort sheetIndex, int bookIndex) {
            for (var index = 0; index < Count; index++) {
                var entry = (ArrayCellInfo)InnerList[index];
                if (entry.BookIndex != bookIndex) {
                    continue;
                }

                if (sheetIndex >= entry.FirstSheet && sheetIndex <= entry.LastSheet) {
                    if (entry.FirstSheet == entry.LastSheet) {
                        entry.FirstSheet = 65535;
                        entry.LastSheet = 65535;
                    } else {
                        entry.LastSheet--;
                    }
                } else if (sheetIndex < entry.FirstSheet && sheetIndex < entry.LastSheet && entry.FirstSheet < 65534 && entry.LastSheet < 65534) {
                    entry.FirstSheet--;
                    entry.LastSheet--;
                }
            }
        }

        /// <summary>
        /// Moves bounds in [start, end) up by one, then appends a single-sheet entry for start. For
        /// example, with start 2 and end 5, range 1–3 becomes 1–4 and range 5–6 stays unchanged.
        /// </summary>
        internal void ShiftAndAdd(int bookIndex, int start, int end) {

            int index;
            ArrayCellInfo entry;
            for (index = 0; index < Count; index++) {
                entry = (ArrayCellInfo)InnerList[index];
                if (entry.BookIndex != bookIndex) {
                    continue;
                }

                if (entry.FirstSheet < end && entry.FirstSheet >= start) {
                    entry.FirstSheet++;
                }

                if (entry.LastSheet < end && entry.LastSheet >= start) {
                    entry.LastSheet++;
                }
            }

            var added = new ArrayCellInfo((ushort)bookIndex, (ushort)start, (ushort)start);
            InnerList.Add(added);
        }

        /// <summary>
        /// Each branch compares oldIndex and newIndex against the entry's range. With range 2–5:
        /// oldIndex 3 and newIndex 7 give 2–4, oldIndex 7 and newIndex 4 give 2–6, and oldIndex 1
        /// and newIndex 3 give 1–5. A single-sheet range at oldIndex moves wholly to newIndex.
        /// </summary>
        internal void UpdateIndexOnRemove(int bookIndex, int oldIndex, int newIndex) {

            for (var index = 0; index < Count; index++) {
                var entry = (ArrayCellInfo)InnerList[index];
                if (entry.BookIndex != bookIndex) {
                    continue;
                }

                if (oldIndex == entry.FirstSheet) {
                    if (oldIndex == entry.LastSheet) {
                        entry.FirstSheet = (ushort)newIndex;
                        entry.LastSheet = (ushort)newIndex;
                    } else if (newIndex >= entry.LastSheet) {
                        entry.LastSheet--;
                    } else {
                        entry.FirstSheet = (ushort)newIndex;
                    }
                } else if (oldIndex < entry.FirstSheet) {
                    if (newIndex >= entry.FirstSheet) {
                        entry.FirstSheet--;
                        if (newIndex >= entry.LastSheet) {
                            entry.LastSheet--;
                        }
                    }
                } else if (oldIndex < entry.LastSheet) {
                    if (newIndex >= entry.LastSheet) {
                        entry.LastSheet--;
                    } else if (newIndex <= entry.FirstSheet) {
                        entry.FirstSheet++;
                    }
                } else if (oldIndex == entry.LastSheet) {
                    if (newIndex <= entry.FirstSheet) {
                        entry.FirstSheet++;
                    } else {
                        entry.LastSheet = (ushort)newIndex;
                    }
                } else if (newIndex <= entry.LastSheet) {
                    entry.LastSheet++;
                    if (newIndex <= entry.FirstSheet) {
                        entry.FirstSheet++;
                    }
                }
            }
        }

        internal int FindOrAdd(int bookIndex, int firstSheet, int lastSheet, bool add) {

            // Searches backward for an exact triple and appends only when add is true. Otherwise
            // it returns -1.
            for (var index = Count - 1; index > -1; index--) {
                var entry = (ArrayCellInfo)InnerList[index];
                if (entry.BookIndex == bookIndex && firstSheet == entry.FirstSheet && lastSheet == entry.LastSheet) {
                    return index;
                }
            }

            if (add) {
                var added = new ArrayCellInfo(bookIndex, firstSheet, lastSheet);
                InnerList.Add(added);
                return Count - 1;
            }

            return -1;
        }

        internal int FindIndex(int bookIndex, int sheetIndex) {
            // A sheet index of -1 is passed to FindOrAddBlank with add set, so this lookup can
            // append a 65535 pair.
            if (sheetIndex == -1) {
                return FindOrAddBlank(bookIndex, true);
            }

            for (var index = 0; index < Count; index++) {
                var entry = (ArrayCellInfo)InnerList[index];
                if (entry.BookIndex == bookIndex && sheetIndex == entry.FirstSheet && sheetIndex == entry.LastSheet) {
                    return index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns every matching single-sheet position in ascending order. When nothing matches,
        /// only the 65535 case appends an entry, whose position comes from ArrayList.Add. Any other
        /// sheet yields a one-element array holding -1.
        /// </summary>
        internal int[] FindIndices(int bookIndex, int sheetIndex) {

            if (sheetIndex == -1) {
                sheetIndex = 65535;
            }

            int index, position;
            var found = new ArrayList();
            for (index = 0; index < Count; index++) {
                var entry = (ArrayCellInfo)InnerList[index];
                if (entry.BookIndex == bookIndex && sheetIndex == entry.FirstSheet && sheetIndex == entry.LastSheet) {
                    found.Add(index);
                }
            }

            if (found.Count != 0) {
                var result = new int[found.Count];
                for (position = 0; position < result.Length; position++) {
            result[position] = (int)found[position];
        }

        return result;
            }

            if (sheetIndex == 65535) {
                var added = new ArrayCellInfo((ushort)bookIndex, (ushort)sheetIndex, (ushort)sheetIndex);
                return new[] { InnerList.Add(added) };
            }

            return new[] { -1 };
        }

        /// <summary>
        /// Searches backward for this book's 65535 pair. ArrayList.Add returns the position of the
        /// appended entry.
        /// </summary>
        internal int FindOrAddBlank(int bookIndex, bool add) {
            for (var index = Count - 1; index > -1; index--) {
                var entry = (ArrayCellInfo)InnerList[index];
                if (entry.BookIndex == bookIndex && entry.FirstSheet == 65535 && entry.LastSheet == 65535) {
                    return index;
                }
            }

            if (add) {
                return InnerList.Add(new ArrayCellInfo(bookIndex, 65535, 65535));
            }

            return -1;
        }

        /// <summary>
        /// Works the same way as FindOrAddBlank, but for the 65534 pair.
        /// </summary>
        internal int FindOrAddEnd(int bookIndex, bool add) {
            for (var index = Count - 1; index > -1; index--) {
                var entry = (ArrayCellInfo)InnerList[index];
                if (entry.BookIndex == bookIndex && entry.FirstSheet == 65534 && entry.LastSheet == 65534) {
                    return index;
                }
            }

            if (add) {
                return InnerList.Add(new ArrayCellInfo(bookIndex, 65534, 65534));
            }

            return -1;
        }

        internal int GetGroup(int index) {
            var entry = this[index];
            return entry?.BookIndex ?? -1;
        }

        internal bool IsWholeSheetMatch(int index, Worksheet sheet) {

            var entry = this[index];
            return entry != null && entry.BookIndex == sheet.SheetCollection.GetBookIndex() && entry.FirstSheet == sheet.Index && entry.FirstSheet == entry.LastSheet;
        }

        internal int GetValueFor(int index, int bookIndex) {
            var entry = this[index];
            return entry != null && entry.BookIndex == bookIndex ? entry.FirstSheet : -1;
        }

        internal int GetFirstIndex(int index) {
            // Has no null check, so index must be in range.
            return this[index].FirstSheet;
        }

        /// <summary>
        /// Each bound is looked up in map, and sheets missing from the map keep their value.
        /// Reversed bounds are put back in order at the end.
        /// </summary>
        internal void RemapIndices(int bookIndex, Hashtable map) {
            {
                ArrayCellInfo entry;
                int sheet;
                object mapped;
                var index = 0;
                for (; index < Count;index++) {
                    entry = (ArrayCellInfo)InnerList[index];
                    if (entry.BookIndex != bookIndex) {
                        continue;
                    }

                    if (entry.FirstSheet == entry.LastSheet) {
                        int single = entry.FirstSheet;
                        // The key is a boxed int, so map keys must also be boxed ints; a key boxed
                        // as another integer type would not match.
                        var target = map[single];
                        if (target == null) {
                            continue;
                        }

                        {
                            single = (int)target;
                        }

                        entry.FirstSheet = (ushort)single;
                        entry.LastSheet = entry.FirstSheet;
                    } else {
                        sheet = entry.FirstSheet;
                        mapped = map[sheet];
                        if (mapped != null) {
                            sheet = (int)mapped;
                            entry.FirstSheet = (ushort)sheet;
                            // Mapping either bound to 65535 turns the whole range into the 65535
                            // pair.
                            if (sheet == 65535) {
                                entry.LastSheet = 65535;
                                continue;
                            }
                        }

                        sheet = entry.LastSheet;
                        mapped = map[sheet];
                        if (mapped != null) {
                            sheet = (int)mapped;
                            entry.LastSheet = (ushort)sheet;
                            if (sheet == 65535) {
                                entry.FirstSheet = 65535;
                            }
                        }

                        if (entry.LastSheet >= entry.FirstSheet) {
                            continue;
                        }

                        // Swaps reversed bounds without a temporary variable. For example, with
                        // 5–2, last becomes 7, first becomes 7 − 5 = 2, and last becomes 7 − 2 =
                        // 5.
                        entry.LastSheet += entry.FirstSheet;
                        entry.FirstSheet = (ushort)(entry.LastSheet - entry.FirstSheet);
                        entry.LastSheet -= entry.FirstSheet;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the sheet of a single-sheet entry from the same book, or -1 otherwise. The entry
        /// is not null-checked, so index must be in range.
        /// </summary>
        internal int MatchSheetAt(WorksheetCollection sheets, int index) {
            var entry = this[index];
            if (sheets.GetBookIndex() != entry.BookIndex) {
                return -1;
            }

            return entry.FirstSheet == entry.LastSheet ? entry.FirstSheet : -1;
        }
}
