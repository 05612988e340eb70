using System.IO;
using System.Drawing;

namespace DraneZo.Devices;

/// <summary>
/// Represents instruments for PDF-document pages conversion.
/// </summary>
public abstract class PageDevice : Device
{
    /// <summary>
    /// Converts a page of PDF-document.
    /// </summary>
    /// <param name="page">A page for conversion.</param>
    /// <param name="output">Stream that receives output.</param>
    public abstract void Process(Page page, Stream output);

    /// <summary>
    /// Converts a page of PDF-document and stores result to specified file.
    /// </summary>
    /// <param name="page">Page for conversion.</param>
    /// <param name="outputFileName">Name of the file to store result.</param>
    public void Process(Page page, string outputFileName)
    {
        // FileMode.Create truncates an existing file. The stream is closed after Process returns
        // or throws.
        using var output = new FileStream(outputFileName, FileMode.Create);
        Process(page, output);
    }

    /// <summary>
    /// Hook with an empty default; derived devices may override it.
    /// </summary>
    internal virtual void OnRenderPage(Page page, Graphics graphics)
    {
    }
}
