/// <summary>
/// Base for the states of a character-driven parser: each subclass handles input through Visit,
/// receiving the parser and the reader it consumes from. The static fields hold one instance per
/// state, created once when the type initializes and shared by every caller, so a subclass that
/// kept per-parse data in its own fields would share it across all parses.
/// </summary>
internal abstract class CharacterReferenceState
{
    /// <summary>
    /// The state reads from reader and acts on parser; moving to another state is left to the
    /// implementation.
    /// </summary>
    public abstract void Visit(TemplateParser parser, CharReader2 reader);

    /// <summary>
    /// The state instances are compared by reference wherever one of these fields is used, since no
    /// other instance of a given subclass is created here.
    /// </summary>
    public static readonly CharacterReferenceState OperatorHandler01 = new SegmentParserState();
    public static readonly CharacterReferenceState OperatorHandler02 = new UrlPathState();
    public static readonly CharacterReferenceState OperatorHandler03 = new FileSchemeState();
    public static readonly CharacterReferenceState OperatorHandler04 = new SlashState();
    public static readonly CharacterReferenceState OperatorHandler05 = new SchemeStartState();
    public static readonly CharacterReferenceState OperatorHandler06 = new SymbolWriter();
    public static readonly CharacterReferenceState OperatorHandler07 = new SchemeState();
    public static readonly CharacterReferenceState OperatorHandler08 = new AuthorityState();
    public static readonly CharacterReferenceState OperatorHandler09 = new HostState();
    public static readonly CharacterReferenceState OperatorHandler10 = new PortState();
    public static readonly CharacterReferenceState OperatorHandler11 = new QueryState();
    public static readonly CharacterReferenceState OperatorHandler12 = new FragmentState();
    public static readonly CharacterReferenceState OperatorHandler13 = new NumericCharacterReferenceState();
    public static readonly CharacterReferenceState OperatorHandler14 = new RelativeState();
    public static readonly CharacterReferenceState OperatorHandler15 = new SeparatorState();
    public static readonly CharacterReferenceState OperatorHandler16 = new PathStartState();
    public static readonly CharacterReferenceState OperatorHandler17 = new BeforeHeadMode();
    public static readonly CharacterReferenceState OperatorHandler18 = new OpaquePathState();
    public static readonly CharacterReferenceState OperatorHandler19 = new SpecialAuthorityState();
    public static readonly CharacterReferenceState OperatorHandler20 = new NoSchemeState();
    public static readonly CharacterReferenceState OperatorHandler21 = new SlashRule();
}
