/// <summary>
/// Moves a mail message's sender and recipients between the message held by the processor and a
/// tree of elements under Root. WriteRecipients reads the message and prepends a heading for the
/// sender and a list of address spans. Each address becomes a button tagged with a marker for its
/// role. ReadRecipients later finds those buttons and routes each address back into From, To, CC or
/// Bcc by that marker. Each role is written and read only when its own output flag (From, To, Cc or
/// Bcc) is set.
/// </summary>
internal sealed class MailMessageWriter : MessageAdapter<LineBreak>
{
    private MailMessageWriter(IMailMessageProcessor processor) : base(processor)
    {
    }
    private MailMessageWriter(IMailMessageProcessor processor, LineBreak element) : base(element, processor)
    {
    }
    internal static MailMessageWriter Create(IMailMessageProcessor processor)
    {
        return new MailMessageWriter(processor);
    }
    internal static MailMessageWriter Create(IMailMessageProcessor processor, LineBreak element)
    {
        // The element must carry a non-empty value for Variant1, otherwise creation fails with
        // InvalidFormatException; the overload taking only the processor skips this check.
        if (string.IsNullOrEmpty(ValueVariant.Variant1.GetValueFrom((Element3)element)))
        {
            throw new GalnoRas.Editor.InvalidFormatException(
                "Could not determine message identifier. The subject of the message is empty, or consists " + "only of spaces.");
        }
        return new MailMessageWriter(processor, element);
    }
    internal void WriteRecipients()
    {
        if (!HasOutputFlag(GalnoRas.Editor.Options.MailMessageOutput.To |
                GalnoRas.Editor.Options.MailMessageOutput.Cc |
                GalnoRas.Editor.Options.MailMessageOutput.Bcc |
                GalnoRas.Editor.Options.MailMessageOutput.From))
        {
            return;
        }
        // Root is tagged with Variant1 first; when CreateHandler returns non-null, that result
        // then goes through ReplaceAttribute on Root.
        Root.GetAttributes().Add((INamedValue)ValueVariant.Variant1);
        if (CreateHandler() != null)
        {
            Root.GetAttributes().ReplaceAttribute((INamedValue)CreateHandler());
        }
        Aspose.Email.MailMessage message = Processor.Message();
        HeadingElement heading;
        if (HasOutputFlag(GalnoRas.Editor.Options.MailMessageOutput.From))
        {
            // The sender goes into a level-5 heading, which is created whenever the From flag is
            // set, so it stays empty when the message has no sender.
            heading = Root.PrependElement<HeadingElement>(new HeadingElement(5));
            if ((object)message.From != null)
            {
                // Variant2 marks the sender button; ReadRecipients maps that marker back to
                // message.From.
                WriteAddress((Element3)heading, (Aspose.Email.IMailAddress)message.From, (INamedValue)ValueVariant.Variant2);
            }
        }
        if (!HasOutputFlag(GalnoRas.Editor.Options.MailMessageOutput.To |
                GalnoRas.Editor.Options.MailMessageOutput.Cc |
                GalnoRas.Editor.Options.MailMessageOutput.Bcc |
                GalnoRas.Editor.Options.MailMessageOutput.From))
        {
            return;
        }
        // A single list holds every recipient group. WriteAddressList writes each group as its own
        // span with class o:to, o:cc or o:bcc. Variant3, Variant4 and Variant5 mark the To, CC and
        // Bcc buttons for ReadRecipients.
        BulletStyleElement list = Root.PrependElement<BulletStyleElement>(new BulletStyleElement());
        list.GetAttributes().GetClassList().Merge(new CssClassList("useReceivedAttributes", true));
        if (HasOutputFlag(GalnoRas.Editor.Options.MailMessageOutput.To))
        {
            WriteAddressList((Element3)list, message.To, "o:to", (INamedValue)ValueVariant.Variant3);
        }
        if (HasOutputFlag(GalnoRas.Editor.Options.MailMessageOutput.Cc))
        {
            WriteAddressList((Element3)list, message.CC, "o:cc", (INamedValue)ValueVariant.Variant4);
        }
        if (HasOutputFlag(GalnoRas.Editor.Options.MailMessageOutput.Bcc))
        {
            WriteAddressList((Element3)list, message.Bcc, "o:bcc", (INamedValue)ValueVariant.Variant5);
        }
    }
    internal void ReadRecipients()
    {
        if (!HasOutputFlag(GalnoRas.Editor.Options.MailMessageOutput.To |
                GalnoRas.Editor.Options.MailMessageOutput.Cc |
                GalnoRas.Editor.Options.MailMessageOutput.Bcc |
                GalnoRas.Editor.Options.MailMessageOutput.From))
        {
            return;
        }
        // Every ButtonElement2 under Root is visited. A button whose marker matches no known
        // variant is skipped, and a matched one contributes one address only when the flag for its
        // role is set.
        System.Collections.Generic.List<ButtonElement2> buttons = Root.FindElementsByTypeName<ButtonElement2>();
        Aspose.Email.MailMessage message = Processor.Message();
        foreach (ButtonElement2 button in buttons)
        {
            ValueVariant variant = ValueVariant.FindMatching(button);
            if (variant != null)
            {
                if (variant.Equals((INamedValue)ValueVariant.Variant2))
                {
                    if (HasOutputFlag(GalnoRas.Editor.Options.MailMessageOutput.From))
                    {
                        // This is an assignment rather than an Add, so with several sender buttons
                        // the last one visited wins.
                        message.From = ReadAddress(button);
                    }
                }
                else if (variant.Equals((INamedValue)ValueVariant.Variant3))
                {
                    if (HasOutputFlag(GalnoRas.Editor.Options.MailMessageOutput.To))
                    {
                        // Recipients are added to the message's existing To, CC and Bcc
                        // collections rather than replacing them.
                        message.To.Add(ReadAddress(button));
                    }
                }
                else if (variant.Equals((INamedValue)ValueVariant.Variant4))
                {
                    if (HasOutputFlag(GalnoRas.Editor.Options.MailMessageOutput.Cc))
                    {
                        message.CC.Add(ReadAddress(button));
                    }
                }
                else if (variant.Equals((INamedValue)ValueVariant.Variant5) &&
                         HasOutputFlag(GalnoRas.Editor.Options.MailMessageOutput.Bcc))
                {
                    message.Bcc.Add(ReadAddress(button));
                }
            }
        }
    }
    private static void WriteAddressList(Element3 parent, Aspose.Email.MailAddressCollection addresses, string className, INamedValue marker)
    {
        // An empty collection writes nothing, not even the span, so ReadRecipients finds no
        // buttons for that role.
        if (((System.Collections.ObjectModel.Collection<Aspose.Email.MailAddress>)addresses).Count <= 0)
        {
            return;
        }
        ColumnSpan span = parent.PrependElement<ColumnSpan>(new ColumnSpan());
        if (!string.IsNullOrEmpty(className))
        {
            span.GetAttributes().ReplaceAttribute((INamedValue)new CssClassList(className, true));
        }
        foreach (Aspose.Email.MailAddress address in
                 (System.Collections.ObjectModel.Collection<Aspose.Email.MailAddress>)addresses)
        {
            WriteAddress((Element3)span, (Aspose.Email.IMailAddress)address, marker);
        }
    }
    private static void WriteAddress(Element3 parent, Aspose.Email.IMailAddress address, INamedValue marker)
    {
        // The button's label is the mailto: form of the address; ReadAddress strips that prefix to
        // recover the address.
        ButtonElement2 button = parent.PrependElement<ButtonElement2>(new ButtonElement2());
        button.GetAttributes().Add(marker);
        button.Label(string.Format("mailto:{0}", (object)address.Address));
        button.PrependElement<TextElement2>(!address.Address.Equals(address.DisplayName,
            System.StringComparison.InvariantCultureIgnoreCase)
            ? new TextElement2(address.DisplayName)
            : new TextElement2(string.Empty));
        button.PrependElement<TextElement2>(new TextElement2(string.Format("mailto:{0}", (object)address.Address)));
    }
    private static Aspose.Email.MailAddress ReadAddress(ButtonElement2 button)
    {
        string displayName = string.Empty;
        // Drops the seven characters of the mailto: prefix written by WriteAddress; a label
        // shorter than seven characters makes Substring throw ArgumentOutOfRangeException.
        string address = button.GetLabel().Substring(7);
        // The display name comes from the first element child only when that child is a
        // TextElement2, serialized with default format options; otherwise it stays empty.
        TextElement2 text = button.FirstElementChild() as TextElement2;
        if (text != null)
        {
            displayName = text.ToMarkup((ISerializationOptions)FormatOptions.CreateDefault());
        }
        return new Aspose.Email.MailAddress(address, displayName, System.Text.Encoding.UTF8, true);
    }
}
