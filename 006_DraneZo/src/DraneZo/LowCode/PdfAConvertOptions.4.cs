using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Options for converting PDF document to PDF/A format.
/// </summary>
public sealed class PdfAConvertOptions : PdfAOptionsBase, IOutputOptions
{
    /// <summary>
    /// List of output data sources. Converted PDF documents will be stored in these data sources.
    /// Could be both stream or file-based.
    /// </summary>
    public List<IDataSource> Outputs { get => _outputs; }

    /// <summary>
    /// Add data source to the list of output data sources
    /// </summary>
    /// <param name="dataSource">
    /// Data source to be added
    /// </param>
    public void AddOutput(IDataSource dataSource)
    {
        // Outputs are matched to Inputs by position, so the n-th output receives the converted
        // n-th input.
        _outputs.Add(dataSource);
    }

    private readonly List<IDataSource> _outputs = [];
}
