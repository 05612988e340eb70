namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents.Email;

    /// <summary>
    /// Provides information about possible watermark in email subject.
    /// </summary>
    public class EmailSubjectTextPossibleWatermark : EmailTextPossibleWatermark
    {
        /// <summary>
        /// Offsets in the base class refer to the subject line.
        /// </summary>
        internal override string GetContentText() => ((EmailContent)this.Parent).Subject;

        internal override void SetContentText(string text) => ((EmailContent)this.Parent).Subject = text;
    }
}
