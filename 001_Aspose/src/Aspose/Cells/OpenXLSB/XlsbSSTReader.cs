/*
 * Parses one shared-string item from a record's bytes into the matching string object. A flag byte
 * selects rich-text runs and phonetic data, and the result type follows from which of them were
 * present. Both the rich runs and the first phonetic run carry sheet-local font indices, which are
 * rewritten through the caller's font map. The constructor takes the workbook from the owning
 * reader, and Read only wraps the stream.
 */
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.OpenXML;
using System;
using System.Collections;
using System.IO;

namespace Aspose.Cells.OpenXLSB
{
    internal class XlsbSSTReader
    {
        [CXXRawPointerMember]
        private Workbook workbook;
        private BinaryReader reader;
        [CXXRawPointerMember]
        private XlsbReader xlsbReader;

        internal XlsbSSTReader(XlsbReader xlsbReader)
        {
            this.xlsbReader = xlsbReader;
            this.workbook = xlsbReader._workbook;

        }

        internal void Read(Stream stream)
        {
            this.reader = new BinaryReader(stream);

        }

        /// <summary>
        /// Reads from offset onward and leaves recordData unchanged. fontMap turns a record's font
        /// index into the workbook's index, and only indices below the map's count are looked up.
        /// </summary>
        internal static RefString ReadRefString(byte[] recordData, int offset, Hashtable fontMap)
        {
            // Bit 0 of the leading byte marks rich runs and bit 1 marks phonetic data; the text
            // comes straight after that byte.
            bool fRich = (recordData[offset] & 0x01) != 0;
            bool fPhonetic = (recordData[offset] & 0x02) != 0;
            offset++;
            string value = null;
            value = XlsbHelper.GetString(recordData, ref offset);

            byte[] runs = null;
            PhoneticSettings phonetic = null;
            RefString item = null;

            if (fRich)
            {
                // The run count is clamped to what the remaining bytes can hold. With 20 bytes
                // left, availableRuns is 5, so a stored count of 9 becomes 5 and a negative count
                // becomes 0.
                int count = BitConverter.ToInt32(recordData, offset);
                offset += 4;
                int availableRuns = (recordData.Length - offset) / 4;
                if (count < 0)
                {
                    count = 0;
                }
                else if (count > availableRuns)
                {
                    count = availableRuns;
                }
                runs = new byte[count * 4];
                for (int i = 0; i < count; i++)
                {
                    // Each 4-byte run is copied whole, then its bytes 2-3 are overwritten with the
                    // remapped font index; out-of-range indices keep their original value.
                    System.Array.Copy(recordData, offset, runs, i * 4, 4);
                    int runOffset = BitConverter.ToUInt16(recordData, offset + 2);
                    if (runOffset < fontMap.Count)
                    {
                        int globalrun = (int)fontMap[runOffset];
                        System.Array.Copy(BitConverter.GetBytes((UInt16)globalrun), 0, runs, i * 4 + 2, 2);
                    }
                    offset += 4;
                }
            }
            if (fPhonetic)
            {
                phonetic = new PhoneticSettings();
                phonetic.PhoneticRuns = new PhoneticRunCollection();
                string _string = XlsbHelper.GetString(recordData, ref offset);
                int phonecount = BitConverter.ToInt32(recordData, offset);
                offset += 4;
                // Each phonetic run takes 12 bytes. The loop also stops at the end of the data,
                // even if phonecount claims more runs.
                for (int i = 0; i < phonecount && offset < recordData.Length; i++)
                {
                    PhoneticRun pr = new PhoneticRun();
                    int start = BitConverter.ToUInt16(recordData, offset);
                    // A run's text spans from its start to the next run's start, read 12 bytes
                    // ahead; a run with no full successor takes the rest of the phonetic string.
                    if (offset + 12 >= recordData.Length)
                    {
                        pr.Value = _string.Substring(start);
                    }
                    else
                    {
                        int end = BitConverter.ToUInt16(recordData, offset + 12);
                        pr.Value = _string.Substring(start, end - start);
                    }
                    pr.StartIndex = BitConverter.ToUInt16(recordData, offset + 2);
                    pr.Length = BitConverter.ToUInt16(recordData, offset + 4);
                    // Font and option settings are taken from the first run only and apply to the
                    // whole phonetic block.
                    if (i == 0)
                    {
                        int foncID = BitConverter.ToUInt16(recordData, offset + 6);
                        if (foncID < fontMap.Count)
                        {
                            foncID = (int)fontMap[foncID];
                        }
                        phonetic.FontId = foncID;
                        phonetic.Option = recordData[offset + 8];
                    }
                    offset += 12;
                }
            }
            // Phonetic data wins over runs. Runs is non-null whenever the rich flag was set, even
            // with zero runs, so such an item still becomes RichText.
            if (phonetic != null)
            {
                item = new PhoneticString(value, runs, phonetic);

            }
            else if (runs != null)
            {
                item = new RichText(value, runs, 0);
            }
            else
            {
                item = new RefString(value, 0);
            }
            return item;
        }
    }
}
