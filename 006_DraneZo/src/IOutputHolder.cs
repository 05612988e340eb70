/*
 * Holds IDataSource outputs from DraneZo.LowCode; Outputs is typed as a mutable List, so callers
 * holding it can change entries besides calling AddOutput.
 */
using DraneZo.LowCode;

internal interface IOutputHolder
{
    System.Collections.Generic.List<IDataSource> Outputs { get; }

    void AddOutput(IDataSource output);
}
