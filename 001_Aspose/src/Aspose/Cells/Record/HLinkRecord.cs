/*
 * Builds the byte payload of a hyperlink record for a cell range. The constructor passes to
 * SetURLORFile, which picks a layout by the shape of the link text (UNC path, drive-letter path,
 * relative or local file, or URL) and fills the inherited data and Length. Every layout starts
 * with eight bytes of row and column bounds, a fixed 20-byte block at offset 8 and a flags byte at
 * 28. It then writes length-prefixed UTF-16 or 8-bit strings in order, advancing a running pos.
 * Each builder computes Length before allocating data, so its size formula must match the bytes it
 * writes.
 */
using System;
using System.Data;
using System.Text;
using Aspose.Cells.Xls;
using System.Text.RegularExpressions;

namespace Aspose.Cells.Record
{
	internal class HLinkRecord : BIFFRecord
	{
		/// <summary>
		/// Set only by SetAbsoluteFile, from the hyperlink; the other builders take an area
		/// parameter that hides this field.
		/// </summary>
		private CellArea area;
		/// <summary>
		/// Scratch buffer for a fixed byte block; each builder reassigns it just before copying it
		/// into data.
		/// </summary>
		private byte[] unknownBytes = null;
		/// <summary>
		/// Fixed 16-byte block, copied only for absolute URLs in SetURLORFile.
		/// </summary>
		private byte[] urlUnknown = null;

        internal HLinkRecord(CellArea area, string stringShow, string stringLink, Hyperlink hlink)
		{
			Identifier = XlsRecordConstants.TYPE_HLINK;
			SetURLORFile(area, stringShow, stringLink, hlink);
		}


		/// <summary>
		/// Lays out a drive-letter path of at most 255 characters, reading the address and display
		/// text from hlink rather than from the strings passed to the constructor. The path is
		/// stored as an 8-bit copy, with a full UTF-16 copy appended when needed. Example: address
		/// C:\a.xls with no display text and no '#' gives 32 + 18 + (8 + 1 + 4) + 28 = 91 bytes.
		/// </summary>
		void SetAbsoluteFile(Hyperlink hlink)
		{
            string subAddress = null;

            //Location
            int sharpIndex = hlink.Address.IndexOf('#');
            string addressString = hlink.Address;
            string stringToShow = hlink.TextToDisplay;
            bool hasDisplay = !string.IsNullOrEmpty(stringToShow);

            // Splits at the first '#', unlike SetUNCFile, which uses the last one; the text after
            // it becomes the sub-address and is left out of the path.
            if (sharpIndex != -1)
            {
                subAddress = addressString.Substring(sharpIndex + 1);
                addressString = addressString.Substring(0, sharpIndex);
            }

            // Truncation happens after the split, so only the path part is capped and the
            // sub-address keeps its full length.
            if(addressString.Length > 255) addressString = addressString.Substring(0, 255);

            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(addressString);

            int i = 0;
			foreach (byte b in bytes)
			{
				if (b != 0) i++;
			}

            // For ASCII text without NUL, each character gives one nonzero and one zero byte, so i
            // equals half the byte count; a character with two nonzero bytes, or none, changes the
            // count and adds the UTF-16 extension.
            bool isLong = (i == bytes.Length / 2) ? false : true;        

			// Keeps only the nonzero bytes, which for ASCII text is its 8-bit form.
			byte[] fileLinkTarget = new byte[i];

            i = 0;
            for (int x = 0; x < bytes.Length; x++)
            {
				byte b = bytes[x];
				if (b != 0)
				{
					fileLinkTarget[i] = b;
					i++;
				}
			}
						
			Identifier = XlsRecordConstants.TYPE_HLINK;
			// The size terms follow the write order below: the 32-byte header, the display string
			// with its 4-byte count and 2-byte terminator, the 16-byte block plus 2 zero bytes,
			// the 8-bit path with its count and terminator, then 24 fixed bytes and a 4-byte field
			// that stays zero when there is no UTF-16 copy.
			Length = 32;
            if (hasDisplay) Length += (short)(6 + stringToShow.Length * 2);
			Length += 18;
			//URL present	
			Length += (short) (fileLinkTarget.Length + 1 + 4);
			//empty text
			Length += 28;

            // The UTF-16 copy adds a 4-byte byte count, 2 marker bytes and the text, on top of the
            // 4-byte size field already counted in the 28.
            if (isLong) Length += (short)(6 + addressString.Length * 2);
            if (subAddress != null) Length += (short)(4 + subAddress.Length * 2 + 2);

			data = new byte[Length];
			//row			
			area = hlink.Area;
			Array.Copy(BitConverter.GetBytes((ushort)area.StartRow), 0, data, 0, 2);
			//last row
			Array.Copy(BitConverter.GetBytes((ushort)area.EndRow), 0, data, 2, 2);
			//first column
			data[4] = (byte)area.StartColumn;
			//last Column			
			data[6] = (byte)area.EndColumn;
			//Guid			                            
			unknownBytes = new byte[]{
				0xD0,0xC9, 0xEA,0x79,
                0xF9, 0xBA, 0xCE, 0x11,
                0x8C, 0x82, 0x00, 0xAA,
                0x00, 0x4B, 0xA9, 0x0B, 
				0x02, 0x00, 0x00, 0x00};

			Array.Copy(unknownBytes, 0, data, 8, 20);
			unknownBytes = null;
			//HLink Flags
			data[28] = 0x3;

            // Bit 0x08 is set exactly when a sub-address is written at the end.
            if (subAddress != null) data[28] |= 0x08;


			int pos = 32;

			
			if(hasDisplay)
			{
				// Display text adds bits 0x14. The string is stored as a character count that
				// includes the terminator, then the UTF-16 characters, then two zero bytes left by
				// the allocation.
				data[28] |= 0x14;				
				Array.Copy(BitConverter.GetBytes((int)(stringToShow.Length + 1)), 0, data, pos, 4);
				pos += 4;
				Array.Copy(System.Text.Encoding.Unicode.GetBytes(stringToShow), 0, data, pos, stringToShow.Length * 2);
				pos += stringToShow.Length * 2 + 2;
			}
			//guid
			unknownBytes = new byte[]{0x03, 0x03, 0x00, 0x00, 0x00,
				0x00, 0x00, 0x00, 0xC0, 0x00, 0x00, 0x00,
				0x00, 0x00, 0x00, 0x46};
			Array.Copy(unknownBytes, 0, data, pos, 16);
			unknownBytes = null;
			// Advances 18, not 16: the two bytes after the block stay zero.
			pos += 18;
			//url length
			Array.Copy(BitConverter.GetBytes((int)(fileLinkTarget.Length+1)), 0, data, pos, 4);
			pos += 4;
			//url
			Array.Copy((Array)fileLinkTarget, 0, data, pos, fileLinkTarget.Length);
			// The extra skipped byte leaves the 8-bit path NUL-terminated in the zeroed array.
			pos += fileLinkTarget.Length + 1;

			unknownBytes = new byte[24];
			unknownBytes[0] = 0xFF;
			unknownBytes[1] = 0xFF;
			unknownBytes[2] = 0xAD;
			unknownBytes[3] = 0xDE;
			Array.Copy(unknownBytes, 0, data, pos, 24);
			pos += 24;

            if (isLong)
            {
                // The size field counts the 4-byte byte count, the 2 marker bytes and the UTF-16
                // bytes that follow.
                i = bytes.Length + 6;
                Array.Copy(BitConverter.GetBytes((i)), 0, data, pos, 4);
                pos += 4;
                Array.Copy(BitConverter.GetBytes(bytes.Length), 0, data, pos, 4); 
                pos += 4;
                data[pos] = 0x03; // The unknown byte, which specifies that the following string is NOT   
                pos += 2;         //  a DBCS-character string,
                Array.Copy(bytes, 0, data, pos, bytes.Length); 
                pos += bytes.Length;
            }
            else pos += 4;

            // The count includes the terminator; the two trailing zero bytes come from the
            // allocation.
            if (subAddress != null)
            {
                    //jump marker length
                Array.Copy(BitConverter.GetBytes((int)(subAddress.Length + 1)), 0, data, pos, 4);
                        pos += 4;
                        //jump marker
                Array.Copy(System.Text.Encoding.Unicode.GetBytes((string)(subAddress)), 0, data, pos, (subAddress).Length * 2);
            }
		}


        #region new feature HyperlinkLocal
        /// <summary>
        /// Lays out a path starting with two backslashes as display text and full path, both in
        /// UTF-16 with counts that include a terminator. Example: display and path both \\s\f (4
        /// characters) with no '#' give 44 + 2 * (4 + 4) = 60 bytes, that is a 32-byte header plus
        /// 4 + 8 + 2 for each string.
        /// </summary>
        void SetUNCFile(CellArea area, string stringShow, string address)
        {
            string subAddress = null;

            //Location
            int sharpIndex = address.LastIndexOf('#');
            if (sharpIndex != -1)
            {
                subAddress = address.Substring(sharpIndex + 1);
                address = address.Substring(0, sharpIndex);
            }

            Length = (short)(44 + 2 * (stringShow.Length + address.Length));
            if (subAddress != null) Length += (short)(4 + subAddress.Length * 2 + 2);

            data = new byte[Length];

            Array.Copy(BitConverter.GetBytes((ushort)area.StartRow), 0, data, 0, 2);

            Array.Copy(BitConverter.GetBytes((ushort)area.EndRow), 0, data, 2, 2);

            data[4] = (byte)area.StartColumn;

            data[6] = (byte)area.EndColumn;

            unknownBytes = new byte[]{
				    0xD0,0xC9, 0xEA,0x79,
                    0xF9, 0xBA, 0xCE, 0x11,
                    0x8C, 0x82, 0x00, 0xAA,
                    0x00, 0x4B, 0xA9, 0x0B, 
				    0x02, 0x00, 0x00, 0x00};

            Array.Copy(unknownBytes, 0, data, 8, 20);

            data[28] = 0x17;
            data[29] = 0x01;
            if (subAddress != null) data[28] |= 0x08;

            Array.Copy(BitConverter.GetBytes(stringShow.Length + 1), 0, data, 32, 4);

            Array.Copy(System.Text.Encoding.Unicode.GetBytes(stringShow), 0, data, 36, 2 * stringShow.Length);

            // Skips the display string's 2-byte terminator, which the allocation leaves zero.
            int pos = 38 + 2 * stringShow.Length;

            Array.Copy(BitConverter.GetBytes(address.Length + 1), 0, data, pos, 4);
            pos += 4; 

            Array.Copy(System.Text.Encoding.Unicode.GetBytes(address), 0, data, pos, 2 * address.Length);

            pos += 2 + 2 * address.Length;
            if (subAddress != null)
            {
                Array.Copy(BitConverter.GetBytes((int)(subAddress.Length + 1)), 0, data, pos, 4);
                pos += 4;

                Array.Copy(System.Text.Encoding.Unicode.GetBytes(subAddress), 0, data, pos, subAddress.Length * 2);
            }
        }

        /// <summary>
        /// Lays out a relative file path, or a drive-letter path over 255 characters, as an
        /// up-level count, an 8-bit copy, and a UTF-16 copy when the 8-bit form cannot hold the
        /// path. Example: ..\..\a.xls#S has its last ..\ at index 3, so level is 2, the path is
        /// a.xls and the sub-address is S.
        /// </summary>
        void SetLocalFile(CellArea area, string stringShow, string stringLink)
        {
            int level = 0;
            string local;
            // The level equals the number of ..\ segments only when they form an unbroken run at
            // the start.
            int index = stringLink.LastIndexOf(@"..\");
            if (index != -1)
            {
                level = index / 3 + 1;
                local = stringLink.Substring(index + 3);
            }
            else local = stringLink;

            // Only the text between the first and second '#' is kept as the sub-address.
            string[] strs = local.Split('#');
            local = strs[0]; 
            string subAddress = null;
            if (strs.Length > 1)
            {
                subAddress = strs[1];
            }

            byte[] bytes2008, bytes97;
            bytes97 = System.Text.Encoding.ASCII.GetBytes(local);
            bytes2008 = System.Text.Encoding.Unicode.GetBytes(local);

            // The 8-bit copy is enough only when the path has at most 255 characters and every
            // character is ASCII. A character such as é has a zero high byte, but ASCII encoding
            // turns it into '?', so the low-byte comparison catches it.
            bool isString97 = true;
            if (local.Length > 255) isString97 = false;
            else
            {
                for (int i = 0; i < bytes2008.Length; i += 2)
                {
                    if (bytes2008[i + 1] != 0)
                    {
                        isString97 = false;
                        break;
                    }
                    else if (bytes2008[i] != bytes97[i / 2])
                    {
                        isString97 = false;
                        break;
                    }
                }
            }

            // 89 covers the 32-byte header, the display count and terminator, 16 fixed bytes, the
            // 2-byte level, the 8-bit path's count and terminator, 24 fixed bytes and the empty
            // 4-byte extension size.
            Length = (short)(89 + 2 * stringShow.Length + bytes97.Length);
            if (!isString97) Length += (short)(6 + bytes2008.Length);
            if (subAddress != null) Length += (short)(4 + subAddress.Length * 2 + 2);
            data = new byte[Length];

            Array.Copy(BitConverter.GetBytes((ushort)area.StartRow), 0, data, 0, 2);

            Array.Copy(BitConverter.GetBytes((ushort)area.EndRow), 0, data, 2, 2);

            data[4] = (byte)area.StartColumn;

            data[6] = (byte)area.EndColumn;

            unknownBytes = new byte[]{
				    0xD0,0xC9, 0xEA,0x79,
                    0xF9, 0xBA, 0xCE, 0x11,
                    0x8C, 0x82, 0x00, 0xAA,
                    0x00, 0x4B, 0xA9, 0x0B, 
				    0x02, 0x00, 0x00, 0x00};

            Array.Copy(unknownBytes, 0, data, 8, 20);
            data[28] = 0x15;
            if (subAddress != null) data[28] |= 0x08;
            Array.Copy(BitConverter.GetBytes(stringShow.Length + 1), 0, data, 32, 4);

            Array.Copy(System.Text.Encoding.Unicode.GetBytes(stringShow), 0, data, 36, 2 * stringShow.Length);

            int pos = 38 + 2 * stringShow.Length;
            // Writes, byte by byte over the zeroed array, the same 16-byte sequence that
            // SetAbsoluteFile copies from its table.
            data[pos] = 0x3;
            pos++;
            data[pos] = 0x3;
            pos += 7;
            data[pos] = 0xC0;
            pos += 7;
            data[pos] = 0x46;
            pos++;

            // The up-level count goes where SetAbsoluteFile leaves two zero bytes.
            Array.Copy(BitConverter.GetBytes((short)level), 0, data, pos, 2);
            pos += 2;

            Array.Copy(BitConverter.GetBytes(bytes97.Length + 1), 0, data, pos, 4);
            pos += 4;
            Array.Copy(bytes97, 0, data, pos, bytes97.Length);
            pos += bytes97.Length + 1;

            data[pos] = 0xFF;
            pos++;
            data[pos] = 0xFF;
            pos++;
            data[pos] = 0xAD;
            pos++;
            data[pos] = 0xDE;
            pos++;
            pos += 20;
            if (isString97)
            {
                pos += 4;
            }
            else
            {
                // Same extension layout as in SetAbsoluteFile: total size, byte count, two marker
                // bytes, then the UTF-16 text.
                Array.Copy(BitConverter.GetBytes(6 + bytes2008.Length), 0, data, pos, 4);
                pos += 4;
                Array.Copy(BitConverter.GetBytes(bytes2008.Length), 0, data, pos, 4);
                pos += 4;
                data[pos++] = 0x03;
                data[pos++] = 0x00;
                Array.Copy(bytes2008, 0, data, pos, bytes2008.Length);
                pos += bytes2008.Length;
            }
            if (subAddress != null)
            {
                Array.Copy(BitConverter.GetBytes(subAddress.Length + 1), 0, data, pos, 4); // StringLengthWithNull

                Array.Copy(System.Text.Encoding.Unicode.GetBytes(subAddress), 0, data, pos + 4, subAddress.Length * 2);
            }
        }

        /// <summary>
        /// A leading \\ goes to SetUNCFile. A drive letter goes to SetAbsoluteFile, or to
        /// SetLocalFile above 255 characters. Other text containing '.' goes to SetLocalFile unless
        /// it looks like a web or mail address or a reference to a cell. Whatever remains is
        /// written here as a URL or relative link.
        /// </summary>
        void SetURLORFile(CellArea area, string stringShow, string stringLink, Hyperlink hlink)
        {
            // The UNC, local and URL layouts use the link as display text when none is given;
            // SetAbsoluteFile reads hlink directly and ignores this.
            if (stringShow == null || stringShow == "") stringShow = stringLink;
            if (stringLink.StartsWith(@"\\")) SetUNCFile(area, stringShow, stringLink);
            else if (stringLink.Length > 1 && stringLink[1] == ':')
            {
                if (stringLink.Length > 255) SetLocalFile(area, stringShow, stringLink);
                else SetAbsoluteFile(hlink);
            }
            else
            {
                if (stringLink.IndexOf('.') != -1)
                {
                    bool isFile = true;
                    string lower = stringLink.ToLower();
                    if (lower.StartsWith("http:") ||
                        lower.StartsWith("www.") ||
                        lower.StartsWith("https:") ||
                        lower.StartsWith("mailto:")) isFile = false;
                    else if (stringLink.IndexOf('!') != -1)
                    {
                        // A link with '!' and no '#' is treated as a cell reference, not a file,
                        // when the text after the first '!' passes CheckCellRowColumnName.
                        int index = stringLink.LastIndexOf('#');
                        if (index == -1)
                        {
                            string[] strs;
                            strs = stringLink.Split('!');
                            if (!string.IsNullOrEmpty(strs[1]))
                            {
                                if (InternalHelper.CheckCellRowColumnName(strs[1])) isFile = false;
                            }
                        }
                     
                    }

                    if (isFile)
                    {
                        SetLocalFile(area, stringShow, stringLink);
                        return;
                    }
                }
                bool isRelative = false;
                string lowerAddress = stringLink.ToLower();
                Match match = Regex.Match(lowerAddress, @"^\w+:", RegexOptions.IgnoreCase);
                if (!match.Success && !lowerAddress.StartsWith("www."))
                {
                    isRelative = true;
                }

                if (isRelative) Length = (short)(44 + 2 * (stringShow.Length + stringLink.Length));
                else Length = (short)(60 + 2 * (stringShow.Length + stringLink.Length));
                data = new byte[Length];
                Array.Copy(BitConverter.GetBytes((ushort)area.StartRow), 0, data, 0, 2);

                Array.Copy(BitConverter.GetBytes((ushort)area.EndRow), 0, data, 2, 2);

                data[4] = (byte)area.StartColumn;

                data[6] = (byte)area.EndColumn;

                unknownBytes = new byte[]{
				    0xD0,0xC9, 0xEA,0x79,
                    0xF9, 0xBA, 0xCE, 0x11,
                    0x8C, 0x82, 0x00, 0xAA,
                    0x00, 0x4B, 0xA9, 0x0B, 
				    0x02, 0x00, 0x00, 0x00};

                Array.Copy(unknownBytes, 0, data, 8, 20);

                if (isRelative) data[28] = 0x1C;
                else data[28] = 0x17;
                Array.Copy(BitConverter.GetBytes(stringShow.Length + 1), 0, data, 32, 4);

                Array.Copy(System.Text.Encoding.Unicode.GetBytes(stringShow), 0, data, 36, 2 * stringShow.Length);

                int pos = 38 + 2 * stringShow.Length;
                urlUnknown = new byte[]{
				    0xE0,0xC9, 0xEA,0x79,
                    0xF9, 0xBA, 0xCE, 0x11,
                    0x8C, 0x82, 0x00, 0xAA,
                    0x00, 0x4B, 0xA9, 0x0B };

                if (!isRelative)
                {
                    Array.Copy(urlUnknown, 0, data, pos, 16);
                    pos += 16;
                }

                // For the same UTF-16 text, the relative form stores a character count with
                // terminator and the absolute form a byte count with terminator.
                if (isRelative) Array.Copy(BitConverter.GetBytes(stringLink.Length + 1), 0, data, pos, 4);
                else Array.Copy(BitConverter.GetBytes(2 * stringLink.Length + 2), 0, data, pos, 4);
                pos += 4;

                Array.Copy(System.Text.Encoding.Unicode.GetBytes(stringLink), 0, data, pos, 2 * stringLink.Length);

                pos += 2 * stringLink.Length + 2;
            }
        }
        #endregion


		/// <summary>
		/// Leaves data and Length unset; only the record type is assigned.
		/// </summary>
		internal HLinkRecord()
		{
			Identifier = XlsRecordConstants.TYPE_HLINK;
		}	
	}

}
