namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Class EmailEditOptions.
    /// </summary>
    public sealed class EmailEditOptions : IEditOptions
    {
        private MailMessageOutput mailMessageOutput;

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailEditOptions"/> class.
        /// </summary>
        public EmailEditOptions()
            : this(MailMessageOutput.AttachmentsOnly | MailMessageOutput.Headers | MailMessageOutput.EmailBody)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailEditOptions"/> class.
        /// </summary>
        /// <param name="mailMessageOutput">The mail message output.</param>
        public EmailEditOptions(MailMessageOutput mailMessageOutput)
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
