/*
 * The fluent step that chooses the output. Whole documents go to a file name or to a stream per
 * SaveContext. Page-by-page output goes to a stream per SavePageContext. Each returns a step
 * offering options, a completion callback or Convert.
 */
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.FileTypes;
using System;
using System.IO;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.Messages;
using GalnoRas.Conversion.Caching;

namespace GalnoRas.Conversion.Fluent
{
    public interface IConversionTo
    {
        IConversionConvertOptionOrCompletedOrConvert ConvertTo(string fileName);

        IConversionConvertOptionOrCompletedOrConvert ConvertTo(Func<SaveContext, Stream> convertedStreamProvider);

        IConversionConvertOptionOrPageCompletedOrConvert ConvertByPageTo(Func<SavePageContext, Stream> convertedStreamProvider);
    }
}
