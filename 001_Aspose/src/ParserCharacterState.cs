/// <summary>
/// Chooses the writer's next section from the first character of the text. Newline or carriage
/// return selects DateSection, '&amp;' selects PictureSection, and anything else selects acff. The
/// text itself is left unconsumed.
/// </summary>
internal sealed class ParserCharacterState : PathResolverBase {
    public ParserCharacterState(HeaderFooterWriter writer) {
        resolverContext = writer;
    }
    public override BreakAction ResolvePath(ref string text) {
        // Empty text yields None; every other input yields Continue.
        if (text.Length == 0) {
            return BreakAction.None;
        }

        switch (text[0]) {
        case '\n':
        case '\r':
            resolverContext.currentSection = resolverContext.DateSection;
            break;
        case '&':
            resolverContext.currentSection = resolverContext.PictureSection;
            break;
        default:
            resolverContext.currentSection = resolverContext.acff;
            break;
        }
        return BreakAction.Continue;
    }
}
