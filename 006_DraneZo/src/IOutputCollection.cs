/*
 * Holds a list of output data sources and adds to it.
 */
using System.Collections.Generic;

internal interface IOutputCollection
{
    List<DraneZo.LowCode.IDataSource> Outputs { get; }
    void AddOutput(DraneZo.LowCode.IDataSource dataSource);
}
