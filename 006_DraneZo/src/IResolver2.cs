/*
 * Resolves a PdfFontWrapper from a node map, a node and two flags, and also returns a string
 * through an out parameter.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IResolver2 {
    PdfFontWrapper Resolve(IDocumentNodeMap p0, IDocumentNode3 p1, bool p2, bool p3, out string p4);
}
