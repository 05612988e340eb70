namespace GalnoRas.Conversion.Options.Load
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides information about extended loading options for CAD formats.
    /// </summary>
    public sealed partial class CadLoadOptions : LoadOptions
    {
        #region Public Methods

        /// <summary>
        /// LayoutNames is compared as a single object, so unless its type compares by content,
        /// equal name lists held in different instances may not match.
        /// </summary>
        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return Format;
            yield return Width;
            yield return Height;
            yield return LayoutNames;
        }

        #endregion
    }
}
