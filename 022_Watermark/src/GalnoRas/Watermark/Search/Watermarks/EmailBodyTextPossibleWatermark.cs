namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents.Email;

    /// <summary>
    /// Provides information about possible watermark in email body.
    /// </summary>
    public class EmailBodyTextPossibleWatermark : EmailTextPossibleWatermark
    {
        /// <summary>
        /// Offsets in the base class refer to the plain-text body.
        /// </summary>
        internal override string GetContentText() => ((EmailContent)this.Parent).Body;

        internal override void SetContentText(string text) => ((EmailContent)this.Parent).Body = text;
    }
}
