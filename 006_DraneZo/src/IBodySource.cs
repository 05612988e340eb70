/// <summary>
/// Object node that exposes a header node and a text body.
/// </summary>
internal interface IBodySource : IObjectNode {
    HeaderNode Header();
    TextContent Body();
}
