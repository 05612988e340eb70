using Aspose;

internal abstract class BaseStyleNode
{
    private TokenKind2 tokenKind;

    private bool isSet;
}
