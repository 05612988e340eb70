/*
 * Returns the parts of a string as an array, taking two string arguments.
 */
#nullable disable
internal interface IPathSplitter
{
  string[] Split(string p0, string p1);
}
