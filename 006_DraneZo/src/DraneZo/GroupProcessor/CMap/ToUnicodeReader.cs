/*
 * Builds a map from 16-bit codes to Unicode strings out of CMap data and uses it to rewrite text.
 * The constructor either parses the whole buffer or, when isPfb is set, each chunk that RawParser
 * yields. Chunks typed Text are read as range entries and chunks typed Image as single-code
 * entries. The constructor then records the smallest and largest key, and Translate uses that span
 * to skip codes before looking them up. Translate reads two bytes of text per code.
 */
#region Using Directives

using System;
using System.Text;
using System.Collections.Generic;
using DraneZo.Document.Parser;
using DraneZo.Document.Parser.Data;
using DraneZo.LowLevel;
using DraneZo.Rendering;
using System.Linq;

#endregion

namespace DraneZo.GroupProcessor.CMap
{
    [Serializable]
    internal sealed class ToUnicodeReader
    {
        /// <summary>
        /// Values can hold more than one char. Entries are added with Add, so a repeated code
        /// throws ArgumentException.
        /// </summary>
        private Dictionary<ushort, string> ToUnicode = new Dictionary<ushort, string>();
		private ushort MinCID;
		/// <summary>
		/// These initial values are overwritten by the min/max pass at the end of the constructor.
		/// </summary>
		private ushort MaxCID = 0xFFFF;

        public ToUnicodeReader(byte[] tounicode, bool isPfb)
        {
			if (!isPfb)
				Parse(tounicode);
			else
			{
				RawParser rp = new RawParser(tounicode);

				foreach (RawData raw in rp)
				{
					Parse(raw);
				}
			}

			// If nothing was parsed, min stays 0xFFFF and max 0, so Translate's range check
			// rejects every code.
			Parse(ToUnicode, out MinCID, out MaxCID);

        }

		public void Translate(ref StringBuilder txt)
		{
			// Pads an odd length with '\0' so the last byte still has a partner; note that this
			// changes the caller's builder.
			if (txt.Length % 2 == 1)
				txt.Append('\0');

			StringBuilder sb = new StringBuilder(txt.Length / 2);
			for (int i = 0; i < txt.Length; i+=2)
			{
				// Each char is cut to a byte; the even-index one becomes Low, the odd-index one
				// High, and DigitWord's Value becomes one code char.
				DigitWord u2 = new DigitWord();
				u2.Low = (byte)txt[i];
				u2.High = (byte)txt[i+1];

				sb.Append((char)u2.Value);
			}			
			int j;
			for (j = 0; j < sb.Length; j++)
			{
				string v;
				if (sb[j] >= MinCID && sb[j] <= MaxCID && ToUnicode.TryGetValue((ushort)sb[j], out v))
				{
					// Swaps the code for its mapped string. Moving j to the last inserted char
					// keeps the inserted text from being translated again. For an empty mapping j
					// drops by one, so the char that slid into place is still checked.
					sb.Remove(j, 1);
					sb.Insert(j, v);
					j += v.Length - 1;
				}
			}
			// The caller's reference now points to a new builder of translated text.
			txt = sb;
		}

        private void Parse(byte[] data)
        {
			RawParser raw;

			ByteScanner scanner = new ByteScanner(data, null);
			// The CMapName search stops at the first def, so only a name declared before it
			// counts.
			int idxDef = scanner.IndexOf(0, data.Length, CMapData.Def);
			int idxName = scanner.IndexOf(0, idxDef, CMapData.CMapName);
			if (idxName != -1)
			{
				// Reads the name after the CMapName operator. It then takes the body from past def
				// up to endcmap and trims CR and LF bytes from both ends.
				idxName += Operators.CMapNameLength;
				string name = ArrayMaster.GetString(data, idxName);
				idxDef += Operators.DefLength;
				int offset = scanner.IndexOf(idxDef, data.Length, CMapData.EndCMap);
				while (scanner.Read(idxDef) == '\n' || scanner.Read(idxDef) == '\r')
				{
					idxDef++;
				}
				offset--;
				while (scanner.Read(offset) == '\n' || scanner.Read(offset) == '\r')
				{
					offset--;
				}

				byte[] code = scanner.Read(idxDef, offset + 1);

				Queue<FontFile> file = new Queue<FontFile>();
				// The decoder gets a one-entry queue holding just the CMap name, with no font
				// data.
				file.Enqueue(new FontFile { Name = name, Data = null });

				raw = new RawParser(CMapDecoder.DecodeCMap(code, file));
			}
			else
			{
				// With no CMapName present, the bytes go straight to RawParser.
				raw = new RawParser(data);
			}
            

			foreach (RawData rd in raw)
			{
				Parse(rd);
			}
        }

		private void Parse(RawData rd)
		{
			// Raw types other than Text and Image are ignored.
			switch (rd.RawType)
			{

				case RawParser.RawTypes.Text:
					ParseBfRange(rd.Data);
					break;
				case RawParser.RawTypes.Image:
					ParseBfChar(rd.Data);
					break;
			}
		}

        private void ParseBfRange(byte[] data)
        {
            for (int offset = 0; offset < data.Length; offset++)
            {
                if (data[offset] == (byte)'<')
                {
                    // Reads the start code after '<'. The jump of three bytes plus the
                    // pre-increment scan finds the next '<', which holds the end code.
                    int startCID = ArrayMaster.ParseInt(data, offset + 1);
                    offset += 3;
                    while (data[++offset] != (byte)'<')
                    {
                    }
                    int endCID = ArrayMaster.ParseInt(data, offset + 1);
                    offset += 3;
                    while (data[++offset] != (byte)'<' && data[offset] != (byte)'[')
                    {
                    }
                    // A '<' here begins a starting Unicode value; a '[' begins a list with one
                    // string per code.
                    if (data[offset] == (byte)'<')
                    {
                        int tStart = ArrayMaster.ParseInt(data, offset + 1);
                        // Skips most of the value; the loop's own increment carries the scan on.
                        offset += 5;
						Parse(startCID, endCID, tStart);
					}
                    else
                    {
                        if (data[offset] == (byte)'[')
                        {
                            List<string> gidEnd = new List<string>();
                            offset++;
                            while (data[offset] != (byte)']')
                            {
                                if (data[offset] == (byte)'<')
                                {
                                    List<byte> hex = new List<byte>(4);
                                    offset++;
                                    while (data[offset] != (byte)'>')
                                    {
                                        // Two hex digits make one byte, so "<0041>" becomes bytes
                                        // 0x00 0x41, which decode as big-endian UTF-16 to "A".
                                        byte b = (byte)ArrayMaster.HexToInt((char)data[offset]);
                                        b <<= 4;
                                        b += (byte)ArrayMaster.HexToInt((char)data[offset + 1]);
                                        hex.Add(b);
                                        offset += 2;
                                    }
                                    gidEnd.Add(Encoding.BigEndianUnicode.GetString(hex.ToArray()));
                                }
                                offset++;
                            }
                            // The list must hold at least end minus start plus one strings, or
                            // indexing past its end throws.
                            Parse(startCID, endCID, gidEnd.ToArray());
						}
                    }
                }
            }
        }

        private void ParseBfChar(byte[] data)
        {
            for (int offset = 0; offset < data.Length; offset++)
            {
                if (data[offset] == (byte)'<')
                {
                    // The code is cast to ushort when stored, so only its low 16 bits count as the
                    // key.
                    int gid = ArrayMaster.ParseInt(data, offset + 1);
                    offset += 3;
                    while (data[++offset] != (byte)'<')
                    {
                    }
                    List<byte> b = new List<byte>(4);
                    offset++;
                    while (data[offset] != (byte)'>')
                    {
                        byte val = (byte)ArrayMaster.HexToInt((char)data[offset]);
                        val <<= 4;
                        val += (byte)ArrayMaster.HexToInt((char)data[offset + 1]);
                        b.Add(val);
                        offset += 2;
                    }
                    string str = Encoding.BigEndianUnicode.GetString(b.ToArray());
                    ToUnicode.Add((ushort)gid, str);
                }
            }
        }
        private void Parse(int startCID, int endCID, string[] gidEnd)
        {
            int index = 0;
            while (startCID <= endCID)
            {
                ToUnicode.Add((ushort)startCID, gidEnd[index]);
                startCID++;
                index++;
            }
        }

        /// <summary>
        /// Gives every code in the range one char that rises with it: start 0x20, end 0x22 and
        /// value 0x41 map to "A", "B" and "C".
        /// </summary>
        private void Parse(int startCID, int endCID, int endGID)
        {
            int index = 0;
            while (startCID <= endCID)
            {
                ToUnicode.Add((ushort)startCID, new string((char)endGID, 1));
                startCID++;
                index++;
                endGID++;
            }
        }
		/// <summary>
		/// A single pass over a copy of the keys finds the smallest and largest code.
		/// </summary>
		private void Parse(Dictionary<ushort, string> tu, out ushort minCID, out ushort maxCID)
		{
			minCID = (ushort)0xFFFF;
			maxCID = 0x0000;
			var ar = new ushort[tu.Count];
			tu.Keys.CopyTo(ar, 0);
			ushort temp = 0;

			for (int i = 0; i < tu.Count; i++)
			{
				temp = ar[i];
				if (temp > maxCID)
					maxCID = temp;
				if (temp < minCID)
					minCID = temp;
			}
		}
    }
}
