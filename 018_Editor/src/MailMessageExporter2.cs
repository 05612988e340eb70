/*
 * Moves a mail message's subject and date between an Aspose.Email MailMessage and an editor
 * element tree. BuildMessageTree marks the root with a variant attribute and a message class, then
 * adds a subject heading and a date paragraph. ExportMessage reads those nodes back and writes
 * them onto the message. Both work on the processor's current message and act only when the output
 * flags ask for subject or date.
 */
using System;
using System.Globalization;
using Aspose.Email;
using GalnoRas.Editor;
using GalnoRas.Editor.Options;
using Resources = GalnoRas.Editor.HtmlCss.Resources.Strings;

internal sealed class MailMessageExporter2 : MessageAdapter<ContainerElement2>
{
    private MailMessageExporter2(IMailMessageProcessor processor)
        : base(processor)
    {
    }

    private MailMessageExporter2(IMailMessageProcessor processor, ContainerElement2 content)
        : base(content, processor)
    {
    }

    internal override CssClassList CreateHandler
    {
        get { return new CssClassList(Resources.Message, true); }
    }

    internal static MailMessageExporter2 Create(IMailMessageProcessor processor)
    {
        return new MailMessageExporter2(processor);
    }

    /// <summary>
    /// Content must carry a non-empty Variant8 value, the marker that BuildMessageTree adds, or
    /// InvalidFormatException is thrown.
    /// </summary>
    internal static MailMessageExporter2 CreateWithContent(IMailMessageProcessor processor, ContainerElement2 content)
    {
        if (string.IsNullOrEmpty(ValueVariant.Variant8.GetValueFrom(content)))
        {
            throw new InvalidFormatException(Resources.Exceptions.MailContentInvalid);
        }
        return new MailMessageExporter2(processor, content);
    }

    internal void ExportMessage()
    {
        if (!HasOutputFlag(MailMessageOutput.Subject | MailMessageOutput.Date))
        {
            return;
        }
        MailMessage message = this.Processor.Message();
        UnpackSubjectCore(message);
        UnpackDateCore(message);
    }

    internal void BuildMessageTree()
    {
        if (!HasOutputFlag(MailMessageOutput.Subject | MailMessageOutput.Date))
        {
            return;
        }
        this.Root.GetAttributes().Add(ValueVariant.Variant8);
        if (this.CreateHandler != null)
        {
            this.Root.GetAttributes().ReplaceAttribute(this.CreateHandler);
        }
        MailMessage message = this.Processor.Message();
        PackSubjectCore(message);
        PackDateCore(message);
    }

    private void PackSubjectCore(IMessage message)
    {
        // Nothing is added for an empty or null subject.
        if (!HasOutputFlag(MailMessageOutput.Subject) || string.IsNullOrEmpty(message.Subject)) return;

        HeadingElement mailSubject = this.Root.PrependElement(new HeadingElement(1));

        mailSubject.GetAttributes().GetClassList().Add(new CssClassList(Resources.Subject, true));
        mailSubject.PrependElement(new TextElement2(message.Subject));
    }

    private void PackDateCore(MailMessage message)
    {
        if (!HasOutputFlag(MailMessageOutput.Date)) return;

        FragmentElement paragraph = this.Root.PrependElement(new FragmentElement());
        paragraph.GetAttributes().GetClassList().Add(new CssClassList(Resources.Date, true));

        // High priority adds a notice text with an attention class and title before the date text
        // is added.
        if (message.Priority == MailPriority.High)
        {
            TextElement2 textElement = paragraph.PrependElement(new TextElement2(Resources.ImportantMessage));
            textElement.GetAttributes().GetClassList().Add(new CssClassList(Resources.Attention, true));
            textElement.GetAttributes().Add(new CssDeclaration3(Resources.AttributeNames.Title, Resources.AttentionTitle));
        }

        // The date uses the DateFormat resource with invariant culture, so the text does not
        // depend on the machine's locale.
        paragraph.PrependElement(new TextElement2(message.Date.ToString(Resources.DateFormat, DateTimeFormatInfo.InvariantInfo)))
            .GetAttributes().GetClassList().Add(new CssClassList(Resources.DateString, true));
    }

    private void UnpackDateCore(MailMessage message)
    {
        if (!HasOutputFlag(MailMessageOutput.Date)) return;

        // Expects the date paragraph as the root's last element child, with the date as that
        // paragraph's first element child. Any other shape leaves the message date unchanged.
        FragmentElement dateParagraph = this.Root.LastElementChild() as FragmentElement;
        if (dateParagraph == null) return;

        TextElement2 dateText = dateParagraph.FirstElementChild() as TextElement2;
        if (dateText == null) return;

        DateTime _outDateTime;
        // Unreadable text fails to parse without throwing and keeps the message's existing date.
        if (DateTime.TryParse(dateText.ToMarkup(FormatOptions.CreateDefault()), new DateTimeFormatInfo(), DateTimeStyles.None, out _outDateTime))
        {
            message.Date = _outDateTime;
        }
    }

    private void UnpackSubjectCore(IMessage message)
    {
        if (!HasOutputFlag(MailMessageOutput.Subject)) return;

        // Expects the subject heading as the root's first element child, with its text as the
        // heading's first element child.
        HeadingElement headingElement = this.Root.FirstElementChild() as HeadingElement;
        if (headingElement == null) return;

        TextElement2 textElement = headingElement.FirstElementChild() as TextElement2;
        if (textElement != null)
        {
            message.Subject = textElement.ToMarkup(new FormatOptions());
        }
    }
}
