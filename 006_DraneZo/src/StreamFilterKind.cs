/// <summary>
/// Same four members in the same order as StreamFilter6, so the numeric values match.
/// </summary>
enum StreamFilterKind
{
    None, 
    Rle, 
    Lzw, 
    Flate
}
