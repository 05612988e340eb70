/*
 * Yields the six presentation load settings as objects in a fixed order, from format through
 * showing hidden slides, evaluated lazily each time the sequence is enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Presentation load options
    /// </summary>
    [Serializable]
    public partial class PresentationLoadOptions : LoadOptions
    {
        IEnumerable<object> EnumerateOptionValues()
        {
            yield return this.Format;
            yield return this.DefaultFont;
            yield return this.FontSubstitutes;
            yield return this.Password;
            yield return this.HideComments;
            yield return this.ShowHiddenSlides;
        }
    }
}
