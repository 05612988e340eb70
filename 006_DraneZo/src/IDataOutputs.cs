/*
 * Keeps a list of data source outputs, with a method to add another.
 */
using System.Collections.Generic;
using DraneZo.LowCode;
internal interface IDataOutputs
{
    List<IDataSource> Outputs { get; }
    void AddOutput(IDataSource output);
}
