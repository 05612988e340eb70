/*
 * Writer contracts: output into a document, or into a string builder under an edit permission,
 * plus HTML configuration, per-section writing and binding slide components to text frames.
 */
using System.Text;
using Aspose.Slides;
using ZenbeMex;
using ZenbeMex.Loading;

internal interface IDocumentWriter
{
    void WriteTo(Document document);

    void WriteToBuilder(StringBuilder builder, EditPermission permission);
}

internal interface IHtmlWriter : IDocumentWriter
{
    void Configure(HtmlLoadOptions options);

    void ConfigureEnabled(bool enabled);
}

internal interface ISectionWriter : IDocumentWriter
{
    void WriteSection(Section section);
}

internal interface ISlideTextBinder
{
    void BindText(ISlideComponent component, ITextFrame textFrame);
}
