/*
 * The root content wrapper that holds a mail message, an item collection and an output format. It
 * either creates a fresh MailNode or wraps an existing one.
 */
using Aspose.Email;
using GalnoRas.Editor.Options;

internal sealed class MailMessageDocument : ContentBase<MailNode>
{
    private MailMessage message;
    private NamedItemCollection items;
    private MailMessageOutput outputFormat;

    private MailMessageDocument(MailMessage message, NamedItemCollection items, MailMessageOutput outputFormat)
    {
        this.items = items;
        this.message = message;
        this.outputFormat = outputFormat;
    }

    /// <summary>
    /// This wraps a given node and leaves items unset, whereas the other constructor takes items
    /// but lets the base create a new node.
    /// </summary>
    private MailMessageDocument(MailNode node, MailMessage message, MailMessageOutput outputFormat) : base(node)
    {
        this.message = message;
        this.outputFormat = outputFormat;
    }
}
