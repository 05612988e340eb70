/// <summary>
/// Picks among candidate metadata entries for a target metadata entry, returning an mci result from
/// Bind.
/// </summary>
internal interface IBinder2
{
  mci Bind(IMetadata[] candidates, IMetadata target);
}
