/*
 * A plain file-info collection whose LongCount just widens the ordinary Count to long.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

#nullable disable
internal sealed class LargeCollection : Collection<IFileInfo2>, IFileCollection, IEnumerable<IFileInfo2>, IEnumerable
{
  public long LongCount()
  {
    return this.Count;
  }
}
