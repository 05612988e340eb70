/*
 * Builds the payload of a tagged block (tag 440) that stores one hyperlink over a cell area.
 * CreateLink picks a layout from the shape of the target string: WriteUrlLink, WriteFileLink,
 * WriteRelativeFileLink, or an inline layout of its own. Each writer works in two passes: it first
 * sums the final byte count through SetSize, then allocates Data at exactly that size and fills it
 * with a running offset, so each size term must match the bytes written later. All layouts share
 * the same first 32 bytes: the cell area, a fixed 20-byte block and a flag byte at offset 28.
 */
using System;
using System.Text;

using Aspose.Cells;

internal sealed class HyperlinkRecord : TaggedBlock
{

    /// <summary>
    /// Only WriteFileLink assigns cellArea, from the Hyperlink's own Area; the other writers use
    /// the aex argument directly.
    /// </summary>
    private CellArea cellArea;
    /// <summary>
    /// Scratch space for fixed byte runs, reassigned before each use, so nothing carries over
    /// between writers.
    /// </summary>
    private byte[] headerBytes;
    /// <summary>
    /// The 16 bytes that CreateLink's inline layout inserts ahead of the target string when isCW is
    /// false.
    /// </summary>
    private byte[] monikerGuid;

    /// <summary>
    /// The tag is set first; Data is then sized and filled entirely by whichever writer CreateLink
    /// selects.
    /// </summary>
    internal HyperlinkRecord(CellArea aex, string str1, string str2, Hyperlink Hyperlink)
    {
        SetTag(440);

        CreateLink(aex, str1, str2, Hyperlink);

    }

    /// <summary>
    /// Sets only the tag; no payload is built.
    /// </summary>
    internal HyperlinkRecord()
    {
        SetTag(440);
    }

    private void WriteFileLink(Hyperlink Hyperlink)
    {
        // Only the first '#' splits the address here, whereas WriteUrlLink splits at the last one;
        // the text after it becomes referstring and is written at the end of the record.
        int sharpIndex = Hyperlink.Address.IndexOf('#');
        string url = Hyperlink.Address;
        string caption = Hyperlink.TextToDisplay;
        bool hasCaption = !string.IsNullOrEmpty(caption);

        string referstring = null;
        if (sharpIndex != -1)
        {
            referstring = url.Substring(sharpIndex + 1);
            url = url.Substring(0, sharpIndex);
        }

        // The url must not exceed 255 chars.
        if (url.Length > 255)
        {
            url = url.Substring(0, 255);
        }
        byte[] abyte = Encoding.Unicode.GetBytes(url);
        int stringLength = 0;
        // Counts non-zero bytes of the UTF-16 form; the short form is enough only when that equals
        // the character count and every high byte is zero.
        for (int i = 0; i < abyte.Length; i++)
        {
            if (abyte[i] != 0x0)
            {
                stringLength++;
            }
        }
        // Example: "C:\a.xls" gives 16 bytes whose high bytes are all zero, so stringLength is 8,
        // isAnsi stays true and bOut gets the 8 low bytes; any character above U+00FF has a
        // non-zero high byte and clears isAnsi.
        bool isAnsi = (stringLength == (abyte.Length / 2));
        for (int i = 1; i < abyte.Length; i += 2)
        {
            if (abyte[i] != 0x0)
            {
                isAnsi = false;
            }
        }

        // bOut collects every non-zero byte of the UTF-16 form in order, which for a path with
        // all-zero high bytes is one byte per character.
        byte[] bOut = new byte[stringLength];

        stringLength = 0;
        for (int i = 0; i < abyte.Length; i++)
        {
            byte b = abyte[i];
            if (b != 0x0)
            {
                bOut[stringLength] = b;
                stringLength++;
            }
        }

        // Size terms: 32 for area, block and flags; 6 plus two bytes per caption character (count,
        // text, two-byte terminator); 18 for a 16-byte block and two zero bytes; bOut plus its
        // count and terminator; 28 for a 24-byte run and a 4-byte slot. Example: "C:\a.xls" with
        // no caption and no '#' gives 32 + 18 + 13 + 28 = 91.
        SetTag(440);
        SetSize(32);

        if (hasCaption)
        {
            SetSize((short)(GetSize() + 6 + caption.Length * 2));
        }

        SetSize((short)(GetSize() + 18));
        SetSize((short)(GetSize() + bOut.Length + 1 + 4));
        SetSize((short)(GetSize() + 28));

        // In the wide form the 4-byte slot becomes two counts, a two-byte marker and the UTF-16
        // text, 10 bytes plus the text, hence the extra 6 plus two bytes per character.
        if (!isAnsi)
        {
            SetSize((short)(GetSize() + 6 + url.Length * 2));
        }

        if (referstring != null)
        {
            // referstring needs a 4-byte count, its UTF-16 text and a two-byte terminator, which
            // stays zero from the allocation.
            SetSize((short)(GetSize() + 4 + referstring.Length * 2 + 2));
        }

        Data = new byte[GetSize()];

        // Rows go in as 16-bit values at offsets 0 and 2, columns as single bytes at 4 and 6,
        // leaving bytes 5 and 7 zero.
        cellArea = Hyperlink.Area;
        Array.Copy(BitConverter.GetBytes((ushort)cellArea.StartRow), 0, Data, 0, 2);
        Array.Copy(BitConverter.GetBytes((ushort)cellArea.EndRow), 0, Data, 2, 2);
        Data[4] = (byte)cellArea.StartColumn;
        Data[6] = (byte)cellArea.EndColumn;

        headerBytes = new byte[] { 0xd0, 0xc9, 0xea, 0x79, 0xf9, 0xba, 0xce, 0x11, 0x8c, 0x82, 0x00, 0xaa, 0x00, 0x4b, 0xa9, 0x0b, 0x02, 0x00, 0x00, 0x00 };
        Array.Copy(headerBytes, 0, Data, 8, 20);

        // Flags
        headerBytes = null;
        // The flag byte starts at 0x03; 0x08 is added when a '#' part follows and 0x14 when a
        // caption is written, matching the optional sections below.
        Data[28] = 0x03;

        if (referstring != null)
        {
            Data[28] |= 0x08;
        }
        int lengthCounter = 32;

        if (hasCaption)
        {
            Data[28] |= 0x14;
            // The stored count is characters plus one for the terminator, while the offset skips
            // the text and two zero bytes.
            Array.Copy(BitConverter.GetBytes(caption.Length + 1), 0, Data, lengthCounter, 4);
            lengthCounter += 4;
            Array.Copy(Encoding.Unicode.GetBytes(caption), 0, Data, lengthCounter, caption.Length * 2);
            lengthCounter += caption.Length * 2 + 2;
        }

        headerBytes = new byte[] { 0x03, 0x03, 0, 0, 0, 0, 0, 0, 0xc0, 0, 0, 0, 0, 0, 0, 0x46 };
        Array.Copy(headerBytes, 0, Data, lengthCounter, 16);
        headerBytes = null;
        // Skips 18 bytes, the 16 copied plus two zero bytes; WriteRelativeFileLink writes its
        // cchString into this same two-byte slot.
        lengthCounter += 18;
        Array.Copy(BitConverter.GetBytes(bOut.Length + 1), 0, Data, lengthCounter, 4);
        lengthCounter += 4;
        Array.Copy(bOut, 0, Data, lengthCounter, bOut.Length);

        // The extra byte after bOut is its zero terminator, already counted in the stored length
        // bOut.Length + 1.
        lengthCounter += bOut.Length + 1;
        headerBytes = new byte[24];
        headerBytes[0] = 0xff; headerBytes[1] = 0xff; headerBytes[2] = 0xad; headerBytes[3] = 0xde;
        // Only the first four bytes of this 24-byte run are non-zero; the remaining 20 stay zero.
        Array.Copy(headerBytes, 0, Data, lengthCounter, 24);
        lengthCounter += 24;
        if (!isAnsi)
        {
            // stringLength is reused as the size of the wide section after its own count: a 4-byte
            // byte count, a two-byte marker and the text, giving abyte.Length + 6.
            stringLength = abyte.Length + 6;
            Array.Copy(BitConverter.GetBytes(stringLength), 0, Data, lengthCounter, 4);
            lengthCounter += 4;
            Array.Copy(BitConverter.GetBytes(abyte.Length), 0, Data, lengthCounter, 4);
            lengthCounter += 4;
            Data[lengthCounter] = 0x03; lengthCounter += 2;
            Array.Copy(abyte, 0, Data, lengthCounter, abyte.Length);
            lengthCounter += abyte.Length;
        }
        else
        {
            // In the short form the 4-byte slot is left zero.
            lengthCounter += 4;
        }

        // Text mark, only used for anchoring a position
        if (referstring != null)
        {
            Array.Copy(BitConverter.GetBytes(referstring.Length + 1), 0, Data, lengthCounter, 4);
            lengthCounter += 4;
            Array.Copy(Encoding.Unicode.GetBytes(referstring), 0, Data, lengthCounter, referstring.Length * 2);
        }
    }

    private void WriteUrlLink(CellArea aex, string caption, string url)
    {
        string referstring = null;
        // Splits at the last '#', so for "a#b#c" the reference is "c" and the target keeps "a#b".
        int iCharPos = url.LastIndexOf('#');
        if (iCharPos != -1)
        {
            referstring = url.Substring(iCharPos + 1);
            url = url.Substring(0, iCharPos);
        }

        // 32 fixed bytes, then caption and target, each as a 4-byte count, UTF-16 text and
        // two-byte terminator: 32 + (6 + 2c) + (6 + 2u) = 44 + 2(c + u). Example: caption "Go"
        // with a 10-character target gives 68 bytes. No 16-byte block precedes the target here,
        // unlike the non-isCW layout in CreateLink.
        SetSize((short)(44 + 2 * (caption.Length + url.Length)));
        if (referstring != null)
        {
            SetSize((short)(GetSize() + 4 + referstring.Length * 2 + 2));
        }
        Data = new byte[GetSize()];

        // Init row and column info
        Array.Copy(BitConverter.GetBytes((ushort)aex.StartRow), 0, Data, 0, 2);
        Array.Copy(BitConverter.GetBytes((ushort)aex.EndRow), 0, Data, 2, 2);
        Data[4] = (byte)aex.StartColumn;
        Data[6] = (byte)aex.EndColumn;

        headerBytes = new byte[] { 0xd0, 0xc9, 0xea, 0x79, 0xf9, 0xba, 0xce, 0x11, 0x8c, 0x82, 0x00, 0xaa, 0x00, 0x4b, 0xa9, 0x0b, 0x02, 0x00, 0x00, 0x00 };
        Array.Copy(headerBytes, 0, Data, 8, 20);

        // Byte 28 gets 0x17 and byte 29 gets 0x01, with 0x08 added when a '#' part follows.
        Data[28] = 0x17;
        Data[29] = 0x01;
        if (referstring != null)
        {
            Data[28] |= 0x08;
        }
        Array.Copy(BitConverter.GetBytes((caption.Length + 1)), 0, Data, 32, 4);
        Array.Copy(Encoding.Unicode.GetBytes(caption), 0, Data, 36, 2 * caption.Length);
        // The 2 beyond the caption text skips its zero terminator.
        int iCounter = 38 + 2 * caption.Length;

        Array.Copy(BitConverter.GetBytes((url.Length + 1)), 0, Data, iCounter, 4);
        iCounter += 4;
        Array.Copy(Encoding.Unicode.GetBytes(url), 0, Data, iCounter, 2 * url.Length);
        // Skips the target's terminator as well as its text.
        iCounter += 2; iCounter += 2 * url.Length;
        if (referstring != null)
        {
            Array.Copy(BitConverter.GetBytes((referstring.Length + 1)), 0, Data, iCounter, 4);
            iCounter += 4;
            Array.Copy(Encoding.Unicode.GetBytes(referstring), 0, Data, iCounter, referstring.Length * 2);
        }
    }

    private void WriteRelativeFileLink(CellArea aex, string caption, string url)
    {
        string endmark = null;
        byte[] urlUnicode;
        byte[] dosPath;
        int cchString = 0;

        // cchString comes from where the last match of the StringTable marker sits: index 6 gives
        // 6 / 3 + 1 = 3, and no match leaves it 0; endmark is the text three characters past the
        // match.
        int upLevelNum = url.LastIndexOf(StringTable.xjd(-301179842));
        if (upLevelNum != -1)
        {
            cchString = upLevelNum / 3 + 1;
            endmark = url.Substring(upLevelNum + 3);
        }
        else
            endmark = url;

        // Only the second segment becomes referstring; any later '#' segments are dropped.
        string[] names = endmark.Split('#');
        endmark = names[0];
        string referstring = null;
        if (names.Length > 1)
        {
            referstring = names[1];
        }
        // ASCII encoding turns every character above 0x7F into '?', so comparing it with the
        // UTF-16 low bytes below catches any character that would not survive.
        dosPath = System.Text.Encoding.ASCII.GetBytes(endmark);
        urlUnicode = System.Text.Encoding.Unicode.GetBytes(endmark);
        bool fTranslated = true;

        // Check whether the path converts to ANSI with no loss
        if (endmark.Length > 255)
        {
            fTranslated = false;
        }
        else
        {
            // Example: "é" has a zero high byte but its low byte 0xE9 differs from '?' (0x3F) in
            // dosPath, so fTranslated becomes false.
            for (int i = 0; i < urlUnicode.Length; i += 2)
            {
                if (urlUnicode[i + 1] != 0)
                {
                    fTranslated = false;
                    break;
                }
                else
                {
                    if (urlUnicode[i] != dosPath[i / 2])
                    {
                        fTranslated = false;
                        break;
                    }
                }
            }
        }

        // 89 = 32 fixed + 6 caption overhead + 18 for the 16-byte block and cchString + 4-byte
        // count + 1 terminator + 24-byte run + 4-byte slot. Example: caption "a" and path "b.xls"
        // give 89 + 2 + 5 = 96.
        SetSize((short)(89 + 2 * (caption.Length) + dosPath.Length));

        if (!fTranslated)
        {
            // The wide form replaces the 4-byte slot with 10 bytes plus the UTF-16 text, a net
            // gain of 6 plus its length.
            SetSize((short)(GetSize() + 6 + urlUnicode.Length));
        }

        if (referstring != null)
        {
            SetSize((short)(GetSize() + 4 + referstring.Length * 2 + 2));
        }

        Data = new byte[GetSize()];

        // Init row and column info
        Array.Copy(BitConverter.GetBytes((ushort)aex.StartRow), 0, Data, 0, 2);
        Array.Copy(BitConverter.GetBytes((ushort)aex.EndRow), 0, Data, 2, 2);
        Data[4] = (byte)aex.StartColumn;
        Data[6] = (byte)aex.EndColumn;

        headerBytes = new byte[] { 0xd0, 0xc9, 0xea, 0x79, 0xf9, 0xba, 0xce, 0x11, 0x8c, 0x82, 0x00, 0xaa, 0x00, 0x4b, 0xa9, 0x0b, 0x02, 0x00, 0x00, 0x00 };
        Array.Copy(headerBytes, 0, Data, 8, 20);

        // Flag byte 0x15, with 0x08 added when a '#' part follows.
        Data[28] = 0x15;

        if (referstring != null)
        {
            Data[28] |= 0x08;
        }

        Array.Copy(BitConverter.GetBytes((caption.Length + 1)), 0, Data, 32, 4);

        Array.Copy(System.Text.Encoding.Unicode.GetBytes(caption), 0, Data, 36, 2 * caption.Length);
        int iCounter = 38 + 2 * caption.Length;

        // These writes produce the same 16 bytes that WriteFileLink copies from its second array,
        // followed by the two-byte cchString.
        Data[iCounter] = 0x03; iCounter++;
        Data[iCounter] = 0x03; iCounter += 7;
        Data[iCounter] = 0xc0; iCounter += 7;
        Data[iCounter] = 0x46; iCounter++;
        Array.Copy(BitConverter.GetBytes((short)cchString), 0, Data, iCounter, 2);
        iCounter += 2;

        Array.Copy(BitConverter.GetBytes((dosPath.Length + 1)), 0, Data, iCounter, 4); iCounter += 4;
        // Skips one more byte after the path for its zero terminator.
        Array.Copy(dosPath, 0, Data, iCounter, dosPath.Length); iCounter += dosPath.Length + 1;
        Data[iCounter] = 0xff; iCounter++;
        Data[iCounter] = 0xff; iCounter++;
        Data[iCounter] = 0xad; iCounter++;
        Data[iCounter] = 0xde; iCounter++;

        // With the four bytes above, this forms the same 24-byte run as in WriteFileLink, its last
        // 20 bytes left zero.
        iCounter += 20;

        if (fTranslated)
        {
            // The path fits in single bytes, so the 4-byte slot stays zero.
            iCounter += 4;
        }
        else
        {
            // The first count is the section size after itself: the 4-byte byte count, a two-byte
            // marker and the text.
            Array.Copy(BitConverter.GetBytes((6 + urlUnicode.Length)), 0, Data, iCounter, 4); iCounter += 4;

            Array.Copy(BitConverter.GetBytes((urlUnicode.Length)), 0, Data, iCounter, 4); iCounter += 4;
            Data[iCounter++] = 0x03;
            Data[iCounter++] = 0x0;

            Array.Copy(urlUnicode, 0, Data, iCounter, urlUnicode.Length);
            iCounter += urlUnicode.Length;
        }

        if (referstring != null)
        {
            Array.Copy(BitConverter.GetBytes((referstring.Length + 1)), 0, Data, iCounter, 4);
            Array.Copy(System.Text.Encoding.Unicode.GetBytes(referstring), 0, Data, iCounter + 4, referstring.Length * 2);
        }
    }

    private void CreateLink(CellArea aex, string caption, string url, Hyperlink Hyper)
    {
        // An empty caption is replaced by the target itself, so every layout below has caption
        // text to write.
        if (caption == null || caption == string.Empty)
        {
            caption = url;
        }
        // The tests run in order and the first match wins: the StringTable prefix, then a colon at
        // index 1, then the dotted-name rules, then the inline layout.
        if (url.StartsWith(StringTable.xjd(-301254002)))
        {
            WriteUrlLink(aex, caption, url);
            return;
        }
        if (url.Length > 1 && url[1] == ':')
        {
            // Targets over 255 characters go to WriteRelativeFileLink, which writes the whole path
            // in its wide form instead of truncating at 255 as WriteFileLink does.
            if (url.Length > 255)
            {
                WriteRelativeFileLink(aex, caption, url);
                return;
            }
            // WriteFileLink reads address and caption from Hyper itself, so url and caption here
            // only chose the branch.
            WriteFileLink(Hyper);
        }
        else
        {
            // A dotted target goes to WriteRelativeFileLink unless it starts with one of four
            // StringTable prefixes, or it has a '!' but no '#' and the text between the first and
            // second '!' passes IsValidCellAddress.
            if (url.IndexOf('.') != -1)
            {
                bool linkurlhyper = true;
                string urllow = url.ToLower();
                if (urllow.StartsWith(StringTable.xjd(-301243572)) || urllow.StartsWith(StringTable.xjd(-301255227)) || urllow.StartsWith(StringTable.xjd(-301244232)) || urllow.StartsWith(StringTable.xjd(-301244413)))
                {
                    linkurlhyper = false;
                }
                else if (url.IndexOf('!') != -1 && url.LastIndexOf('#') == -1)
                {
                    string[] colist = url.Split('!');
                    if (!string.IsNullOrEmpty(colist[1]) && SheetHelpers.IsValidCellAddress(colist[1]))
                    {
                        linkurlhyper = false;
                    }
                }

                if (linkurlhyper)
                {
                    WriteRelativeFileLink(aex, caption, url);
                    return;
                }
            }

            // isCW is true when the lowercased target fails the StringTable pattern and lacks the
            // second prefix; it selects the shorter layout without monikerGuid.
            bool isCW = false;

            string urllower = url.ToLower();
            if (!System.Text.RegularExpressions.Regex.Match(urllower, StringTable.xjd(-301244324), System.Text.RegularExpressions.RegexOptions.IgnoreCase).Success && (!urllower.StartsWith(StringTable.xjd(-301255227))))
                isCW = true;

            if (isCW)
            {
                // Example: a two-character target with the caption defaulted to it gives 44 + 2 ×
                // 4 = 52 bytes when isCW, or 68 with the 16 bytes of monikerGuid otherwise.
                SetSize((short)(44 + 2 * (caption.Length + url.Length)));
            }
            else
            {
                SetSize((short)(60 + 2 * (caption.Length + url.Length)));
            }

            Data = new byte[GetSize()];

            // Init row and column info
            Array.Copy(BitConverter.GetBytes((ushort)aex.StartRow), 0, Data, 0, 2);
            Array.Copy(BitConverter.GetBytes((ushort)aex.EndRow), 0, Data, 2, 2);
            Data[4] = (byte)aex.StartColumn;
            Data[6] = (byte)aex.EndColumn;

            headerBytes = new byte[] { 0xd0, 0xc9, 0xea, 0x79, 0xf9, 0xba, 0xce, 0x11, 0x8c, 0x82, 0x00, 0xaa, 0x00, 0x4b, 0xa9, 0x0b, 0x02, 0x00, 0x00, 0x00 };
            Array.Copy(headerBytes, 0, Data, 8, 20);
            if (isCW)
            {
                Data[28] = 0x1c;
            }
            else
            {
                Data[28] = 0x17;
            }

            Array.Copy(BitConverter.GetBytes((caption.Length + 1)), 0, Data, 32, 4);
            Array.Copy(System.Text.Encoding.Unicode.GetBytes(caption), 0, Data, 36, 2 * caption.Length);
            int iCounter = 38 + 2 * caption.Length;

            monikerGuid = new byte[] { 0xe0, 0xc9, 0xea, 0x79, 0xf9, 0xba, 0xce, 0x11, 0x8c, 0x82, 0x00, 0xaa, 0x00, 0x4b, 0xa9, 0x0b };

            if (!isCW)
            {
                Array.Copy(monikerGuid, 0, Data, iCounter, 16);
                iCounter += 16;
            }

            // The two layouts count the target differently: isCW stores characters plus one, the
            // other stores bytes including the two-byte terminator, so a two-character target
            // gives 3 versus 6.
            if (isCW)
            {
                Array.Copy(BitConverter.GetBytes((url.Length + 1)), 0, Data, iCounter, 4);
            }
            else
            {
                Array.Copy(BitConverter.GetBytes((2 * url.Length + 2)), 0, Data, iCounter, 4);
            }

            iCounter += 4;
            Array.Copy(System.Text.Encoding.Unicode.GetBytes(url), 0, Data, iCounter, 2 * url.Length);
            iCounter += 2;
            iCounter += 2 * url.Length;
        }
    }
}
