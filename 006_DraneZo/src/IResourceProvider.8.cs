/*
 * Opens named resources as streams and reports whether any exist.
 */
using System.IO;


internal interface IResourceProvider
{
  Stream OpenResource(string p0);
  bool HasResources();
}
