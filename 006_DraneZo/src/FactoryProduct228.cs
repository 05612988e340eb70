/// <summary>
/// Font-name resource whose verified text starts as an error message. Evaluate maps "default" to
/// the arial.ttf style value under the parser's font path, keeps the name when the source matches a
/// formatted pattern, and otherwise leaves the error message.
/// </summary>
internal sealed class FactoryProduct228 : ResourceBase
{
    private string m_source = "default";

    public FactoryProduct228( string fontName, ActionBase3 parser )
    {
        currentText = fontName;
        parentParser = parser;
        isFontName = true;
        currentErrorMessage = StringTable5.Lookup( -844711448 );
    }

    public override void Bind( ActionBase3 parser )
    {
    }

    public override void Evaluate()
    {
        // The error message stays as the result unless one of the branches below replaces it.
        verifiedText = currentErrorMessage;
        if ( currentText.Equals( "default" ) )
        {
            verifiedText = DocumentLoader2.GetStyleValue( parentParser.fontPath, "arial.ttf" );
            return;
        }
        if ( StreamCopier.Matches( m_source, string.Format( StringTable5.Lookup( -844709192 ), currentText ), true ) )
        {
            verifiedText = currentText;
            return;
        }
    }
}
