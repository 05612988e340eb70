/*
 * Connects an Aspose.Email MailMessage with an editable tree rooted in a WbrElement. One Create
 * overload wraps a message with styles. The other wraps an existing root, which must carry a
 * non-empty Variant9 value, and takes no styles. Commit marks the root, places it under a
 * LineBreak, and then runs the tree, recipient, attachment and body builders in that order.
 * Process reads the tree back through the first ContainerElement2, LineBreak and ElementContainer
 * it finds inside the root. Both return at once when HasOutputFlag reports MailMessageOutput.None.
 */
using System;
using GalnoRas.Editor;
using GalnoRas.Editor.Options;

/// <summary>
/// Loads a mail message into an editable element tree and writes it back.
/// Internal usage only.
/// </summary>
internal sealed class MailMessageLoader : MessageAdapter<WbrElement>
{
    #region Fields

    private readonly Aspose.Email.MailMessage asposeFormat;
    private readonly CssTextCollection styles;
    private readonly MailMessageOutput outputFormat;

    #endregion Fields

    #region Constructors

    private MailMessageLoader(Aspose.Email.MailMessage asposeFormat, 
        CssTextCollection styles, MailMessageOutput outputFormat)
    {
        this.styles = styles;
        this.asposeFormat = asposeFormat;
        this.outputFormat = outputFormat;
    }
    /// <summary>
    /// The styles field is never set on this path, so Styles returns null for loaders made from a
    /// root element.
    /// </summary>
    private MailMessageLoader(WbrElement format, 
        Aspose.Email.MailMessage asposeFormat, MailMessageOutput outputFormat) : base(format)
    {
        this.asposeFormat = asposeFormat;
        this.outputFormat = outputFormat;
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Each read builds a new CssClassList, so the value is never null and each caller gets its own
    /// instance.
    /// </summary>
    internal override CssClassList CreateHandler => new CssClassList(StringResolver.GetString(-1069076969), true);

    public override Aspose.Email.MailMessage Message => asposeFormat;

    public override CssTextCollection Styles => styles;

    public override MailMessageOutput OutputFormat => outputFormat;
    
    #endregion Properties
    
    #region Methods

    /// <summary>
    /// Constructor method.
    /// </summary>
    internal static MailMessageLoader Create(Aspose.Email.MailMessage asposeFormat, 
        CssTextCollection styles, MailMessageOutput outputFormat)
    {
        return new MailMessageLoader(asposeFormat, styles, outputFormat);
    }
    
    /// <summary>
    /// Constructor method.
    /// </summary>
    internal static MailMessageLoader Create(WbrElement format, 
        Aspose.Email.MailMessage asposeFormat, MailMessageOutput outputFormat)
    {
        // An empty or missing Variant9 value rejects the root before any loader is constructed.
        if (string.IsNullOrEmpty(ValueVariant.Variant9.GetValueFrom(format)))
        { 
            throw new InvalidFormatException(StringResolver.GetString(-1069076492));
        } 
        return new MailMessageLoader(format, asposeFormat, outputFormat);
    }

    /// <summary>
    /// Builds the element tree of the message.
    /// </summary>
    /// <exception cref="ArgumentNullException"><c>next</c> is null.</exception>
    internal void Commit(LineBreak next)
    {
        if (next == null)
        {
            // The argument is checked first, so a null LineBreak throws even when the None flag
            // would otherwise make the call do nothing.
            throw new ArgumentNullException(StringResolver.GetString(-1069076931), StringResolver.GetString(-1069080118));
        }

        if (HasOutputFlag(MailMessageOutput.None)) return;

        // The root is marked with Variant9 before it is attached, which is the same value the
        // Create(WbrElement, ...) overload requires.
        this.Root.GetAttributes().Add(ValueVariant.Variant9);
        if (CreateHandler != null)
        {
            this.Root.GetAttributes().ReplaceAttribute(CreateHandler);
        }
        next.PrependElement(Root);

        // Each builder is created over this loader, so all of them work on the same Root and
        // Message.
        MailMessageExporter2.Create(this).BuildMessageTree();
        MailMessageWriter.Create(this).WriteRecipients();
        AttachmentNodeBuilder.Create(this).AddAttachments();
        MailBodyContent.Create(this).WriteBody();
    }

    /// <summary>
    /// Reads the element tree back into the message.
    /// </summary>
    internal void Process()
    {
        if (HasOutputFlag(MailMessageOutput.None)) return;

        // Each lookup takes element [0], so the root must contain at least one ContainerElement2,
        // LineBreak and ElementContainer. If one is missing, indexing the empty result throws.
        MailMessageExporter2.CreateWithContent(this, this.Root.FindElementsByTypeName<ContainerElement2>()[0]).ExportMessage();
        MailMessageWriter.Create(this, this.Root.FindElementsByTypeName<LineBreak>()[0]).ReadRecipients();
        MailBodyContent.CreateWithSource(this, this.Root.FindElementsByTypeName<ElementContainer>()[0]).WriteHtmlBody();
    }

    #endregion Methods
}
