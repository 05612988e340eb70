/*
 * Lists the viewer-display settings that make up PdfFormattingOptions equality: window behaviour,
 * hidden UI parts, reading direction, and page layout and modes.
 */
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Internal.Logging;
using System;
using System.Collections.Generic;
using static GalnoRas.Conversion.Internal.Domain.ConvertOptionsExtensions;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// PDF document formatting options
    /// </summary>
    [Serializable]
    public sealed partial class PdfFormattingOptions : ValueObject
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // A setting that is not yielded here plays no part in equality, so any property added
            // to these options needs its own yield to be compared.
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
