/*
 * Last-in-first-out stack built on a list whose last element is the top. Pop and Peek return null
 * on an empty stack instead of throwing, so a stored null cannot be told apart from emptiness.
 */
#nullable disable
using System.Collections.Generic;

#nullable disable

internal sealed class ObjectStack2 : List<object>
{
  public void Push(object item) => this.Add(item);

  public object Pop()
  {
    if (this.Count == 0)
      return (object) null;
    object obj = this[this.Count - 1];
    this.RemoveAt(this.Count - 1);
    return obj;
  }

  public object Peek()
  {
    return this.Count == 0 ? (object) null : this[this.Count - 1];
  }
}
