/*
 * Holds a list of data source inputs and appends new ones.
 */
using System.Collections.Generic;
using DraneZo.LowCode;

internal interface IInputOutputOptions
{
	List<IDataSource> Inputs { get; }

	void AddInput(IDataSource input);
}
