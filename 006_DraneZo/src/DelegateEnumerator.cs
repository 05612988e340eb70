/*
 * Wraps a producer delegate as an IEnumerator. Each MoveNext pulls the next item from the delegate
 * until the current item is the StyledRecord.Default sentinel.
 */
using System;
using System.Collections;
using System.Collections.Generic;

#nullable disable

internal sealed class DelegateEnumerator : IEnumerator<INumericInfo>, IDisposable, IEnumerator
{
  private Func<INumericInfo> selector;
  private INumericInfo current;

  public DelegateEnumerator(Func<INumericInfo> hasNextSelector) => this.selector = hasNextSelector;

  public INumericInfo Current => this.current;

  private void SetCurrent(INumericInfo value) => this.current = value;

  object IEnumerator.Current => (object) this.Current;

  public bool MoveNext()
  {
    // This is a reference comparison. The sentinel is still exposed as Current once, and only the
    // call after that returns false.
    if ((object) this.Current == (object) StyledRecord.Default)
      return false;
    this.SetCurrent(this.selector());
    return true;
  }

  public void Reset() => throw new NotSupportedException();

  public void Dispose()
  {
  }
}
