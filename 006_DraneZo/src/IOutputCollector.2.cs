/*
 * Holds a list of IDataSource outputs that can be read as a list and appended to.
 */
using System.Collections.Generic;

internal interface IOutputCollector
{
    List<DraneZo.LowCode.IDataSource> Outputs { get; }
    void AddOutput(DraneZo.LowCode.IDataSource output);
}
