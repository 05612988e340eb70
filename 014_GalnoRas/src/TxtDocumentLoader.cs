using ZenbeMex;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Load;
using System.Collections.Generic;

internal sealed class TxtDocumentLoader : WordsDocumentWrapper
{
    internal TxtDocumentLoader(ConvertRequestBuilder request) : base(request, new ConverterRegistry()) { }

    internal TxtDocumentLoader(ConvertRequestBuilder request, LoadSettings settings) : base(request, settings) { }
    
    /// <summary>
    /// Always loads as plain text, whatever the stream holds.
    /// </summary>
    public override void Load()
    {
        var loadOptions = GetLoadOptions(LoadOptions);

        document = new ZenbeMex.Document(InformationStream, loadOptions);
    }

    public override IDocumentInfo GetDocumentInfo()
    {
        return new TxtDocumentInfo(GetInformationStreamIfExists(), InformationStream, document);
    }

    /// <summary>
    /// Maps the public text options onto the Words text loader. When no TxtLoadOptions are given,
    /// their defaults are used.
    /// </summary>
    private static ZenbeMex.Loading.TxtLoadOptions GetLoadOptions(LoadOptions options)
    {
        var loadOptions = new ZenbeMex.Loading.TxtLoadOptions
        {
            LoadFormat = ZenbeMex.LoadFormat.Text
        };

        var txtLoadOptions = options as TxtLoadOptions ?? new TxtLoadOptions();
        Dictionary<TxtLeadingSpacesOptions, ZenbeMex.Loading.TxtLeadingSpacesOptions> leadingSpacesOptions =
            new Dictionary<TxtLeadingSpacesOptions, ZenbeMex.Loading.TxtLeadingSpacesOptions>
            {
                { TxtLeadingSpacesOptions.ConvertToIndent, ZenbeMex.Loading.TxtLeadingSpacesOptions.ConvertToIndent },
                { TxtLeadingSpacesOptions.Preserve, ZenbeMex.Loading.TxtLeadingSpacesOptions.Preserve },
                { TxtLeadingSpacesOptions.Trim, ZenbeMex.Loading.TxtLeadingSpacesOptions.Trim }
            };

        loadOptions.DetectNumberingWithWhitespaces = txtLoadOptions.DetectNumberingWithWhitespaces;
        loadOptions.Encoding = txtLoadOptions.Encoding;
        // A leading-spaces value missing from the table keeps the Words default instead of
        // throwing.
        if (leadingSpacesOptions.ContainsKey(txtLoadOptions.LeadingSpacesOptions))
            loadOptions.LeadingSpacesOptions = leadingSpacesOptions[txtLoadOptions.LeadingSpacesOptions];

        return loadOptions;
    }
}
