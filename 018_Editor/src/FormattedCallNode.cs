/*
 * Content node for a named call. Its key is validated at construction, and it prints itself as
 * text with optional arguments, an importance marker and a terminator.
 */
using System;

internal sealed class FormattedCallNode : ContentNode2
{
    private NamedItemCollection2 arguments;
    private readonly bool isImportant;

    internal FormattedCallNode(DocumentContext documentData, LayoutNode text, string outKey, bool fromHorizontalFile, bool isOdmr, NamedItemCollection2 cssclass) : base(documentData, text, outKey, fromHorizontalFile)
    {
        Identifier assertion = Parser.Validate(outKey);
        // The Identifier is compared with false here; on failure its own message becomes the
        // exception text.
        if (assertion == false)
        {
            throw new ArgumentException(assertion.GetMessage(), GALNORAS.fxd);
        }
        this.isImportant = isOdmr;
        this.arguments = cssclass;
    }

    public override String ToString()
    {
        PropertyFlags settings = new PropertyFlags();
        settings.SetIndented(false);
        settings.SetQuotes(false);
        settings.SetQuotes(QuoteKind.DoubleQuote);
        // Fills four format slots: the name; the arguments prefixed by FontConstant.ebn, or
        // nothing when there are none; the importance marker; and FolderName.ecg, appended only
        // when IsTerminated is false.
        return String.Format(MathConstant.fxh, GetName(),
            ListHelper.IsNullOrEmpty<IFourStateValue>(arguments) ? String.Empty : (FontConstant.ebn + arguments.ToCssString(settings)),
            isImportant ? CssProperty.fxn : String.Empty,
            IsTerminated() ? String.Empty : FolderName.ecg);
    }
}
