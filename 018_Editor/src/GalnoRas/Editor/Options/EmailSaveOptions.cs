namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Class EmailSaveOptions.
    /// </summary>
    public sealed class EmailSaveOptions : ISaveOptions
    {
        private MailMessageOutput mailMessageOutput;

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailSaveOptions"/> class.
        /// </summary>
        public EmailSaveOptions()
            : this(MailMessageOutput.AttachmentsOnly | MailMessageOutput.Headers | MailMessageOutput.EmailBody)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailSaveOptions"/> class.
        /// </summary>
        /// <param name="mailMessageOutput">The mail message output.</param>
        public EmailSaveOptions(MailMessageOutput mailMessageOutput)
        {
            MailMessageOutput = mailMessageOutput;
        }

        /// <summary>
        /// Gets or sets the mail message output.
        /// </summary>
        /// <value>The mail message output.</value>
        public MailMessageOutput MailMessageOutput
        {
            get { return mailMessageOutput; }
            set { mailMessageOutput = value; }
        }
    }
}
