/*
 * Maps a type string to a ChartHost through one Resolve call.
 */
using DraneZo.Tagged;

internal interface IResourceLocator
{
ChartHost Resolve(string type);
}
