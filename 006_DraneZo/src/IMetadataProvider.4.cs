/// <summary>
/// Looks up metadata for a given pattern key.
/// </summary>
internal interface IMetadataProvider { xfh GetMetadata(PatternKey key); }
