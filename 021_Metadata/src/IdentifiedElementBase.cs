/// <summary>
/// Identified element base class.
/// </summary>
internal abstract class IdentifiedElementBase : UintTagBase
{
    /// <summary>
    /// Element parser
    /// </summary>
    private readonly TagEntry parser;

    /// <summary>
    /// Element context
    /// </summary>
    private readonly RawTiffTag context;

    /// <summary>
    /// Initializes a new instance of the <see cref="IdentifiedElementBase" /> class.
    /// </summary>
    /// <param name="tagId">Tag ID.</param>
    /// <param name="tagType">Tag type.</param>
    /// <param name="parser">The parser of type <see cref="TagEntry"/>.</param>
    /// <param name="context">Context of type <see cref="RawTiffTag"/></param>
    protected IdentifiedElementBase(uint tagId, uint tagType, TagEntry parser, RawTiffTag context)
        : base(tagId, tagType)
    {
        // Parser and context are stored as given, without null checks. They cannot change for the
        // element's lifetime.
        this.parser = parser;
        this.context = context;
    }

    /// <summary>
    /// Gets the parser.
    /// </summary>
    /// <returns>
    /// Element parser.
    /// </returns>
    public TagEntry GetParser()
    {
        return this.parser;
    }

    /// <summary>
    /// Gets the context.
    /// </summary>
    /// <returns>
    /// Element context.
    /// </returns>
    public RawTiffTag GetContext()
    {
        // ProcessElement implementations reach the parser and context only through these getters.
        return this.context;
    }

    /// <summary>
    /// Processes the element.
    /// </summary>
    /// <param name="codec">The codec.</param>
    public abstract void ProcessElement(BinaryStreamCodec codec);
}
