/*
 * Index source that is also IDisposable and returns its indices as an int array.
 */
using System;

#nullable enable
#nullable enable
internal interface IIndexProvider : IIndexSource, IDisposable
{
  int[] GetIndices();
}
