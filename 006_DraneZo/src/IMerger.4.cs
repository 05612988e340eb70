/// <summary>
/// Merges an object path into a parse context and returns the resulting context.
/// </summary>
internal interface IMerger {
ParseContext Merge(ObjectPath path, ParseContext context);
}
