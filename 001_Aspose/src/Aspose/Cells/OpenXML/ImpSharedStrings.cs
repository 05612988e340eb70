/*
 * Loads the shared string table of a workbook package and inline cell strings into the workbook's
 * string pool. Read walks the root element and turns each entry into a pool string numbered by its
 * position, while ReadCellSi reads one entry at a time for a cell and reuses an equal pool string
 * if one exists. ReadSi does the per-entry work: it gathers plain text, formatted runs (through
 * ReadR) and phonetic data (through ReadRPh and ReadPhoneticPr), then picks the simplest string
 * type that can hold the result. Formatted runs are packed as pairs of start offset and font
 * index, and become a 4-bytes-per-run array.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Xml; using Aspose.Cells.Assistance;

namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// SharedStrings.xml
	/// </summary>
    internal class ImpSharedStrings
    {
        /// <summary>
        /// Pool owned by the workbook's worksheet collection; every string read here is added to
        /// it.
        /// </summary>
        private Aspose.Cells.CellsSs.IStringPool _sst;
        /// <summary>
        /// Position of the next entry in the table, so each stored string's Index matches its order
        /// in the file.
        /// </summary>
        private int _sstIdx;
        private DataImpWhole _impData = null;
        /// <summary>
        /// Whether the root element carries the space attribute; it is reused by ReadCellSi, so it
        /// stays false there unless Read ran first.
        /// </summary>
        private bool _Preserve = false;

        internal ImpSharedStrings(DataImpWhole impData)
        {
            _impData = impData;
            _sst = _impData.Workbook.Worksheets.StringTable;
        }

        /// <exception cref="Aspose.Cells.CellsException"></exception>
        internal void Read(XmlTextReader rdr)
        {
            // A root that is not the sst element makes the whole read a no-op rather than an
            // error.
            if (!DoPrepare(rdr)) return;
            if (rdr.IsEmptyElement) return;
            _Preserve = IsPreserve(rdr);
            _sstIdx = 0;
            rdr.Read();
            
            AbstractInterruptMonitor im = _impData.Workbook.m_InterruptMonitor;
            while (rdr.MoveToNextElement())
            {
                // Gives the workbook's interrupt monitor a chance to stop the load; returning here
                // leaves the pool holding only the entries read so far.
                if (im.CheckInterrupt(50)) return;// for interrupt
                if (rdr.LocalName == "si")
                {
                    RefString rs;
                    if (rdr.IsEmptyElement)
                    {
                        rdr.Skip();
                        // An empty entry still takes a slot, so the indexes of later entries stay
                        // aligned with the cells that refer to them.
                        rs = new RefString("", 0);
                    }
                    else
                    {
                        rs = ReadSi(rdr, _impData.Workbook.Worksheets, _impData.FontMap, _Preserve);
                    }
                    rs.Index = _sstIdx;
                    _sst.AddReadRefString(rs);
                    _sstIdx++;
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Reads one inline entry and removes duplicates against the pool. A match has its Count
        /// raised and is returned. Otherwise the string that AddRefString returns, which may not be
        /// rs itself, gets Count 0 and is returned.
        /// </summary>
        internal RefString ReadCellSi(XmlTextReader rdr)
        {
            RefString rs = ReadSi(rdr, _impData.Workbook.Worksheets, _impData.FontMap, _Preserve);
            RefString find = _sst.CheckRefString(rs);
            if (find != null) {
                find.Count++;
                return find;
            }
            rs = _sst.AddRefString(rs);
            rs.Count = 0;
            return rs;
        }

        /// <summary>
        /// Copies phonetic properties into settings, then consumes the element. Attribute values
        /// that are not recognised leave the current setting unchanged.
        /// </summary>
        private static void ReadPhoneticPr(XmlTextReader rdr, PhoneticSettings settings, Hashtable fontMap) {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "fontId":
                            // The font id in the file is mapped through fontMap; an id with no
                            // entry leaves FontId as it was.
                            object o = fontMap[rdr.GetIntValue(1)];
                            if (o != null)
                            {
                                settings.FontId = (int)o;
                            }
                            break;
                        case "alignment":
                            switch (rdr.Value0)
                            {
                                case "left":
                                    settings.Alignment = PhoneticAlignmentType.Left;
                                    break;
                                case "center":
                                    settings.Alignment = PhoneticAlignmentType.Center;
                                    break;
                                case "distributed":
                                    settings.Alignment = PhoneticAlignmentType.Distributed;
                                    break;
                                case "noControl":
                                    settings.Alignment = PhoneticAlignmentType.NoControl;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "type":
                            switch(rdr.Value0) {
                                case "fullwidthKatakana":
                                    settings.PhoneticType = PhoneticType.FullWidthKatakana;
                                    break;
                                case "halfwidthKatakana":
                                    settings.PhoneticType = PhoneticType.HalfWidthKatakana;
                                    break;
                                // Only the exact spelling with a capital H matches.
                                case "Hiragana":
                                    settings.PhoneticType = PhoneticType.Hiragana;
                                    break;
                                case "noConversion":
                                    settings.PhoneticType = PhoneticType.None;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
                // Returns from the attributes to the element, so the Skip below consumes the whole
                // element.
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        /// <summary>
        /// Builds one string from an si-style element. Text in a t element goes to str. Each r run
        /// is appended to text, and its offset and font are recorded in indexArr. Elements starting
        /// with r that are longer than one letter are read as phonetic runs, and p elements as
        /// phonetic properties.
        /// </summary>
        internal static RefString ReadSi(XmlTextReader rdr, WorksheetCollection sheets, Hashtable fontMap, bool preserve)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return new RefString("", 0);
            }

            string str = null;
            StringBuilder text = null; short[] indexArr = null; int rCount = 0;
            PhoneticSettings phonetic = null;
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName[0])
                {
                    case 't':
                        if (!rdr.IsEmptyElement)
                        {
                            // The element's own space attribute or the caller's preserve flag
                            // keeps whitespace; the flag is reset right after so later reads are
                            // unaffected.
                            rdr.Preserve = preserve || IsPreserve(rdr);
                            str = rdr.ReadStringElement();
                            rdr.Preserve = false;
                        }
                        else rdr.Skip();
                        break;
                    case 'r':
                        if (!rdr.IsEmptyElement)
                        {
                            if (rdr.LocalName.Length == 1)
                            {
                                if (text == null)
                                {
                                    text = new StringBuilder();
                                    // Room for one run, as a start-offset and font-index pair.
                                    indexArr = new short[2];
                                }
                                else if (rCount * 2 >= indexArr.Length)
                                {
                                    // Grows once the array is full. For example, after the first
                                    // run the length is 2, so it grows to 52 and holds 26 runs.
                                    short[] narr = new short[rCount * 2 + 50];
                                    Array.Copy(indexArr, narr, indexArr.Length);
                                    indexArr = narr;
                                }

                                int rr = ReadR(rdr, text, rCount, indexArr, sheets, preserve);
                                rCount += rr;
                            }
                            else
                            {
                                if (phonetic == null)
                                {
                                    phonetic = new PhoneticSettings();
                                }
                                // The phonetic run's default end is derived from the length of any
                                // t text read before it; with no t text yet, size is 0.
                                PhoneticRun pr = ReadRPh(rdr, str == null ? 0 : str.Length, preserve);
                                phonetic.PhoneticRuns.Add(pr);
                            }
                        }
                        else rdr.Skip();
                        break;
                    case 'p':
                        if (phonetic == null)
                        {
                            phonetic = new PhoneticSettings();
                        }
                        ReadPhoneticPr(rdr, phonetic, fontMap);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            // Phonetic settings with no runs are dropped, so a lone properties element does not
            // force a phonetic string.
            if (phonetic != null && phonetic.PhoneticRuns.Count == 0) {
                phonetic = null;
            }
            RefString rs = null;
            if (rCount == 0 && phonetic == null)
            {
                if (str == null) str = "";
                rs = new RefString(str, 0);
            }
            else if (rCount == 1 && indexArr[1] == -1 && phonetic == null)
            {
                str = text.ToString();
                rs = new RefString(str, 0);
            }
            else
            {
                byte[] richs = null;
                if (rCount != 0)
                {
                    int start = 0, sCount = rCount;
                    // Only the first run can hold -1, because ReadR gives -1 only when rCount is
                    // 0. That run starts at offset 0 with the default font, so it is left out of
                    // the format array.
                    if (indexArr[1] == -1)
                    {
                        sCount--;
                        start = 1;
                    }

                    if (sCount > 0)
                    {
                        richs = new byte[sCount * 4];
                        for (int i = 0; i < sCount; i++)
                        {
                            // Each format entry is 4 bytes: the start offset, then the font index,
                            // each as low byte then high byte. For example, runs "Hello" without a
                            // font and "World" with font 7 give indexArr [0,-1,5,7], sCount 1 and
                            // richs [5,0,7,0].
                            short idx = indexArr[start * 2];
                            short fidx = indexArr[start * 2 + 1];
                            start++;
                            int cd = i * 4;
                            richs[cd] = (byte)(idx & 255);
                            richs[cd + 1] = (byte)((idx >> 8) & 255);
                            richs[cd + 2] = (byte)(fidx & 255);
                            richs[cd + 3] = (byte)((fidx >> 8) & 255);
                        }
                    }
                    // When runs exist their combined text replaces any plain t text.
                    str = text.ToString();
                }
                if (phonetic != null)
                {
                    rs = new PhoneticString(str, richs, phonetic);
                }
                else if (richs != null)
                {
                    rs = new RichText(str, richs, 0);
                }
                else rs = new RefString(str, 0);
            }
            return rs;
        }

        /// <summary>
        /// Reads one phonetic run. sb and eb are inclusive character positions in the base text,
        /// and both default to cover all size characters. For example, sb=2 and eb=3 give
        /// StartIndex 2 and Length 2. The null return for an empty element is not reached from
        /// ReadSi, which only calls this for non-empty elements.
        /// </summary>
        private static PhoneticRun ReadRPh(XmlTextReader rdr, int size, bool preserve)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            PhoneticRun pr = new PhoneticRun();
            int sb = 0, eb = size - 1;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "sb":
                            sb = rdr.GetIntValue(1);
                            break;
                        case "eb":
                            eb = rdr.GetIntValue(1);
                            break;
                        default:
                            break;
                    }
                }
            }
            pr.StartIndex = sb;
            pr.Length = eb - sb + 1;
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.IsEmptyElement)
                {
                    rdr.Skip();
                    continue;
                }
                if (rdr.LocalName[0] == 't')
                {
                    rdr.Preserve = preserve || IsPreserve(rdr);
                    string valueRead = rdr.ReadStringElement();
                    rdr.Preserve = false;
                    pr.Value = valueRead;
                    continue;
                }
                else
                {
                    rdr.Skip();
                }
            }
            return pr;
        }

        /// <summary>
        /// Appends one run's text and records its start offset and font at slot rCount. It returns
        /// 1 when a run was recorded and 0 when the run added no text, in which case idxArr is left
        /// as it was. The caller must already have made room for slot rCount.
        /// </summary>
        private static int ReadR(XmlTextReader rdr, StringBuilder text, 
			int rCount, short[] idxArr, WorksheetCollection sheets, bool preserve)
		{
			if (rdr.IsEmptyElement)
			{
				// Unlike other empty elements, which are skipped, an empty run aborts the import.
				throw new CellsException(ExceptionType.InvalidData, "Invalid r element");
			}

            int start = (short)text.Length;
            DataFont f = null;
            rdr.Read();
            while (rdr.MoveToNextElement() )
			{
				if(rdr.IsEmptyElement)
				{
					rdr.Skip();
					continue;
				}
				switch(rdr.LocalName[0])
				{
					case 'r':
                        // The run-properties element also starts with r; its font is read with
                        // rFont as the font-name element.
                        f = ImpStyles.ReadFontInfo(rdr, sheets, "rFont");
						break;
					case 't':
						rdr.Preserve = preserve || IsPreserve(rdr);
						string valueRead = rdr.ReadStringElement();
						rdr.Preserve=false;
						text.Append(valueRead);
						break;
					default:
						rdr.Skip();
						break;
				}
			}
            if (start == text.Length) return 0;//empty data
			int fIdx = 0;
            // A font-less first run gets -1 and is later treated as unformatted; a font-less later
            // run gets index 0.
            if (rCount == 0 && f == null) fIdx = -1;//first rp use null font;
			if (f != null) {
                // The run's font is registered with the workbook, and the index returned is stored
                // for the run.
                fIdx = OpenXMLUtil.AddFont(f, sheets);
			}
            idxArr[rCount * 2] = (short)start;
            idxArr[rCount * 2 + 1] = (short)fIdx;
            return 1;
		}


        /// <summary>
        /// Any non-null value of a space attribute counts, not only the value preserve.
        /// </summary>
        internal static bool IsPreserve(XmlTextReader rdr)
        {
            NodeData nd = rdr.GetAttributeNode("space", (string)null);
            return (nd != null && !nd.IsNullValue);
        }

        /// <summary>
        /// Removes leading and trailing spaces, tabs, carriage returns and line feeds; a string
        /// made only of those becomes empty. valRead must be non-empty, since its first character
        /// is read without a check. For example, "  ab " trims to "ab" (i=2, i2=3).
        /// </summary>
        internal static string TrimStr(string valRead)
        {
            char[] chars = valRead.ToCharArray();
            if (Trimable(chars[0]))
            {
                int i = 1;
                for (; i < chars.Length; i++)
                {
                    if (!Trimable(chars[i])) break;
                }
                if (i == chars.Length) return "";
                if (Trimable(chars[chars.Length - 1]))
                {
                    int i2 = chars.Length - 2;
                    for (; i2 > i; i2--)
                    {
                        if (!Trimable(chars[i2])) break;
                    }
                    return valRead.Substring(i, i2 - i + 1);
                }
                return valRead.Substring(i);
            }
            else if (Trimable(chars[chars.Length - 1]))
            {
                int i2 = chars.Length - 2;
                for (; i2 > 0; i2--)
                {
                    if (!Trimable(chars[i2])) break;
                }
                return valRead.Substring(0, i2 + 1);
            }
            else
                return valRead;
        }

        private static bool Trimable(char c)
        {
            return c == ' ' || c == '\n' || c == '\r' || c == '\t';
        }

        /// <summary>
        /// Moves past the declaration and whitespace, then reports whether the reader sits on an
        /// sst element.
        /// </summary>
        private bool DoPrepare(XmlTextReader tr)
        {
            tr.MoveToContent();
            if (tr.NodeType != XmlNodeType.Element || tr.LocalName != "sst")
            {
                return false;
            }
            return true;
        }
    }
}
