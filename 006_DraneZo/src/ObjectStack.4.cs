/*
 * A list-backed stack whose last element is the top. Pop and Peek return null when it is empty.
 */
using System.Collections.Generic;

internal sealed class ObjectStack : List<object>
{
  public void Push(object a) => this.Add(a);

  public object Pop()
  {
    if (this.Count == 0)
      return (object) null;
    object top = this[this.Count - 1];
    this.RemoveAt(this.Count - 1);
    return top;
  }

  public object Peek() => this.Count == 0 ? (object) null : this[this.Count - 1];
}
