/// <summary>
/// Supplies metadata as a MetadataSet and its keys as a string array.
/// </summary>
internal interface IMetadataSource
{
    //
    // Instance methods
    //
    string[] GetKeys();

    MetadataSet GetMetadata();
}
