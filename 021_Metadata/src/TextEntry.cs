internal sealed partial class TextEntry : ns {
/// <summary>
/// Both dcb calls run after construction with the WithOptions kind: the options number first, then
/// the header.
/// </summary>
internal static TextEntry CreateWithOptions(string text, ArchiveEntryHeader header, int options) {
TextEntry entry = new TextEntry(text, baq.WithOptions);
entry.dcb(options);
entry.dcb(header);
return entry;
}
internal static TextEntry Create(string text) {
// Plain and Alternate entries get only the text and their kind, without options or header.
return new TextEntry(text, baq.Plain);
}
internal static TextEntry CreateAlternate(string text) {
return new TextEntry(text, baq.Alternate);
}
}
