/*
 * The fluent step that attaches load options. They are either fixed or chosen per LoadContext by a
 * function, and both overloads lead to the loaded-document step.
 */
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.FileTypes;
using System;
using GalnoRas.Conversion.Caching;

namespace GalnoRas.Conversion.Fluent
{
    public interface IConversionLoadOptions
    {
        IConversionSourceDocumentLoaded WithOptions(LoadOptions loadOptions);

        IConversionSourceDocumentLoaded WithOptions(Func<LoadContext, LoadOptions> loadOptionsProvider);        
    }
}
