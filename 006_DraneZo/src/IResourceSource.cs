/*
 * Returns a RenderOptions7 from the Facades namespace as its resource.
 */
using DraneZo.Facades;
internal interface IResourceSource
{
RenderOptions7 GetResource();
}
