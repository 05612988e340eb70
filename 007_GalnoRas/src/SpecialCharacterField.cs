/// <summary>
/// Represents a layout entity whose text depends on its keyword.
/// </summary>
internal sealed class SpecialCharacterField : LayoutEntity
{
    /// <summary>
    /// The text used for text and symbol keywords.
    /// </summary>
    private readonly string characterText;

    /// <summary>
    /// Initializes a new instance of the <see cref="SpecialCharacterField"/> class.
    /// </summary>
    public SpecialCharacterField()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SpecialCharacterField"/> class.
    /// </summary>
    /// <param name="characterText">The text used for text and symbol keywords.</param>
    internal SpecialCharacterField(string characterText)
    {
        // Null becomes empty, so TEXT and SYMBOL never yield null through this constructor.
        if (characterText == null)
        {
            this.characterText = string.Empty;
        }
        else
        {
            this.characterText = characterText;
        }
    }

    /// <summary>
    /// Gets the keyword.
    /// </summary>
    /// <returns>The keyword.</returns>
    public string GetKeyword()
    {
        return this.keyword;
    }

    /// <inheritdoc />
    public override string Text
    {
        get
        {
            // Keywords match case-sensitively; a null or unknown keyword falls through to the
            // empty string.
            switch (this.keyword)
            {
                case "TAB":
                    return "\t";

                case "PARAGRAPH":
                    // A single carriage return, not "\r\n".
                    return "\r";

                case "TEXT":
                case "SYMBOL":
                    // After the parameterless constructor characterText is still null, so this can
                    // return null.
                    return this.characterText;

                case "SPACES":
                    return " ";

                default:
                    return string.Empty;
            }
        }
    }

    /// <inheritdoc />
    public override ZenbeMex.Node Node
    {
        get { return this.node; }
    }
}
