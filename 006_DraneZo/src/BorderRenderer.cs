/*
 * Sends a non-empty text run through the renderer: its text joins the shared text buffer, then its
 * styled block is written out.
 */
using Aspose.Doc.wordcore;

internal partial class BorderRenderer
{
    private float scale;

    public void ApplyStyle(FormattedTextRun txtRun, BuilderContext render, bool drawContent)
    {
        if (txtRun.GetText().Length == 0)
        {
            return;
        }
        render.GetRenderer().GetTextBuffer().Append(txtRun.GetText());
        LengthPrefixedBlock formattedText;
        ApplyStyle(txtRun, render, drawContent, out formattedText);
        // The buffer position is read after the append, and the last flag is true only for DocX
        // output.
        render.GetRenderer().GetWriter().Write(formattedText, render.GetRenderer().GetTextBuffer().GetPosition(), render.GetRenderer().GetOptions().GetFormat() == DocFormat.DocX);
    }
}
