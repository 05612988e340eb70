/*
 * Contract for an object that keeps a List of IDataSource inputs, read through Inputs and extended
 * one input at a time through AddInput.
 */
using System.Collections.Generic;
using DraneZo.LowCode;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IDataSourceHolder {
    System.Collections.Generic.List<DraneZo.LowCode.IDataSource> Inputs { get; }
    void AddInput(DraneZo.LowCode.IDataSource p0);
}
