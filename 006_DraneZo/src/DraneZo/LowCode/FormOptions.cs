/*
 * Base options that hold the input and output data source lists for form operations, with helpers
 * that test whether inputs are files and read the first file path.
 */
using System.Collections.Generic;
using System.IO;
namespace DraneZo.LowCode;

public abstract class FormOptions : IPluginOptions, IInputOptions, IOutputOptions
{
	private List<IDataSource> inputs;

	private List<IDataSource> outputs;

	public List<IDataSource> Inputs => inputs;

	public List<IDataSource> Outputs => outputs;

	protected FormOptions()
	{
		inputs = new List<IDataSource>();
		outputs = new List<IDataSource>();
	}

	internal bool HasFileInputs()
	{
		if (Inputs.Count < 1)
		{
			return false;
		}
		if (!(Inputs[0] is FileDataSource))
		{
			return false;
		}
		return true;
	}

	internal bool AllInputsAreFiles()
	{
		if (Inputs.Count < 1)
		{
			return false;
		}
		foreach (IDataSource input in Inputs)
		{
			if (!(input is FileDataSource))
			{
				return false;
			}
		}
		return true;
	}

	internal string GetFirstInputPath()
	{
		// Throws if there are no inputs, and raises a NullReferenceException if the first input is
		// not a FileDataSource; call HasFileInputs first.
		return (Inputs[0] as FileDataSource).Path;
	}

	public void AddInput(IDataSource dataSource)
	{
		Inputs.Add(dataSource);
	}

	public void AddOutput(IDataSource saveDataSource)
	{
		Outputs.Add(saveDataSource);
	}
}
