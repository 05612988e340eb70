using Aspose.Email;
using GalnoRas.Editor.Options;

/// <summary>
/// Processes a mail message into HTML content.
/// </summary>
internal interface IMailMessageProcessor
{
    /// <summary>
    /// Exposes the combined result of Process: the styles, the chosen output parts and the message.
    /// </summary>
    CssTextCollection Styles { get; }

    MailMessageOutput Output { get; }

    MailMessage Message { get; }

    void Process(MailMessage message);

    HtmlNode ResolveFor(HtmlNode node);
}
