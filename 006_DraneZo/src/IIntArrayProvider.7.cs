using System;
/// <summary>
/// Disposable data source that hands out an array of int values.
/// </summary>
internal interface IIntArrayProvider : IDataSource, IDisposable
{
  int[] GetValues();
}
