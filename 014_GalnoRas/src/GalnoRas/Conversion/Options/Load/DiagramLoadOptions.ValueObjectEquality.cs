namespace GalnoRas.Conversion.Options.Load
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides information about extended loading options for diagram formats.
    /// </summary>
    public sealed partial class DiagramLoadOptions : LoadOptions
    {
        #region Public Methods

        /// <summary>
        /// Only the format and the default font decide whether two diagram load options are equal.
        /// </summary>
        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return Format;
            yield return DefaultFont;
        }

        #endregion
    }
}
