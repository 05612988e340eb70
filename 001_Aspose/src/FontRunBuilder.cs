/// <summary>
/// Turns font settings into character-run data. BuildFontRuns keeps a sorted map from start
/// position to font index, overwrites it setting by setting, and serializes it as 4-byte (position,
/// font) pairs, dropping runs that repeat the previous font. SplitFontSettings rewrites a list of
/// possibly overlapping settings into adjacent, non-overlapping pieces between 0 and the text
/// length, and fills any gaps with the default font.
/// </summary>
internal sealed class FontRunBuilder {
    public FontRunBuilder() {}

    internal static byte[] BuildFontRuns(int defaultFont, string text, Aspose.Cells.FontSetting[] settings, Aspose.Cells.WorksheetCollection sheets) {
        Aspose.Cells.FontSetting setting;

        // Keys are run start positions and values are font indexes; SortedList keeps them in
        // position order, so neighbouring runs can be reached by index.
        System.Collections.SortedList runs = new System.Collections.SortedList();
        int k, position, offset, key;
        byte[] result;

        int index, settingIndex;
        for (settingIndex = 0; settingIndex < settings.Length; settingIndex++) {
            setting = settings[settingIndex];
            // Settings whose cfgf() is null are skipped entirely and add no run.
            if (setting.cfgf() != null) {
                sheets.cjfg().ajdw(setting.cfgf());
                
                // A setting that reaches the end of the text owns everything after its start, so
                // every run after it is discarded.
                if (setting.StartIndex + setting.Length >= text.Length) {
                    runs[setting.StartIndex] = setting.Font.cfev();
                    position = runs.IndexOfKey(setting.StartIndex);
                    while (runs.Count - 1 > position) {
                        runs.RemoveAt(runs.Count - 1);
                    }
                }
                else {
                    runs[setting.StartIndex] = setting.Font.cfev();
                    position = runs.IndexOfKey(setting.StartIndex);
                    
                    // Example: text length 10, an empty map, and a setting at 2 of length 3 with
                    // font 5. The map becomes {2:5}; the new run is the last one, so
                    // {5:defaultFont} is added to end it.
                    if (position == (runs.Count - 1)) {
                        runs[setting.StartIndex + setting.Length] = defaultFont;
                    }
                    else {
                        // Otherwise later runs are walked. A run starting inside the setting whose
                        // successor also starts inside is removed as fully covered. The first run
                        // that straddles the end is moved to start at the end. A run already
                        // starting exactly at the end stops the walk.
                        for (k = position + 1; k < (runs.Count - 1); k++) {
                            key = (int) runs.GetKey(k);
                            if (key < (setting.StartIndex + setting.Length)) {
                                key = (int) runs.GetKey(k + 1);
                                if (key <= (setting.StartIndex + setting.Length)) {
                                    runs.RemoveAt(k);
                                    k--;
                                    continue;
                                }
                                else if (key <= (setting.StartIndex + setting.Length)) {
                                    continue;
                                }
                                else {
                                    runs[setting.StartIndex + setting.Length] = runs.GetByIndex(k);
                                    runs.RemoveAt(k);
                                    break;
                                }
                            }
                            else if (key <= (setting.StartIndex + setting.Length)) {
                                break;
                            }
                            else {
                                runs[setting.StartIndex + setting.Length] = defaultFont;
                            }
                        }
                    }
                }
            }
        }

        offset = 0;
        int font;

        // -10 matches no font index, so the first run is always written. After that, a run with
        // the same font as the last written one is skipped, unless it starts exactly at
        // text.Length.
        int lastFont = -10;
        result = new byte[runs.Count * 4];

        for (index = 0; index < runs.Count; index++) {
            position = (int) runs.GetKey(index);
            font = (int) runs.GetByIndex(index);
            if (font != lastFont || position == text.Length) {
                // Each pair is the position and then the font, each truncated to ushort and
                // written as 2 bytes in BitConverter's byte order.
                System.Array.Copy(System.BitConverter.GetBytes((ushort) position), 0, result, offset, 2);
                System.Array.Copy(System.BitConverter.GetBytes((ushort) font), 0, result, offset + 2, 2);
                offset += 4;
                lastFont = font;
            }
        }

        // When runs were skipped, the buffer is longer than what was written, so only the written
        // bytes are returned.
        if (offset != result.Length) {
            byte[] trimmed;
            trimmed = new byte[offset];
            System.Buffer.BlockCopy(result, 0, trimmed, 0, offset);
            return trimmed;
        }
        else {
            return result;
        }
    }

    /// <summary>
    /// Boundaries are 0, length when it is non-zero, and each setting's start and end that lie
    /// below length, each added once; after sorting, adjacent pairs become segments. Example:
    /// length 10 with settings [2,5) and [4,8) gives bounds 0, 2, 4, 5, 8, 10. The segments are
    /// [0,2) filler, [2,4) from the first setting, [4,5) from the first with the second merged in,
    /// [5,8) from the second, and [8,10) filler.
    /// </summary>
    internal static void SplitFontSettings(System.Collections.ArrayList settings, int length, Aspose.Cells.Font defaultFont, bool flag) {
        Aspose.Cells.FontSetting setting;
        int start;

        System.Collections.ArrayList bounds = new System.Collections.ArrayList();
        bounds.Add(0);
        if (length != 0) {
            bounds.Add(length);
        }

        Aspose.Cells.FontSetting current;
        int k, end, index;

        for (index = 0; index < settings.Count; index++) {
            current = (Aspose.Cells.FontSetting) settings[index];
            if (!bounds.Contains(current.StartIndex)) {
                if (current.StartIndex < length) {
                    bounds.Add(current.StartIndex);
                }
            }

            if (!bounds.Contains(current.StartIndex + current.Length)) {
                if ((current.StartIndex + current.Length) < length) {
                    bounds.Add(current.StartIndex + current.Length);
                }
            }
        }

        bounds.Sort();

        System.Collections.Hashtable byStart = new System.Collections.Hashtable();
        System.Collections.ArrayList result = new System.Collections.ArrayList();

        for (k = 0; k < bounds.Count - 1; k++) {
            start = (int) bounds[k];
            end = (int) bounds[k + 1];

            if (end <= (start + length)) {
                setting = null;
                int j;
                Aspose.Cells.FontSetting part;
                bool covered = false;

                // Every setting that spans the whole segment is considered. The first one creates
                // the segment's entry, reusing the setting itself when it matches the segment
                // exactly. Any further ones are folded into that entry's Font through cfez.
                for (j = 0; j < settings.Count; j++) {
                    setting = (Aspose.Cells.FontSetting) settings[j];
                    if (start >= setting.StartIndex && end <= setting.StartIndex + setting.Length) {
                        if (byStart.Contains(start)) {
                            ((Aspose.Cells.FontSetting) byStart[start]).Font.cfez(setting.Font);
                        }
                        else {
                            if (start == setting.StartIndex && end == setting.StartIndex + setting.Length) {
                                result.Add(setting);
                                byStart[start] = setting;
                            }
                            else {
                                // A partial cover gets a new setting for just this segment, and
                                // its font is copied with cetl only when cfft is not null.
                                part = new Aspose.Cells.FontSetting(start, (end - start), setting.cffv);
                                if (setting.cfft != null) {
                                    part.Font.cetl(setting.Font, null);
                                }
                                result.Add(part);
                                byStart[start] = part;
                            }
                        }
                        covered = true;
                    }
                }

                // Segments that no setting covers get a setting carrying defaultFont, so the
                // result has no gaps between the boundaries.
                if (!covered) {
                    Aspose.Cells.FontSetting filler = new Aspose.Cells.FontSetting(start, (end - start), defaultFont.cfdz);
                    filler.cfga(defaultFont);
                    result.Add(filler);
                }
            }
        }

        // The caller's list is changed in place, and settings that were not reused drop out of it.
        settings.Clear();
        settings.AddRange(result);
    }
}
