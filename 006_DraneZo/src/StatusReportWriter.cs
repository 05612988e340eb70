/*
 * Writes one dictionary object for a font through a BinaryRecordWriter, then renders the
 * FontDescriptorEntry it created from the same context and font, so the descriptor's object
 * follows this one in the output.
 */
using System;

internal sealed class StatusReportWriter : TableEntry
{
    private readonly FontSource font;

    private readonly FontDescriptorEntry descriptor;

    internal StatusReportWriter(Context5 a, FontSource b) : base(a)
    {
        this.font = b;
        this.descriptor = new FontDescriptorEntry(a, b);
    }

    public override void Render(BinaryRecordWriter a)
    {
        a.BeginObject(GetOperatorBase());
        a.WriteEntry(this);
        a.BeginDictionary();
        // Keys and fixed values come from the string table; the font name is inserted into a
        // format string taken from the same table.
        a.WriteValue(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845089015));
        a.WriteValue(StringTable5.Lookup(-845088995), GetSubtypeName());
        a.WriteValue(StringTable5.Lookup(-845088978), string.Format(StringTable5.Lookup(-845088962), this.font.GetFontName()));
        a.WriteValue(StringTable5.Lookup(-845088829), StringTable5.Lookup(-845088816));
        a.WriteValue(StringTable5.Lookup(-845088800), this.descriptor.GetIdText());
        // The same 1000 is written here and passed to font.Scale for the next entry.
        a.WriteValue(StringTable5.Lookup(-845088774), 1000);
        a.WriteValue(StringTable5.Lookup(-845088896), this.font.Scale(1000));
        // Named nested dictionary with two references and a zero; it closes before the outer
        // dictionary.
        a.WriteName(StringTable5.Lookup(-845088873));
        a.BeginDictionary();
        a.WriteReference(StringTable5.Lookup(-845088863), StringTable5.Lookup(-845088847), true);
        a.WriteReference(StringTable5.Lookup(-845090750), StringTable5.Lookup(-845090734), true);
        a.WriteValue(StringTable5.Lookup(-845090714), 0);
        a.EndDictionary();
        a.EndDictionary();
        a.WriteEnd();
        this.descriptor.Render(a);
    }

    private string GetSubtypeName()
    {
        // Simple and Standard share one subtype name, Composite has its own, and any other kind
        // throws.
        switch (this.font.GetFontKind())
        {
        case FontKind.Simple:
        case FontKind.Standard:
            return StringTable5.Lookup(-845090700);
        case FontKind.Composite:
            return StringTable5.Lookup(-845090816);
        default:
            throw new InvalidOperationException(StringTable5.Lookup(-845090788));
        }
    }
}
