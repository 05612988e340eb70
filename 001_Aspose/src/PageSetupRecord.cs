/*
 * Encodes page-setup print options as record 0x01DD, with a two-byte payload whose first byte
 * holds flag bits.
 */
using Aspose.Cells;

internal sealed class PageSetupRecord : RecordBase
{
    internal PageSetupRecord(PageSetup ps) : base()
    {
        _record = 0x01DD;
        _data = new byte[2];

        if (ps.CenterHorizontally)
        {
            _data[0] |= 1 << 0;
        }

        if (ps.CenterVertically)
        {
            _data[0] |= 1 << 1;
        }

        if (ps.PrintHeadings)
        {
            _data[0] |= 1 << 2;
        }

        // Gridlines set bits 3 and 4 (value 24); without gridlines only bit 4 is set, so bit 4 is
        // on either way.
        if (ps.PrintGridlines)
        {
            _data[0] |= 3 << 3;
        }
        else
        {
            _data[0] |= 1 << 4;
        }
    }
}
