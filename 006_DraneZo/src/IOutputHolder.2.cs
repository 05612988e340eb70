/*
 * Holds a list of plugin data source outputs, with a method to add one.
 */
using System.Collections.Generic;

internal interface IOutputHolder
{
    List<DraneZo.Plugins.IDataSource> Outputs { get; }
    void AddOutput(DraneZo.Plugins.IDataSource output);
}
