/*
 * Builds the payload of the hyperlink record (type 494) from an exported hyperlink. The payload is
 * a 16-byte cell range followed by four length-prefixed strings: relationship id, address, screen
 * tip and display text. SetLink first sizes the buffer and then writes each part in that order.
 */
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbHLinkRecord : XlsbRecord
    {
        internal XlsbHLinkRecord()
        {
            identifier = 494;
        }
        internal void SetLink(DataExpHyperlink expLink)
        {
            // 32 is the 16-byte range plus a 4-byte length slot for each of the four strings. Each
            // string that is present adds two bytes per character.
            int offset = 32;
            if (expLink.RId != null)
            {
                offset += expLink.RId.Length * 2;
            }
            string textToDisplay = expLink.Href.TextToDisplay;
            if (textToDisplay != null)
            {
                offset += textToDisplay.Length * 2;
            }
            if (expLink.Href.ScreenTip != null)
            {
                offset += expLink.Href.ScreenTip.Length * 2;
            }

            if (expLink.LinkType == 2)
            {
                offset += expLink.Href.Address.Length * 2;
            }
            this.data = new byte[offset];
            XlsbHelper.WriteRef(expLink.Href.Area, this.data, 0);
            offset = 16;
            offset = XlsbHelper.WriteXLNullableWideString(this.data, offset, expLink.RId);
            if (expLink.LinkType == 2)
            {
                offset = XlsbHelper.WriteXLWideString(this.data, offset, expLink.Href.Address);
            }
            else
            {
                // Links whose type is not 2 keep an empty 4-byte address slot, left as zeros.
                offset += 4;
            }

            offset = XlsbHelper.WriteXLWideString(this.data, offset, expLink.Href.ScreenTip);
            offset = XlsbHelper.WriteXLWideString(this.data, offset, textToDisplay);
        }
    }
}
