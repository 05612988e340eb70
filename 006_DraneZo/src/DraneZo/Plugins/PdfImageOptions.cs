/*
 * Holds the sources PdfImage reads: entry 0 is the PDF and an optional entry 1 is the output
 * directory; AddDataSource appends in call order.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins;

public class PdfImageOptions : IPluginOptions, IDataCollectionHolder
{
    internal PdfImageOptions()
    {
        _dataSources = new List<IDataSource>();
    }

    private readonly List<IDataSource> _dataSources;

    public List<IDataSource> DataCollection => _dataSources;

    public void AddDataSource(IDataSource dataSource)
    {
        DataCollection.Add(dataSource);
    }

    private readonly string _operationName;
    public virtual string OperationName => _operationName;
}
