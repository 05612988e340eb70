/// <summary>
/// Base for the character-state commands of a template parser: each subclass implements Apply,
/// which acts on the parser at the given cursor. The twenty-one handlers are single instances held
/// in static readonly fields, so every caller shares the same object, and any state a handler kept
/// would carry over between parses.
/// </summary>
internal abstract class CommandBase4
{
    public abstract void Apply(TemplateParser parser, CharCursor3 cursor);
    /// <summary>
    /// Fields are initialized in declaration order during type initialization, before any handler
    /// is first read.
    /// </summary>
    public static readonly CommandBase4 Handler01 = new UriStateHandler();
    public static readonly CommandBase4 Handler02 = new SpecialCharHandler();
    public static readonly CommandBase4 Handler03 = new PathHandler();
    public static readonly CommandBase4 Handler04 = new PathSeparatorState();
    public static readonly CommandBase4 Handler05 = new PathStateHandler();
    public static readonly CommandBase4 Handler06 = new CharacterAccumulator();
    public static readonly CommandBase4 Handler07 = new OperatorVisitor();
    public static readonly CommandBase4 Handler08 = new UriStateHandler2();
    public static readonly CommandBase4 Handler09 = new ReferenceStartState();
    public static readonly CommandBase4 Handler10 = new SlashTagHandler();
    public static readonly CommandBase4 Handler11 = new QueryFragmentState();
    public static readonly CommandBase4 Handler12 = new UriPathState();
    public static readonly CommandBase4 Handler13 = new PortSegmentHandler();
    public static readonly CommandBase4 Handler14 = new FragmentEncodingState();
    public static readonly CommandBase4 Handler15 = new PathSeparatorHandler();
    public static readonly CommandBase4 Handler16 = new SegmentStateHandler();
    public static readonly CommandBase4 Handler17 = new AuthorizedRequestHandler();
    public static readonly CommandBase4 Handler18 = new NameStartState();
    public static readonly CommandBase4 Handler19 = new SegmentValidator();
    public static readonly CommandBase4 Handler20 = new SlashSegmentHandler();
    public static readonly CommandBase4 Handler21 = new SlashTokenHandler();
}
