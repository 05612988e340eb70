/*
 * Moves a mail message body between an Aspose.Email MailMessage and an editor element tree, and
 * does nothing unless the Body output flag is set. WriteBody marks the container first. It then
 * either saves an HTML body into a fresh context, resolves it into a document and prepends that
 * document's top-level nodes, or wraps a plain-text body in a flow element. WriteHtmlBody
 * serializes the container back into the message's HtmlBody.
 */
using System;
using AsposeEmail = Aspose.Email;
using GalnoRas.Editor;

internal sealed class MailBodyContent : MessageAdapter<ElementContainer>
{
    private MailBodyContent(IMailMessageProcessor processor)
        : base(processor)
    {
    }

    private MailBodyContent(IMailMessageProcessor processor, ElementContainer source)
        : base(source, processor)
    {
    }

    internal override CssClassList CreateHandler()
    {
        return new CssClassList(StringResolver.bsm(-1069076768), true);
    }

    internal static MailBodyContent Create(IMailMessageProcessor processor)
    {
        return new MailBodyContent(processor);
    }

    internal static MailBodyContent CreateWithSource(IMailMessageProcessor processor, ElementContainer source)
    {
        // A source whose Variant7 value is null or empty is rejected with InvalidFormatException
        // before any wrapper is created.
        if (string.IsNullOrEmpty(ValueVariant.Variant7.GetValueFrom((Element3)source)))
            throw new InvalidFormatException(StringResolver.bsm(-1069076492));
        return new MailBodyContent(processor, source);
    }

    internal void WriteBody()
    {
        if (!HasOutputFlag(GalnoRas.Editor.Options.MailMessageOutput.Body))
            return;

        asw.GetAttributes().Add(ValueVariant.Variant7);
        // In this sealed class, CreateHandler returns a new class list on every call, so the class
        // list that replaces the attribute is a second, separate instance.
        if (CreateHandler() != null)
        {
            asw.GetAttributes().ReplaceAttribute(CreateHandler());
        }

        AsposeEmail.MailMessage message = asx.Message();
        if (message.IsBodyHtml)
        {
            // A GUID-named context gives each save its own content stream. The resolved document
            // is disposed once its top-level nodes have been prepended.
            var context = new HtmlCssContext(Guid.NewGuid().ToString());
            message.Save(context.GetContentStream(), AsposeEmail.SaveOptions.DefaultHtml);
            using (HtmlCssDocument html = HtmlResourceResolver.ResolveDocumentResources(context, null))
            {
                foreach (NodeWrapper node in html.GetStyleFactory().ChildNodes())
                {
                    asw.Prepend<NodeWrapper>(node);
                }
            }
            return;
        }

        // A non-HTML body is wrapped as one text element inside a flow element.
        var flow = new FlowOnlyElement();
        flow.Prepend<TextElement2>(new TextElement2(message.Body));
        asw.Prepend<FlowOnlyElement>(flow);
    }

    internal void WriteHtmlBody()
    {
        if (!HasOutputFlag(GalnoRas.Editor.Options.MailMessageOutput.Body))
            return;

        // The serialized container replaces the message's HtmlBody outright.
        asx.Message().HtmlBody = asw.ToMarkup(FormatOptions.dvc());
    }
}
