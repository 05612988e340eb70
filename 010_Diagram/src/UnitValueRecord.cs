using System.IO;
using Aspose.Diagram;

/// <summary>
/// Decodes one typed cell value from a binary record into a Value. ApplyValues reads a type byte
/// just before dataPos and picks the unit from it. It then decodes the payload at dataPos into Val,
/// or into the formula or SolutionXML for some strings, and records the unit on Ufev. OnEndRead
/// resolves the unit reference for Ufev using dataLen. The document context supplies the file
/// version and the currency formatter, and the name collection resolves string indexes.
/// </summary>
internal sealed class UnitValueRecord : FormulaRecordReader
{
    private Value value;

    private byte[] data;

    private DocumentContext2 context;

    private LocalizedNameCollection names;

    private int dataPos;

    private int dataLen;

    public UnitValueRecord(DocumentContext2 info, Value v, ParentContext context, byte[] sgl, LocalizedNameCollection array, int dataPos, int dataLen, int defaultFormulaPos)
        : base(info, sgl, context, defaultFormulaPos, array)
    {
        value = v;
        data = sgl;
        this.context = info;
        names = array;
        this.dataPos = dataPos;
        this.dataLen = dataLen;
    }

    protected override void OnEndRead()
    {
        ResolveUnitReference(value.Ufev, dataLen);
    }

    protected override void ApplyValues()
    {
        ReadTypedValue();
    }

    private void ReadTypedValue()
    {
        int num = data[dataPos - 1];
        MeasureConst measureConst;
        // Byte 232 means string, 233 takes the unit from the byte at dataPos, and 110 means
        // currency; any other byte is itself the unit.
        if (num == 232)
        {
            measureConst = MeasureConst.STR;
        }
        else if (num == 233)
        {
            measureConst = (MeasureConst)data[dataPos];
        }
        else if (num == 110)
        {
            measureConst = MeasureConst.CY;
        }
        else
        {
            var measureConst2 = (MeasureConst)data[dataPos - 1];
            measureConst = measureConst2;
        }

        switch (measureConst)
        {
            case MeasureConst.STR:
                ReadString();
                break;
            case MeasureConst.GUID:
                ReadGuid();
                break;
            case MeasureConst.NURBS:
            case MeasureConst.POLYLINE:
            case MeasureConst.PNT:
                // Geometry units decode nothing and leave Val as it was, but Unit is still set
                // below.
                SkipGeometry();
                break;
            case MeasureConst.BOOL:
                ReadBool();
                break;
            case MeasureConst.DATE:
                ReadDate();
                break;
            case MeasureConst.CY:
                ReadCurrency();
                break;
            case MeasureConst.COLOR:
                ReadColor();
                break;
            default:
                ReadNumber();
                break;
        }

        value.Ufev.Unit = measureConst;
    }

    private void ReadString()
    {
        int num;
        // The string index is 16-bit for version 5 and below, and 32-bit after that.
        if (context.GetVersion() <= 5)
        {
            num = BinaryConverter.ReadInt16(data, dataPos);
        }
        else
        {
            num = BinaryConverter.ReadInt32(data, dataPos);
        }

        string val = string.Empty;
        // A value of -3 reads the formula text at dataLen, and -2 and -4 set a SHAPETEXT formula
        // and leave val empty. Any other number is treated as a name index.
        switch (num)
        {
            case -3:
            {
                FormulaParser2 parser = GetCellTable().GetFormula(dataLen);
                if (parser != null)
                {
                    val = parser.GetText();
                }

                break;
            }
            case -2:
                value.Ufev.F = "SHAPETEXT(TheText)";
                break;
            case -4:
                value.Ufev.F = "SHAPETEXT(TheText, FldVal)";
                break;
            default:
                val = names.FindName(num);
                break;
        }

        // Text that holds a ScalarValue element is parsed as solution XML, and Val is left
        // untouched. Otherwise Val is overwritten, with the empty string in the -2 and -4 cases.
        if (val.IndexOf("<ScalarValue>") != -1)
        {
            ReadSolutionXml(val);
            return;
        }

        value.Val = val;
    }

    private void ReadSolutionXml(string name)
    {
        // Wrapping the text in a root element lets fragments with several top-level nodes parse.
        // If no ScalarValue element is found, nothing is stored.
        byte[] bytes = BinaryConverter.GetUtf8Bytes(string.Format("<root>{0}</root>", name));
        MemoryStream inStream = new MemoryStream(bytes);
        RecordReader reader = new RecordReader(inStream);
        if (reader.ReadToElement("ScalarValue"))
        {
            value.SolutionXML.Name = reader.ReadAttribute("Type", string.Empty);
            value.SolutionXML.XmlValue = reader.ReadUntilName("ScalarValue");
        }
    }

    private void ReadGuid()
    {
        // This reads the fixed offsets 9, 15 and 37 rather than dataPos. The mask test holds only
        // when the marker is -3 (0xFFFFFFFD).
        int marker = BinaryConverter.ReadInt32(data, 9);
        if ((marker & 4294967295L) == 4294967293L)
        {
            int num = BinaryConverter.ReadInt32(data, 15);
            // With a length of 10 in a 60-byte record, byte 46 is checked, and if it is 70 the
            // GUID is read from offset 47. Every other case reads from offset 37.
            if (37 + num < data.Length && num > 0)
            {
                if (data[37 + num - 1] == 70)
                {
                    value.Val = BinaryConverter.ReadGuidFormatted(data, 37 + num, StringTable.GetString2(-231412290));
                    return;
                }

                value.Val = BinaryConverter.ReadGuidFormatted(data, 37, StringTable.GetString2(-231412290));
                return;
            }

            value.Val = BinaryConverter.ReadGuidFormatted(data, 37, StringTable.GetString2(-231412290));
        }
        else
        {
            value.Val = BinaryConverter.ReadGuidFormatted(data, 37, StringTable.GetString2(-231412290));
        }
    }

    private void SkipGeometry()
    {
    }

    private void ReadBool()
    {
        // The byte value is stored as decimal text; for example, 1 gives "1".
        value.Val = data[dataPos].ToString();
    }

    private void ReadColor()
    {
        value.Val = BinaryConverter.ReadColorHtml(data, dataPos + 1);
    }

    private void ReadDate()
    {
        value.Val = DiagramValueConverter.FormatLocalDate(BinaryConverter.ReadOADate(data, dataPos));
    }

    private void ReadCurrency()
    {
        CurrencyFormatter formatter = context.GetCurrencyFormatter();
        // The amount is an Int32 at dataPos, and the currency code is the byte at dataPos + 7.
        double originalValue = BinaryConverter.ReadInt32AsDouble(data, dataPos);
        CurrencyCode configure = (CurrencyCode)data[dataPos + 7];
        value.Val = formatter.Format(originalValue, configure);
    }

    private void ReadNumber()
    {
        // The double at dataPos is formatted using invariant-culture rules.
        value.Val = DiagramValueConverter.FormatInvariantNumber(BinaryConverter.ReadDoubleValue(data, dataPos));
    }
}
