/// <summary>
/// Abstract handler that applies an aalc clip, with a flag that selects intersecting.
/// </summary>
internal abstract class ClipStateHandler
{
  internal abstract void ApplyClip(aalc clip, bool intersect);
}
