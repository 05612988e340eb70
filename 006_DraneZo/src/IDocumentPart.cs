/// <summary>
/// Exposes one method that returns an ebr as the part body.
/// </summary>
internal interface IDocumentPart {
    ebr GetPartBody();
}
