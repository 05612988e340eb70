/*
 * Serializes the six header and footer strings of a page setup (odd, even and first page) into the
 * header/footer record (type 479). The payload is a 2-byte flag field followed by the strings in a
 * fixed order. Each string is written length-prefixed or, when empty, as the four-byte 0xFF nil
 * marker.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using System;
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbHeaderFooterRecord : XlsbRecord
    {
        internal XlsbHeaderFooterRecord()
        {
			this.identifier = 479;
		}

		internal void SetHeaderFooter(PageSetup pgSetup)
		{
			String fOddHeader = pgSetup.GetHeaderFooter(true, HeaderFooterType.Odd);
			String fOddFooter = pgSetup.GetHeaderFooter(false, HeaderFooterType.Odd);
			String fEvenHeader = pgSetup.GetHeaderFooter(true, HeaderFooterType.Even);
			String fEvenFooter = pgSetup.GetHeaderFooter(false, HeaderFooterType.Even);
			String fFirstHeader = pgSetup.GetHeaderFooter(true, HeaderFooterType.FirstPage);
			String fFirstFooter = pgSetup.GetHeaderFooter(false, HeaderFooterType.FirstPage);
			// 26 is the 2 flag bytes plus a 4-byte slot for each of the six strings. For example,
			// only an odd header of 5 characters gives 26 + 10 = 36 bytes. Every string is
			// dereferenced directly, so GetHeaderFooter must not return null.
			int len = 26 + 2*fOddHeader.Length
					+ 2*fOddFooter.Length
					+ 2*fEvenHeader.Length
					+ 2*fEvenFooter.Length
					+ 2*fFirstHeader.Length
					+ 2*fFirstFooter.Length;
			this.data = new byte[len];
			// Flag 1 marks different odd/even pages, 2 a different first page, 4 scaling with the
			// document and 8 alignment with the margins. Byte 1 stays zero.
			byte grBit = 0;
			// When every string is empty nothing is written, and the payload stays all zero,
			// including the flags.
			if(fOddHeader.Length > 0 || fOddFooter.Length > 0 || fEvenHeader.Length > 0 || fEvenFooter.Length > 0 || fFirstHeader.Length > 0 || fFirstFooter.Length > 0)
			{
				if(pgSetup.IsHFDiffOddEven)
				{
					grBit |= 1;
				}
				if(pgSetup.IsHFDiffFirst)
				{
					grBit |= 2;
				}
				if(pgSetup.IsHFScaleWithDoc)
				{
					grBit |= 4;
				}
				if(pgSetup.IsHFAlignMargins)
				{
					grBit |= 8;
				}
				this.data[0] = grBit;
				int pos = 2;
				// An empty string is stored as length -1 (all 0xFF) rather than as a zero length.
				byte[] nilData = {(byte)0xff, (byte)0xff, (byte)0xff, (byte)0xff};
				if(fOddHeader.Length > 0)
				{
					pos = XlsbHelper.WriteXLNullableWideString(this.data, pos, fOddHeader);
				}
				else
				{
					Array.Copy(nilData, 0, this.data, pos, 4);
					pos += 4;
				}

				if(fOddFooter.Length > 0)
				{
					pos = XlsbHelper.WriteXLNullableWideString(this.data, pos, fOddFooter);
				}
				else
				{
					Array.Copy(nilData, 0, this.data, pos, 4);
					pos += 4;
				}

				if(fEvenHeader.Length > 0)
				{
					pos = XlsbHelper.WriteXLNullableWideString(this.data, pos, fEvenHeader);
				}
				else
				{
					Array.Copy(nilData, 0, this.data, pos, 4);
					pos += 4;
				}
				
				if(fEvenFooter.Length > 0)
				{
					pos = XlsbHelper.WriteXLNullableWideString(this.data, pos, fEvenFooter);
				}
				else
				{
					Array.Copy(nilData, 0, this.data, pos, 4);
					pos += 4;
				}

				if(fFirstHeader.Length > 0)
				{
					pos = XlsbHelper.WriteXLNullableWideString(this.data, pos, fFirstHeader);
				}
				else
				{
					Array.Copy(nilData, 0, this.data, pos, 4);
					pos += 4;
				}

				if(fFirstFooter.Length > 0)
				{
					pos = XlsbHelper.WriteXLNullableWideString(this.data, pos, fFirstFooter);
				}
				else
				{
					Array.Copy(nilData, 0, this.data, pos, 4);
					pos += 4;
				}
			}
		}
    }
}
