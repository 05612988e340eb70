/// <summary>
/// Container for several static conversion methods.
/// </summary>
internal sealed class SymbolLookup
{
    /// <summary>
    /// Collection of sets in accordance with the SymbolSet enumeration.
    /// </summary>
    private static string[] symbolSetNames;

    private static int[] symbolSetIds;

    /// <summary>
    /// Converts the encoding ID specified in the type of enum to the corresponding entry ID.
    /// </summary>
    /// <param name="encodingID">The encoding ID for conversion.</param>
    /// <returns>Decimal entry ID.</returns>
    public static int GetSymbolIndex(Aspose.Pcl.Font.SymbolSet encodingID)
    {
        // Both lookups index by the enum's integer value, so the arrays must follow enum order. A
        // value past the end throws IndexOutOfRangeException.
        return symbolSetIds[(int)encodingID];
    }

    public static string GetSymbolName(Aspose.Pcl.Font.SymbolSet encodingID)
    {
        return symbolSetNames[(int)encodingID];
    }
}
