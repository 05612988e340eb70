/*
 * Exposes a list of plugin IDataSource inputs and an AddInput method.
 */
using System.Collections.Generic;
using DraneZo.Plugins;

internal interface IPluginHost
{
    List<IDataSource> Inputs { get; }
    void AddInput(IDataSource input);
}
