namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents.Email;

    /// <summary>
    /// Provides information about possible watermark in email body in HTML format.
    /// </summary>
    public class EmailHtmlBodyTextPossibleWatermark : EmailTextPossibleWatermark
    {
        /// <summary>
        /// Offsets in the base class refer to the HTML body, not the plain-text body.
        /// </summary>
        internal override string GetContentText() => ((EmailContent)this.Parent).HtmlBody;

        internal override void SetContentText(string text) => ((EmailContent)this.Parent).HtmlBody = text;
    }
}
