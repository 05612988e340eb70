/*
 * The fluent step that chooses the source. It takes a file name, several names, or a factory that
 * returns one or several streams. Every overload returns the same next step, which takes load
 * options or continues with the loaded document.
 */
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.FileTypes;
using System;
using System.IO;
using GalnoRas.Conversion.Caching;

namespace GalnoRas.Conversion.Fluent
{
    public interface IConversionFrom
    {
        IConversionLoadOptionsOrSourceDocumentLoaded Load(string fileName);

        IConversionLoadOptionsOrSourceDocumentLoaded Load(string[] fileName);

        IConversionLoadOptionsOrSourceDocumentLoaded Load(Func<Stream> documentStreamProvider);

        IConversionLoadOptionsOrSourceDocumentLoaded Load(Func<Stream[]> documentStreamProvider);     
    }
}
