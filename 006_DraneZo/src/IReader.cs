/// <summary>
/// Reads at an item cursor; position is passed by ref, so the call can update the caller's
/// position.
/// </summary>
internal interface IReader {
    bool TryRead(ItemCursor cursor, ref int position);
}
