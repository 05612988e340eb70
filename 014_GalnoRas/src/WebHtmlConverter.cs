/*
 * Loads HTML into a DraneZo.Document, using the load options' BasePath and embedding fonts.
 */
using System.IO;
using DraneZo;
using GalnoRas.Conversion.Options.Load;

internal sealed partial class WebHtmlConverter : PdfSourceDocument
{
    private readonly WebLoadOptions options;

    public WebHtmlConverter(ConvertRequestBuilder context) : this(context, new ConverterRegistry())
    {
    }
    public override void GetPageCount2()
    {
        var loadOptions = new DraneZo.HtmlLoadOptions(this.options.BasePath);
        loadOptions.IsEmbedFonts = true;
        // The source stream comes from the LoadedDocument<DraneZo.Document> view of this same
        // object.
        this.document = new DraneZo.Document((Stream)((LoadedDocument<DraneZo.Document>)this).GetPageCount2(), loadOptions);
    }
}
