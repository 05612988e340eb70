/*
 * Renders pages of one PDF input into images, either one image per page or one multi-page TIFF
 * when the options ask for it. Process checks the options type and passes control to
 * ConvertPdfToImages. That method opens the document, settles the page list, gets a page device
 * from the options, and writes each image to a MemoryStream or to a file in the output folder.
 * Subclasses supply the file extension and may override PrepareDocument, which runs after the
 * document opens and before any page is rendered.
 */
namespace DraneZo.LowCode;

/// <summary>
/// Provides pdf to image converting functionalilty.
/// </summary>
public abstract class PdfToImage : IPlugin, IDisposable
{
    /// <summary>
    /// Processes the data_source.
    /// </summary>
    /// <param name="pdfImageOptions">pdfImageOptions parameter.</param>
    public ResultContainer Process(IPluginOptions pdfImageOptions)
    {
        // A new container is made on each call, so results from earlier calls are never mixed in.
        ResultContainer container = new ResultContainer();

        if (pdfImageOptions is PdfToImageOptions options)
        {
            ConvertPdfToImages(options, container);
            return container;
        }
        else
        {
            // Any options object that does not derive from PdfToImageOptions is rejected here.
            throw new InvalidOperationException("You can use only PngOptions with this method.");
        }
    }

    /// <summary>
    /// Opens Document instance from the IDataSource.
    /// </summary>
    private Document? GetDocument(IDataSource dataSource)
    {
        Document? document = null;

        // Only File and Stream sources open a document; any other DataType leaves it null, which
        // ConvertPdfToImages turns into an ArgumentException.
        switch (dataSource.DataType)
        {

            case DataType.File:
                document = new Document((dataSource as FileDataSource).Path);
                break;
            case DataType.Stream:
                document = new Document((dataSource as StreamDataSource).Data);
                break;
        }

        return document;
    }

    private static string GetOutputFilePath(string filePath, int pageNumber, string imageExtension)
    {
        // Page numbers are zero-padded to three digits: page 7 gives "_page007", page 42
        // "_page042" and page 123 "_page123", so with filePath "out/report" and ".png" page 7 is
        // written to "out/report_page007.png".
        return new System.Text.StringBuilder(filePath) // "_page"
            .Append("_page")
            .Append(pageNumber < 10 ? "00" : (pageNumber < 100 ? "0" : string.Empty))
            .Append(pageNumber)
            .Append(imageExtension)
            .ToString();
    }

    private static string GetOutputFilePath(string filePath, int startNumber, int durationNumber, string imageExtension)
    {
        // Names a multi-page file by the first and last entries of the page list as passed, so
        // pages 3 to 9 give "out/report_page(3-9)" plus the extension.
        return new System.Text.StringBuilder(filePath)
            .Append("_page")
            .Append(string.Format("({0}-{1})", startNumber, durationNumber))
            .Append(imageExtension)
            .ToString();
    }

    /// <summary>
    /// Converts the pdf document to images.
    /// </summary>
    /// <param name="options">Conversion options.</param>
    /// <param name="container">Conversion operation output.</param>
    private void ConvertPdfToImages(PdfToImageOptions options, ResultContainer container)
    {
        const string fileNotFoundMessage = "Input files not found or GC in process.";

        // Exactly one input is accepted; zero or several inputs throw before anything is opened.
        if (options.Inputs.Count != 1)
            throw new ArgumentException("The Input file must be one.");
        // A missing output folder is created first so the FileStreams below can be opened in it.
        if (options.GetOutputFolder() != null && !System.IO.Directory.Exists(options.GetOutputFolder().Path))
            System.IO.Directory.CreateDirectory(options.GetOutputFolder().Path);

        using Document document = GetDocument(options.Inputs[0]);

        if (document == null)
        {
            throw new ArgumentException(fileNotFoundMessage);
        }

        PrepareDocument(document);

        List<int> pageList = options.PageList;
        // A null or empty PageList means every page from 1 to Pages.Count; a supplied list is only
        // range-checked, so its order and any duplicates are kept and each entry is rendered.
        if (pageList == null || pageList.Count == 0)
        {
            pageList = new List<int>();
            for (int i = 1; i <= document.Pages.Count; i++)
                pageList.Add(i);
        }
        else
        {
            foreach (int i in pageList)
                if (i < 1 || i > document.Pages.Count)
                    throw new ArgumentException("One or more PageList values are out of range.");
        }

        // The device and its resolution come from the options subclass.
        DraneZo.Devices.PageDevice device = options.CreatePageDevice();

        // Without an output folder, each image is returned as a MemoryStream result instead of a
        // file.
        if (options.GetOutputFolder() == null)
        {
            if (options.UsesMultiPageTiff())
            {
                // In multi-page TIFF mode the device is cast to TiffDevice and all listed pages go
                // into this one stream.
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                (device as DraneZo.Devices.TiffDevice).WritePages(document, pageList, ms);
                container.ResultCollection.Add(new StreamResult(ms));
            }
            else
            {
                foreach (int pageNumber in pageList)
                {
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    device.Process(document.Pages[pageNumber], ms);
                    container.ResultCollection.Add(new StreamResult(ms));
                }
            }
        }
        else
        {
            // Output names start from the input's file name without its extension, placed in the
            // output folder.
            string outputFile = System.IO.Path.Combine(options.GetOutputFolder().Path, System.IO.Path.GetFileNameWithoutExtension(document.FileName));

            if (options.UsesMultiPageTiff())
            {
                DraneZo.Devices.TiffDevice tiffDevice = device as DraneZo.Devices.TiffDevice;
                var path = GetOutputFilePath(outputFile, pageList[0], pageList[pageList.Count - 1], this.GetOutputExtension());
                // FileMode.Create overwrites any existing file with the same name.
                using (var tempStream = new System.IO.FileStream(path, System.IO.FileMode.Create))
                {
                    tiffDevice.WritePages(document, pageList, tempStream);
                }
                container.ResultCollection.Add(new FileResult(path));
            }
            else
            {
                foreach (int pageNumber in pageList)
                {
                    var path = GetOutputFilePath(outputFile, pageNumber, this.GetOutputExtension());
                    using (var tempStream = new System.IO.FileStream(path, System.IO.FileMode.Create))
                    {
                        device.Process(document.Pages[pageNumber], tempStream);
                    }
                    container.ResultCollection.Add(new FileResult(path));
                }
            }
        }
    }

    /// <summary>
    /// Prepares the document for the conversion.
    /// </summary>
    /// <param name="document">Document to convert.</param>
    internal virtual void PrepareDocument(Document document)
    {
        // The base version marks the document with the PdfToImage cache entry; Png overrides it
        // with its own entry.
        document.SetCacheEntry(CacheEntry.PdfToImage);
    }

    /// <summary>
    /// File extension for image saving. (jpeg, png, tiff, bpm)
    /// </summary>
    internal abstract string GetOutputExtension();

    public void Dispose()
    { }
}
