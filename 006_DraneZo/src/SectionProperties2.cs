/// <summary>
/// Reads the section settings once, in the constructor, by walking every record in the collection
/// and switching on its sprm code. For page width, page height and the four margins, it reads the
/// record's first two bytes as a signed 16-bit twips value and converts it to points through
/// UnitConversion. For the four border codes, it reads the first four bytes as an Int32 and builds
/// a BorderSpec2 from it. Other codes are skipped. If a code appears more than once, the last
/// record wins. A size or margin with no record stays 0, and a border with no record stays null.
/// For example, bytes 0xA0 0x05 give the Int16 1440 on a little-endian machine.
/// </summary>
internal sealed class SectionProperties2
{
    private float pageWidth;
    private float pageHeight;
    private float leftMargin;
    private float rightMargin;
    private float topMargin;
    private float bottomMargin;
    private BorderSpec2 topBorder;
    private BorderSpec2 leftBorder;
    private BorderSpec2 rightBorder;
    private BorderSpec2 bottomBorder;

    internal SectionProperties2(RecordCollection2 documentProperties)
    {
        foreach (SprmEntry prl in documentProperties.GetRecords())
        {
            SprmOperation operation = (SprmOperation)prl.GetSprm().GetCode();

            // Page size
            if (operation == SprmOperation.sprmSXaPage)
            {
                pageWidth = (float)UnitConversion.TwipsToPoints(System.BitConverter.ToInt16(prl.ToBytes(), 0));
            }
            else if (operation == SprmOperation.sprmSYaPage)
            {
                pageHeight = (float)UnitConversion.TwipsToPoints(System.BitConverter.ToInt16(prl.ToBytes(), 0));
            }
            else if (operation == SprmOperation.sprmSDxaLeft)
            {
                leftMargin = (float)UnitConversion.TwipsToPoints(System.BitConverter.ToInt16(prl.ToBytes(), 0));
            }
            else if (operation == SprmOperation.sprmSDxaRight)
            {
                rightMargin = (float)UnitConversion.TwipsToPoints(System.BitConverter.ToInt16(prl.ToBytes(), 0));
            }
            else if (operation == SprmOperation.sprmSDyaTop)
            {
                topMargin = (float)UnitConversion.TwipsToPoints(System.BitConverter.ToInt16(prl.ToBytes(), 0));
            }
            else if (operation == SprmOperation.sprmSDyaBottom)
            {
                bottomMargin = (float)UnitConversion.TwipsToPoints(System.BitConverter.ToInt16(prl.ToBytes(), 0));
            }
            else if (operation == SprmOperation.sprmSBrcTop80)
            {
                topBorder = new BorderSpec2(System.BitConverter.ToInt32(prl.ToBytes(), 0));
            }
            else if (operation == SprmOperation.sprmSBrcLeft80)
            {
                leftBorder = new BorderSpec2(System.BitConverter.ToInt32(prl.ToBytes(), 0));
            }
            else if (operation == SprmOperation.sprmSBrcBottom80)
            {
                bottomBorder = new BorderSpec2(System.BitConverter.ToInt32(prl.ToBytes(), 0));
            }
            else if (operation == SprmOperation.sprmSBrcRight80)
            {
                rightBorder = new BorderSpec2(System.BitConverter.ToInt32(prl.ToBytes(), 0));
            }
        }
    }

    internal float GetPageWidth()
    {
        return pageWidth;
    }

    internal float GetPageHeight()
    {
        return pageHeight;
    }

    internal float GetLeftMargin()
    {
        return leftMargin;
    }

    internal float GetRightMargin()
    {
        return rightMargin;
    }

    internal float GetTopMargin()
    {
        return topMargin;
    }

    internal float GetBottomMargin()
    {
        return bottomMargin;
    }

    internal BorderSpec2 GetTopBorder()
    {
        return topBorder;
    }

    internal BorderSpec2 GetLeftBorder()
    {
        return leftBorder;
    }

    internal BorderSpec2 GetRightBorder()
    {
        return rightBorder;
    }

    internal BorderSpec2 GetBottomBorder()
    {
        return bottomBorder;
    }
}
