/*
 * ResultItem pairs a flag with a list of strings, storing the list reference as given.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed partial class ResultSequence : IDisposable, IEnumerable, IEnumerable<nei>
{
  public partial struct ResultItem
  {
    internal ResultItem(bool a, List<string> b)
    {
      this.byre = a;
      this.byrf = b;
    }
  }
}
