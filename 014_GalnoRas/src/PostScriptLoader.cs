/*
 * Produces PsDocument instances for PostScript sources. CanLoad lists only Ps, and the private
 * constructor means instances come only from Create.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class PostScriptLoader : ConverterFactoryBase
{
    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { PageDescriptionLanguageFileType.Ps };

    public static PostScriptLoader Create(ConverterSettings settings) => new PostScriptLoader(settings);
    /// <summary>
    /// Each call wraps the request in a new PsDocument.
    /// </summary>
    public override IDocument CreateConverter(ConvertRequestBuilder source) { return new PsDocument(source); }

    private PostScriptLoader(ConverterSettings settings) : base(settings, typeof(PsDocument)) { }
}
