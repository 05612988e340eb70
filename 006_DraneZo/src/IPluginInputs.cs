/*
 * Holds a list of plugin data sources and adds them one at a time.
 */
using System.Collections.Generic;

internal interface IPluginInputs
{
    List<DraneZo.Plugins.IDataSource> Inputs { get; }

    void AddInput(DraneZo.Plugins.IDataSource input);
}
