/*
 * Single getter through which callers obtain an IGraphicsContext.
 */
#nullable disable

internal interface IPartProvider
{
  IGraphicsContext GetGraphicsContext();
}
