/*
 * Yields the note load settings (format, default font, font substitutes and password) as four
 * objects in a fixed order from a private iterator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Note load options
    /// </summary>
    [Serializable]
    public sealed partial class NoteLoadOptions : LoadOptions
    {
        IEnumerable<object> EnumerateOptionValues()
        {
            yield return this.Format;
            yield return this.DefaultFont;
            yield return this.FontSubstitutes;
            yield return this.Password;
        }
    }
}
