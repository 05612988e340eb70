/*
 * Enumerable collection that also offers Push and Pop of single items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IEnumerableSource<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
void Push(T item);
T Pop();
}
