/*
 * Yields the markup load settings, from page numbering to resource loading timeout, as five
 * objects in a fixed order; reordering these lines changes the sequence callers receive.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Markup document (like HTML. MHTML) load options
    /// </summary>
    [Serializable]
    public sealed partial class MarkupLoadOptions : LoadOptions
    {
        IEnumerable<object> EnumerateOptionValues()
        {
            yield return this.PageNumbering;
            yield return this.Format;
            yield return this.BasePath;
            yield return this.Encoding;
            yield return this.ResourceLoadingTimeout;
        }
    }
}
