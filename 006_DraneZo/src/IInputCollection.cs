/*
 * Holds data source inputs as a list and appends new ones.
 */
using System.Collections.Generic;

internal interface IInputCollection
{
    List<DraneZo.LowCode.IDataSource> Inputs { get; }

    void AddInput(DraneZo.LowCode.IDataSource input);
}
