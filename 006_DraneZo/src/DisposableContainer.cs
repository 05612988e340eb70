/*
 * Holds a list of disposables that disposes each item in order and then clears itself.
 */
using System;
using System.Collections.Generic;

internal sealed class DisposableContainer : ycg
{
  private sealed class DisposableList : List<IDisposable>, IDisposable
  {
    public void Dispose()
    {
      using (List<IDisposable>.Enumerator enumerator = this.GetEnumerator())
      {
        while (enumerator.MoveNext())
          enumerator.Current.Dispose();
      }
      this.Clear();
    }
  }
}
