/// <summary>
/// Loads a child container by key and fetches entries or blocks by integer index.
/// </summary>
internal interface IResourceLoader
{
  IChildContainer Load(ResourceKey key);

  ResourceEntry GetEntry(int index);

  ResourceEntry GetEntryAt(int index);

  ResourceBlock GetBlock(int index);
}
