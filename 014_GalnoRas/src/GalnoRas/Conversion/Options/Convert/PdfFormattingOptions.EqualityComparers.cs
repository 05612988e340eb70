/*
 * Lists the ten viewer and layout settings that ValueObject equality compares for
 * PdfFormattingOptions. They cover window placement, reading direction, title display, hidden
 * interface elements, and page layout and mode. A setting added to the class takes part in
 * equality only once it is yielded here.
 */
using GalnoRas.Conversion.Contracts;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// PDF formatting options.
    /// </summary>
    [Serializable]
    public sealed partial class PdfFormattingOptions : ValueObject
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            yield return CenterWindow;
            yield return Direction;
            yield return DisplayDocTitle;
            yield return FitWindow;
            yield return HideMenuBar;
            yield return HideToolBar;
            yield return HideWindowUI;
            yield return NonFullScreenPageMode;
            yield return PageLayout;
            yield return PageMode;
        }
    }
}
