using System.Collections.Generic;

/// <summary>
/// List of entry metadata.
/// </summary>
internal sealed class ConvertedItemList : List<EntryMetadata>
{
}
