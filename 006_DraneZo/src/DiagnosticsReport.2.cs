/*
 * Writes a header block for one product content through the generator, then hands the generator to
 * a section writer built from the same document and content. Render writes the segment and a
 * series of keyed entries, whose keys and most values are looked-up strings. Some values come from
 * the product info, the section writer's label and the chosen transfer encoding. The section
 * writer renders only after all header entries and closing calls, so its output follows the
 * header.
 */
using System;

internal sealed class DiagnosticsReport : LayoutElementBase
{
    private readonly ProductInfo productInfo;
    private readonly SectionWriter sectionWriter;

    internal DiagnosticsReport(DocumentContext5 document, ProductInfo content)
        : base(document)
    {
        this.productInfo = content;
        this.sectionWriter = new SectionWriter(document, content);
    }

    public override void Render(AttributeWriter generator)
    {
        generator.fjjz(this.CreateSegment());

        generator.dvyu(this);
        generator.fjjm();
        generator.fjjo(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845089015));
        generator.fjjo(StringTable5.Lookup(-845088995), this.GetTransferEncoding());
        generator.fjjo(StringTable5.Lookup(-845088978), string.Format(StringTable5.Lookup(-845088962), this.productInfo.bnwe()));
        generator.fjjo(StringTable5.Lookup(-845088829), StringTable5.Lookup(-845088816));
        generator.fjjo(StringTable5.Lookup(-845088800), this.sectionWriter.GetLabel());
        // The same figure, 1000, is written as an entry and passed to gvkh for the next entry, so
        // both entries stay consistent if it changes.
        generator.fjjo(StringTable5.Lookup(-845088774), 1000);
        generator.fjjo(StringTable5.Lookup(-845088896), this.productInfo.gvkh(1000));
        generator.fjji(StringTable5.Lookup(-845088873));

        generator.fjjm();
        generator.fjjr(StringTable5.Lookup(-845088863), StringTable5.Lookup(-845088847), true);
        generator.fjjr(StringTable5.Lookup(-845090750), StringTable5.Lookup(-845090734), true);
        generator.fjjo(StringTable5.Lookup(-845090714), 0);

        generator.fjjn();
        generator.fjjn();
        generator.dvyv();

        sectionWriter.Render(generator);
    }

    private string GetTransferEncoding()
    {
        // Quoted_Printable and SevenBit share one string and Base64 has its own. Any other
        // architecture kind throws InvalidOperationException, which stops Render before the
        // section writer runs.
        switch (this.productInfo.bnwl())
        {
            case ArchitectureKind.Quoted_Printable:
            case ArchitectureKind.SevenBit:
                return StringTable5.Lookup(-845090700);
            case ArchitectureKind.Base64:
                return StringTable5.Lookup(-845090816);
            default:
                throw new InvalidOperationException(StringTable5.Lookup(-845090788));
        }
    }
}
