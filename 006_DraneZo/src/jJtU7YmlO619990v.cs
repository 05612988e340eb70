using System.Collections.Generic;
using System.IO;

/// <summary>
/// The data block is read and written only while weight is positive. Reader and writer must use the
/// same weight, or the stream falls out of step.
/// </summary>
internal sealed class VersionedRecord : RecordBase, IWeightSetter
{
    public DataBlock2 GetData() { return data; }

    public void SetData(DataBlock2 a) { data = a; return; }

    protected override void ReadFields(BinaryReader a)
    {
        if (weight > 0) { data.__n2e989c95ad6d181aa354ae13(a); }
    }

    protected override void WriteFields(BinaryWriter a)
    {
        if (weight > 0) { data.__nb1df53e9ec9c7f113e06fdf1(a); }
    }

    public void SetWeight(short a)
    { weight = a; }

    /// <summary>
    /// Defaults to 1, so the data block is included unless SetWeight sets zero or less.
    /// </summary>
    private short weight = 1;

    private DataBlock2 data = new DataBlock2();
}
internal sealed class DisplayNamedValue : NamedBase2
{
    public override string __n270eb30bcb0837befd50d2f1() { return StringTable2.GetString2(2120948193); }
}

internal sealed class ValueBinding : NamedStepBase
{
    public ValueBinding(string text, ChangeEvent changeEvent)
    {
        gncy = text;
        gncw = changeEvent;
    }

    public override void HandleEvent(ChangeEvent changeEvent) { }

    /// <summary>
    /// Commit copies gncy into gncz. HandleEvent ignores incoming events.
    /// </summary>
    public override void Commit()
    { gncz = gncy; }
}
internal sealed class ListReader : ReaderBase<List<hsy>>
{
    public override Reader<List<hsy>> CreateContext(Descriptor a)
    { return new ListBuilder(a); }

    /// <summary>
    /// Reads number tokens until token 47, which returns without advancing. Any other token reports
    /// an error and the loop moves on. The loop also ends when the reader cannot advance.
    /// </summary>
    private void ReadValues(TokenReader a, ListBuilder b)
    {
        do {
            switch (a.__n3711230bf0f4fe171ce0a0e1().__n731c5122cc5a9406caf57605()) {
            case 15:
                // Substring(1) drops the first character. A one-character token leaves an empty
                // string, which long.Parse rejects with FormatException.
                b.btns(long.Parse(a.__n3711230bf0f4fe171ce0a0e1().__n81d8105b693622eeddac9f3b().Substring(1), Cultures.akhv));
                continue;
            case 17:
                b.btnl(float.Parse(a.__n3711230bf0f4fe171ce0a0e1().__n81d8105b693622eeddac9f3b(), Cultures.akhv));
                continue;
            case 24:
                b.btnl(long.Parse(a.__n3711230bf0f4fe171ce0a0e1().__n81d8105b693622eeddac9f3b(), Cultures.akhv));
                continue;
            case 47:
                break;
            default:
                ParseErrors.dspa();
                continue;
            }

            return;
        } while (a.__nc7ef761ab9395dfa3d3fdd88());
    }

    public override List<hsy> Read(Descriptor a, ParseContext b)
    {
        Payload2 c = b.aqje();
        ListBuilder d = (ListBuilder)CreateContext(a);
        // A missing payload with a zero count yields an empty result.
        if (c == null) {
            if (b.__n5ad12be8fe0de0c9d6952bb3().__n2887e6f5101af420af4087b8() == 0) { return d.__n9baf98d4a096f51fd1a9b11f(); }
            ParseErrors.dspa();
        }

        TokenReader e = TokenReader.gndp(c);
        // Each opening token is skipped, its values are read, and the matching builder call closes
        // the group. Every case, including 62, falls through to the loop test, so the loop ends
        // only when the reader cannot advance.
        do {
            switch (e.__n3711230bf0f4fe171ce0a0e1().__n731c5122cc5a9406caf57605()) {
            case 30:
                e.__nc7ef761ab9395dfa3d3fdd88();
                ReadValues(e, d);
                d.btnq(); break;
            case 46:
                e.__nc7ef761ab9395dfa3d3fdd88();
                ReadValues(e, d);
                d.btno(); break;
            case 50:
                e.__nc7ef761ab9395dfa3d3fdd88();
                ReadValues(e, d);
                d.btnp(); break;
            case 52:
                e.__nc7ef761ab9395dfa3d3fdd88();
                ReadValues(e, d);
                d.btnn(); break;
            case 53:
                e.__nc7ef761ab9395dfa3d3fdd88();
                ReadValues(e, d);
                d.btnm(); break;
            case 58:
                e.__nc7ef761ab9395dfa3d3fdd88();
                ReadValues(e, d);
                d.btnr(); break;
            default:
                ParseErrors.dspa();
                continue;
            case 62:
                break;
            }
        } while (e.__nc7ef761ab9395dfa3d3fdd88());

        return d.__n9baf98d4a096f51fd1a9b11f();
    }
}
