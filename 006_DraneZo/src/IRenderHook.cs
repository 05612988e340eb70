/*
 * Takes a region and a context reference and returns a context reference.
 */
#nullable disable
internal interface IRenderHook
{
  ContextRef Hook(
    IRegion p0,
    ContextRef p1);
}
