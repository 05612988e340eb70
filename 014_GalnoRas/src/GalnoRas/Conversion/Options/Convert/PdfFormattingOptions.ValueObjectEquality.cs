/*
 * Supplies the ten window and page display settings of PdfFormattingOptions as its ValueObject
 * components, one yield per property in a fixed order.
 */
namespace GalnoRas.Conversion.Options.Convert
{
    using System.Collections.Generic;
    using Contracts;

    [System.Serializable]
    public sealed partial class PdfFormattingOptions : ValueObject
    {
        #region Public Methods

        /// <summary>
        /// A property added to the class but not yielded here stays out of this sequence.
        /// </summary>
        public override IEnumerable<object> ValueObjectEquality()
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

        #endregion
    }
}
