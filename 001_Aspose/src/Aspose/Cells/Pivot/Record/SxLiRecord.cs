/*
 * Serializes pivot lines into a BIFF record (identifier 0x00B5), writing each line's int array as
 * 2-byte values. At most 8224 bytes go into this record's body or any one continue record. SetData
 * decides whether everything fits in one record, or how lines are spread over extra ContinueRecord
 * objects. WriteRecord emits the main record first, then the continue records in the order they
 * were built.
 */
using Aspose.Cells.Record;
using Aspose.Cells.Xls;
using System;
using System.Collections.Generic;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxLiRecord.
	/// </summary>
	internal class SxLiRecord : BIFFRecord
	{
        /// <summary>
        /// Continue records built by the last SetData call, or null when everything fit in the main
        /// record.
        /// </summary>
        System.Collections.ArrayList m_continues ;

        internal SxLiRecord()
        {
            Identifier = 0x00B5;
        }
		internal void SetData(List<PivotLine> sxli)
		{
            // Reset first, so a repeated SetData call never writes continue records left over from
            // an earlier call.
            m_continues = null;
			if (sxli == null || sxli.Count == 0)
			{
				// With no lines, the record is 8 zero bytes.
				Length = 8;
				data = new byte[Length];
				return;
			}
			// Every line is assumed to have as many values as the first. dataLen is that count
			// times 2 bytes.
			int itemSize = sxli[0]._sxli.Length;
			int dataLen = itemSize * 2;

            // number is how many whole lines fit in 8224 bytes, and mod is the leftover bytes. For
            // example, lines of 10 values give dataLen 20, number 411 and mod 4.
            int number = 8224/ dataLen;
            int mod = 8224 % dataLen;
            int offset = 0;
            // All lines fit in one record. For example, 100 lines of 20 bytes make a single
            // 2000-byte record.
            if (number >= sxli.Count)
            {
                Length = (short)(dataLen * sxli.Count);
				data = new byte[Length];

                foreach (PivotLine sxli2 in sxli)
                {
                   
                    int[] sxLine =  sxli2._sxli;
                    SetARgsxli(sxLine, data, offset);

                    offset += dataLen;


                }
            }
            else if (mod == 0)
            {

                // Lines divide 8224 exactly, so they are split only at line boundaries. With
                // dataLen 8, 2000 lines become a main record of 1028 lines (8224 bytes) and one
                // continue record of 972 lines.
                m_continues = new System.Collections.ArrayList();
				byte[] buffer = null ;
                for (int i = 0; i < sxli.Count; i++)
                {
                    if (i == 0)
                    {
                        Length = (short)(number * dataLen);
                        data = new byte[Length];
                        buffer = data;
                    }
                    else if (i % number == 0)
                    {

                        ContinueRecord r = new ContinueRecord();
                        // The new continue record holds the remaining lines, up to number of them.
                        int rest = sxli.Count - i;
                        int len = rest > number ? number : rest;
                        int lenRec = len * dataLen;
                        buffer = new byte[lenRec];
                        r.SetData(buffer);
                        m_continues.Add(r);

                        offset = 0;

                    }
                    SetARgsxli(sxli[i]._sxli, buffer, offset);

                    offset += dataLen;

                }


            }
            else
            {

                m_continues = new System.Collections.ArrayList();
                byte[] buffer = null;
                int relativeIndex = 0;
                for (int i = 0; i < sxli.Count; i++)
                {


                    if (i == 0)
                    {
                        // Lines do not divide 8224 evenly. The main record is filled to exactly
                        // 8224 bytes, and one line is split across each record boundary.
                        Length = 8224;
                        data = new byte[Length];
                        buffer = data;
                    }

                    else if (relativeIndex == number)
                    {

                        //half next;

                        int[] arRgsxli = sxli[i]._sxli;
                        int m = 0;
                        // The first mod/2 values fill the last mod bytes of the current buffer.
                        // mod is always even here, because dataLen and 8224 are even.
                        for (; m < mod / 2; m++)
                        {
                            System.Array.Copy(BitConverter.GetBytes((ushort)arRgsxli[m]), 0,
                                buffer, offset, 2);
                            offset += 2;
                        }

                        ContinueRecord r = new ContinueRecord();
                        int restLen = dataLen - mod;

                        relativeIndex = 0;
                        // The new buffer already starts with restLen bytes of the split line, so
                        // its capacity is recomputed. For example, with dataLen 20 and mod 4,
                        // restLen is 16, the new number is (8224-16)/20 = 410 and the new mod is
                        // 8.
                        number = (8224 - restLen) / dataLen;
                        mod = (8224 - restLen) % dataLen;

                        int rest = sxli.Count - i - 1;
                        // A full 8224 bytes is used when more lines remain than fit. Otherwise the
                        // buffer holds exactly the tail of the split line plus the remaining
                        // lines.
                        int len = rest > number ? 8224 : rest * dataLen + restLen;

                        buffer = new byte[len];

                        r.SetData(buffer);
                        m_continues.Add(r);

                        offset = 0;

                        for (; m < arRgsxli.Length; m++)
                        {

                            System.Array.Copy(BitConverter.GetBytes((ushort)arRgsxli[m]), 0,
                                buffer, offset, 2);
                            offset += 2;

                        }
                        // The split line has been written in full, so the common write and
                        // relativeIndex increment are skipped for it.
                        continue;

                    }

                    SetARgsxli(sxli[i]._sxli, buffer, offset);

                    offset += dataLen;

                    relativeIndex++;
                }




            }

		}

		/// <summary>
		/// Writes each value as an unsigned 16-bit number at 2-byte steps. Zero values are skipped,
		/// which relies on the buffer already being zeroed.
		/// </summary>
		internal static void SetARgsxli(int[] regsxli , byte[] buffer , int offset)
		{
			for(int j = 0 ; j < regsxli.Length ; j++)
			{
				if(regsxli[j] != 0)
				{
					System.Array.Copy(System.BitConverter.GetBytes((ushort)regsxli[j]),0,
						buffer, offset, 2);
				}

				offset+=2;
			}
		}

        /// <summary>
        /// The continue records must follow the main record directly in the stream, in their
        /// original order.
        /// </summary>
        internal override void WriteRecord(DataOutStream outStream)
        {
            base.WriteRecord(outStream);

            if (m_continues != null)
            {
                foreach (ContinueRecord c in m_continues)
                {
                    c.WriteRecord(outStream);
                }
            }
        }
	}
}
