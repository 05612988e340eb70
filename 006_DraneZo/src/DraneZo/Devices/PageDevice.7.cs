namespace DraneZo.Devices;

public abstract class PageDevice : Device
{
  /// <summary>
  /// Converts Page of PDF file to specified format using specified configuration.
  /// </summary>
  /// <param name="page">Instance of <see cref="Page">Page</see>.</param>
  /// <param name="output">Output stream.</param>
    public abstract void Process(DraneZo.Page page, System.IO.Stream output);

/// <summary>
/// Converts Page of PDF file to specified format using specified configuration.
/// </summary>
/// <param name="page">Instance of <see cref="Page">Page</see>.</param>
/// <param name="outputFileName">Output file path.</param>
    public void Process(DraneZo.Page page, string outputFileName)
    {
        // FileMode.Create replaces an existing file. The stream is closed even if Process throws.
        using (var fileStream = new System.IO.FileStream(outputFileName, System.IO.FileMode.Create))
        {
            Process(page, fileStream);
        }
    }

    /// <summary>
    /// Empty by default. Subclasses may override it to draw on the page's Graphics.
    /// </summary>
    internal virtual void OnRenderPage(Page page, System.Drawing.Graphics graphicsShell)
    {
    }
}
