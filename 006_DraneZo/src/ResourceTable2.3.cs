/*
 * Holds an array of rut resources beside a string-to-int dictionary.
 */
using System.Collections.Generic;

internal sealed class ResourceTable2
{
  public rut[] Resources;
  public Dictionary<string, int> ResourceIndex;
}
