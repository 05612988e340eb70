namespace GalnoRas.Conversion.Options.Convert
{
    using System.Collections.Generic;
    using FileTypes;

    /// <summary>
    /// Provides information about converting options for email formats.
    /// </summary>
    [System.Serializable]
    public class EmailConvertOptions : ConvertOptions<EmailFileType>
    {

        #region Public Methods

        /// <summary>
        /// Only the target format counts, so two e-mail options with the same Format are equal
        /// whatever else they hold.
        /// </summary>
        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return Format;
        }

        #endregion
    }
}
