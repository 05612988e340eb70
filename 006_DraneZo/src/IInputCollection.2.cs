/*
 * Holds a list of plugin data sources and adds new inputs to it.
 */
using DraneZo.Plugins;

using System.Collections.Generic;

interface IInputCollection
{
    List<IDataSource> Inputs { get; }
    void AddInput(IDataSource input);
}
