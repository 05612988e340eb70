/*
 * Yields the seven pdf load settings as objects in a fixed order through a private iterator, from
 * format through field flattening, reading each property only when enumeration reaches it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Pdf load options
    /// </summary>
    [Serializable]
    public sealed partial class PdfLoadOptions : LoadOptions
    {
        IEnumerable<object> EnumerateOptionValues()
        {
            yield return this.Format;
            yield return this.RemoveEmbeddedFiles;
            yield return this.Password;
            yield return this.DefaultFont;
            yield return this.FontSubstitutes;
            yield return this.HidePdfAnnotations;
            yield return this.FlattenAllFields;
        }
    }
}
