/*
 * Builds text and structure styling for logical-structure elements.
 */
using DraneZo.LogicalStructure;

internal static partial class TextStateHelper
{
    // --- Method Implementations ---

    internal static DraneZo.LogicalStructure.StructureTextState CollectTextState(ITextElement element)
    {
        DraneZo.LogicalStructure.StructureTextState structureTextState = new();
        ITextElement textElement = element;
        ITextElement lastElement = element;
        // The walk ends when biit returns null or something that is not an ITextElement.
        // lastElement keeps the final non-null element, which is the start when there is no
        // parent.
        while (textElement != null)
        {
            structureTextState.hcek(textElement.StructureTextState);
            textElement = MarkedContentFactory.biit(textElement as DraneZo.LogicalStructure.Element) as ITextElement;
            if (textElement != null)
            {
                lastElement = textElement;
            }
        }

        structureTextState.hcek(GetStructureTextState(lastElement as StructureElement));
        structureTextState.hcek((element as DraneZo.LogicalStructure.Element).hcaa().StructureTextState);
        return structureTextState;
    }

    internal static DraneZo.Text.TextState GetTextState(ITextElement element)
    {
        // Collects the full structure state and converts it with hcel.
        return CollectTextState(element).hcel();
    }

    internal static DraneZo.LogicalStructure.StructureTextState GetStructureTextState(StructureElement element)
    {
        return GetStructureTextState(element.StructureType);
    }

    internal static DraneZo.LogicalStructure.StructureTextState CreateHighlightState()
    {
        return new DraneZo.LogicalStructure.StructureTextState
        {
            ForegroundColor = DraneZo.Color.Blue,
            Underline = true
        };
    }

    private static DraneZo.Text.Font CreateFont(string fontName)
    {
        // The name is looked up through ndg.dnxu().dnyc first; only a null result falls back to
        // juf.cszb, with false, followed by hekg.
        FontPair fontPair = ndg.dnxu().dnyc(fontName) ?? juf.cszb(fontName, false).hekg();
        return new DraneZo.Text.Font(ColorSpaceFactory.fsdp(fontPair), true);
    }
}
