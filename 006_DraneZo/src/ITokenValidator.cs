/// <summary>
/// Supplies a token string and validates a document node, returning a bool.
/// </summary>
internal interface ITokenValidator
{
    string GetToken();
    bool Validate(IDocumentNode3 node);
}
