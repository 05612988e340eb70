/*
 * Base for form plugin options. It keeps input and output data source lists, created empty in the
 * constructor, and offers helpers that check that the first input is a file and read its path.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins;

public abstract class FormOptions : IPluginOptions
{
    protected FormOptions()
    {
        _inputs = new List<IDataSource>();
        _outputs = new List<IDataSource>();
    }

    internal bool HasFileInputs()
    {
        // An empty input list counts as having no file inputs.
        if (Inputs.Count < 1)
        {
            return false;
        }

        // Checks only the first input; HasFileInputsOnly below checks every entry.
        return Inputs[0] is FileDataSource;
    }

    internal bool HasFileInputsOnly()
    {
        if (Inputs.Count < 1)
        {
            return false;
        }

        foreach(IDataSource source in Inputs)
        {
            if (source is not FileDataSource)
            {
                return false;
            }
        }

        return true;
    }

    internal string GetFileInputPath()
    {
        // Call only after HasFileInputs returned true. An empty list throws
        // ArgumentOutOfRangeException, and a non-file first input makes the as-cast null.
        return (Inputs[0] as FileDataSource).Path;
    }

    private readonly List<IDataSource> _inputs;
    public List<IDataSource> Inputs { get => _inputs; }

    public void AddInput(IDataSource dataSource)
    {
        Inputs.Add(dataSource);
    }

    private readonly List<IDataSource> _outputs;
    public List<IDataSource> Outputs { get => _outputs; }

    public void AddOutput(IDataSource saveDataSource) 
    {
        Outputs.Add(saveDataSource);
    }
}
