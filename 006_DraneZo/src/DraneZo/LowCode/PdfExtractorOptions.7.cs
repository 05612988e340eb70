/*
 * Holds the input data sources for an extraction task, kept in the order AddInput receives them.
 * OperationName is virtual so subclasses can supply their own name.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode;

public abstract class PdfExtractorOptions : IPluginOptions, IDataInputHost
{
    private readonly List<IDataSource> _inputs;
    private readonly string _operationName;

    internal PdfExtractorOptions()
    {
        _inputs = new List<IDataSource>();
    }

    public List<IDataSource> Inputs => _inputs;

    public void AddInput(IDataSource dataSource)
    {
        Inputs.Add(dataSource);
    }

    public virtual string OperationName => _operationName;
}
