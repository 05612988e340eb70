/// <summary>
/// Copies the margin, both alignments and four paragraph flags from PositionSettings onto a
/// StructureTextState. Each value is wrapped in a nullable, so every setter receives a set value.
/// </summary>
internal static class StructureTextStateExtensions
{
    internal static void ApplyPositionSettings(this DraneZo.LogicalStructure.StructureTextState state, DraneZo.Tagged.PositionSettings settings)
    {
        state.MarginInfo = settings.Margin;
        state.SetHorizontalAlignment(new DraneZo.HorizontalAlignment?(settings.HorizontalAlignment));
        state.SetVerticalAlignment(new DraneZo.VerticalAlignment?(settings.VerticalAlignment));
        // The four flags map in order to setters one through four.
        state.SetExtraFlagOne(new bool?(settings.IsFirstParagraphInColumn));
        state.SetExtraFlagTwo(new bool?(settings.IsKeptWithNext));
        state.SetExtraFlagThree(new bool?(settings.IsInNewPage));
        state.SetExtraFlagFour(new bool?(settings.IsInLineParagraph));
    }
}
