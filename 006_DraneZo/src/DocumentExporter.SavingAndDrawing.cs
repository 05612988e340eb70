/*
 * Reads an input document through a DocumentStream, renders it onto a DrawingElement device and
 * saves the result as a stream, page images, cropped output, an extracted font or a combined
 * multi-file output. It also offers a drawing API that forwards each call to a PdfGraphics output
 * target built by the output constructors. Rendering is done in two passes. PrepareDevice and
 * BuildContent first run the loader into a CountingStream2, recording pendingRequests and
 * lastPageIndex. CompleteDevice and RenderContent then restore the device's real stream and replay
 * the input using that recorded state. Console.Error is swapped for a LogRedirectWriter for the
 * length of each full render and restored in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Text;
internal sealed partial class DocumentExporter : MarkerType
{
    /// <summary>
    /// When true, CloseInput disposes the underlying stream. The filename constructors set it after
    /// the chained constructor has built graphics, and OpenInput copies its isActivation argument
    /// into it.
    /// </summary>
    private bool ownsInput;
    /// <summary>
    /// Source reader, created only by OpenInput and SetStream. It stays null for exporters built
    /// purely as output targets. GetStream, GetPageTree and CloseInput are the members here that
    /// test it for null.
    /// </summary>
    internal DocumentStream inputReader;
    /// <summary>
    /// Filled by ReadHeader when the input begins with the four-byte prefix it recognises, and
    /// reset to default when no known prefix is found. The value is then handed to every
    /// ContentLoader and to the save calls on inputReader.
    /// </summary>
    internal DosEpsHeader epsHeader;
    /// <summary>
    /// Set from the first-pass loader in BuildContent, handed to the second-pass loader in
    /// RenderContent and set back to null by CompleteDevice. ConvertFont reads its first key.
    /// </summary>
    private System.Collections.Generic.Dictionary<DocumentItem, ConfigSection> pendingRequests;
    /// <summary>
    /// Assigned only when BuildContent runs in OnlyTextExrtacting mode. ConvertFont then looks up
    /// the extracted font in it.
    /// </summary>
    private System.Collections.Generic.Dictionary<DocumentItem, ConfigSection> completedRequests;
    /// <summary>
    /// The device's real output stream, held here while the first pass writes into a
    /// CountingStream2. CompleteDevice and RenderInputs put it back before the second pass writes
    /// real output.
    /// </summary>
    private System.IO.Stream savedDeviceStream;
    /// <summary>
    /// Output target for the drawing API and for WriteItems. The output constructors create it; the
    /// default and private input constructors leave it null.
    /// </summary>
    private PdfGraphics graphics;
    /// <summary>
    /// Null until ExportPageBytes or ConvertToBytes has run. Each of those calls replaces it with
    /// the entries gathered by the image device.
    /// </summary>
    private System.Collections.Generic.List<ResizableBox> pageEntries;
    /// <summary>
    /// Lazy cache used by GetPageText. It is built on the first call and reused afterwards, so the
    /// options passed to later calls have no effect.
    /// </summary>
    private System.Collections.Generic.List<string> pageTexts;
    private AncestorNode rootDocument;
    internal bool isEnabled = true;
    /// <summary>
    /// Starts at 1. BuildContent overwrites it only when the device implements IBorderSettings. The
    /// second-pass ContentLoader receives this value.
    /// </summary>
    internal int lastPageIndex = 1;
    /// <summary>
    /// Leaves both graphics and inputReader null, so neither the drawing API nor the rendering
    /// methods have a target or source until one is set.
    /// </summary>
    public DocumentExporter()
    {
    }
    /// <summary>
    /// FileMode.Create truncates any existing file. ownsInput is set here, not in the chained
    /// constructor, so CloseInput (with no inputReader) disposes the stream behind graphics.
    /// </summary>
    public DocumentExporter(string outputFileName, ExportOptions options)
        : this((System.IO.Stream)new System.IO.FileStream(outputFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write), options, false)
    {
        this.ownsInput = true;
    }
    /// <summary>
    /// Same as the file constructor above, but passes indexed through, which turns on multi-page
    /// mode in CreateGraphics and skips its SetOptions call.
    /// </summary>
    public DocumentExporter(string outputPrnFileName, ExportOptions options, bool indexed)
        : this((System.IO.Stream)new System.IO.FileStream(outputPrnFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write), options, indexed)
    {
        this.ownsInput = true;
    }
    /// <summary>
    /// ownsInput stays false, so the caller keeps ownership of outputStream and must close it.
    /// </summary>
    public DocumentExporter(System.IO.Stream outputStream, ExportOptions options, bool
    indexed)
    {
        this.graphics = CreateGraphics(outputStream, options, indexed, this);
    }
    /// <summary>
    /// File-backed variant of the imgFormat constructor; the exporter owns and later disposes the
    /// created stream.
    /// </summary>
    public DocumentExporter(string outputFileName, ExportOptions options, int imgFormat)
        : this((System.IO.Stream)new System.IO.FileStream(outputFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write), options, imgFormat)
    {
        this.ownsInput = true;
    }
    /// <summary>
    /// Uses the instance CreateGraphics overload. That overload always attaches this exporter and
    /// does not start a run.
    /// </summary>
    public DocumentExporter(System.IO.Stream outputStream, ExportOptions options, int
    imgFormat)
    {
        this.graphics = this.CreateGraphics(outputStream, options, imgFormat);
    }
    /// <summary>
    /// Input-only constructor. isActivation decides whether CloseInput later disposes the stream s.
    /// </summary>
    private DocumentExporter(System.IO.Stream s, bool isActivation, string filePath)
    {
        this.OpenInput(s, isActivation, filePath);
    }
    /// <summary>
    /// Wraps the stream in a BufferedStreamBase and a DocumentStream, records ownership, and then
    /// gives the reader a source name.
    /// </summary>
    private void OpenInput(System.IO.Stream s, bool isActivation, string filePath)
    {
        this.inputReader = new DocumentStream(new BufferedStreamBase(s), false);
        this.ownsInput = isActivation;
        this.SetSourceName(this.inputReader, s, filePath);
    }
    /// <summary>
    /// Source name precedence: an explicit filePath first, then the Name of a FileStream, otherwise
    /// an empty string. For example, a MemoryStream with a null filePath gets an empty name.
    /// </summary>
    private void SetSourceName(DocumentStream lexer, System.IO.Stream s, string filePath)
    {
        if (filePath != null)
        {
            lexer.grsx(filePath);
            return;
        }

        if (s is System.IO.FileStream)
        {
            lexer.grsx(((System.IO.FileStream)s).Name);
            return;
        }
        lexer.grsx(string.Empty);
    }
    /// <summary>
    /// Returns null when no input has been opened. Otherwise it unwraps the reader's stream through
    /// three nested calls, two of them cast to BufferedStreamBase.
    /// </summary>
    public System.IO.Stream GetStream()
    {
        if (this.inputReader == null)
        {
            return null;
        }
        return ((BufferedStreamBase)((BufferedStreamBase)this.inputReader.__n7459589e0b68beeb1227b0ca()).zBpVkaaamdivvEYO91IjN8Y()).zBpVkaaamdivvEYO91IjN8Y();
    }
    /// <summary>
    /// Unlike OpenInput, this leaves ownsInput unchanged and always passes a null filePath, so the
    /// name comes from FileStream.Name or is empty.
    /// </summary>
    public void SetStream(System.IO.Stream inputStream)
    {
        this.inputReader = new DocumentStream(new BufferedStreamBase(inputStream), false);
        this.SetSourceName(this.inputReader, inputStream, null);
    }
    /// <summary>
    /// Runs a full conversion in a fixed order. The reader is configured, the clip set and font
    /// folders registered. The first pass (PrepareDevice) then records requests and page depth into
    /// a counting stream, the second pass (CompleteDevice) writes real output, and the input is
    /// closed. The second pass depends on savedDeviceStream and pendingRequests from the first, so
    /// the two must stay in this order. If either pass throws, CloseInput is skipped but
    /// Console.Error is still restored.
    /// </summary>
    [System.Obsolete("Save is deprecated beginning from 24.3, please use SaveAsPdf or SaveAsImage instead. In 24.6 this method will be hidden", false)]
    internal override void Render(DrawingElement physicalDevice,
    CanvasState options)
    {
        // This replaces the process-wide Console.Error for the duration of the call and restores it
        // afterwards. The writer current at the time becomes the inner writer.
        System.IO.TextWriter previousError = System.Console.Error;
        // With the options flag false, everything written to Console.Error through Write(string)
        // or WriteLine(string) during the render is discarded. With it true, that text passes
        // through.
        System.Console.SetError(new LogRedirectWriter(this, System.Console.Error, options.__n441ec752ff95dfbe5b559b0f()));
        try
        {
            // The reader receives the options before any pass reads from it.
            this.inputReader.grti(options);
            physicalDevice.SetClip(options);
            this.RegisterFontFolders(options);
            this.PrepareDevice(options, physicalDevice);
            this.CompleteDevice(options, physicalDevice);
            // Reached only when both passes succeed. With ownsInput false this does nothing.
            this.CloseInput(options);
        }
        finally
        {
            System.Console.SetError(previousError);
        }
    }
    /// <summary>
    /// Disposes only when the exporter owns its stream. With no reader (an output-only exporter) it
    /// disposes the stream behind graphics instead. Any exception is swallowed. A message is
    /// printed to standard output only when options is non-null and its flag is set, so Save, which
    /// passes null, stays silent.
    /// </summary>
    private void CloseInput(CanvasState options)
    {
        if (this.ownsInput)
        {
            try
            {
                if (this.inputReader == null)
                {
                    ((BufferedStreamBase)this.graphics.Stream()).zBpVkaaamdivvEYO91IjN8Y().Dispose();
                }
                else
                {
                    ((BufferedStreamBase)((BufferedStreamBase)this.inputReader.__n7459589e0b68beeb1227b0ca()).zBpVkaaamdivvEYO91IjN8Y()).zBpVkaaamdivvEYO91IjN8Y().Dispose();
                }
            }
            catch (System.Exception)
            {
                if (options != null && options.__n441ec752ff95dfbe5b559b0f())
                {
                    System.Console.WriteLine("Ошибка при закрытии входного документа");
                }
            }
        }
    }
    /// <summary>
    /// Creates or truncates the file. The using block closes it even when rendering throws.
    /// </summary>
    public void SaveToFile(string destFileName, ndp options)
    {
        using (System.IO.FileStream outputStream = new System.IO.FileStream(destFileName,
        System.IO.FileMode.Create, System.IO.FileAccess.Write))
        {
            this.SaveToStream(outputStream,
            options);
        }
    }
    /// <summary>
    /// Wraps the caller's stream in a ReportGraphicsContext and runs Render. The stream is not
    /// closed here.
    /// </summary>
    public void SaveToStream(System.IO.Stream outputStream, ndp
    options)
    {
        ReportGraphicsContext physicalDevice = new ReportGraphicsContext(outputStream);
        this.Render(physicalDevice,
        options);
    }
    /// <summary>
    /// Output files are named after the source: the directory and base name come from
    /// inputReader.grsw() treated as a path, with "image" used when that value is null or empty.
    /// For example, a source "in/doc.ps" rendered as PNG gives "in/doc.png" for one page, or
    /// "in/doc0.png", "in/doc1.png" for two pages.
    /// </summary>
    public void SavePages(ImageExportOptions
    options)
    {
        byte[][] pages = this.ExportPageBytes(options);
        string directoryPath = null;
        string baseName = null;
        if (this.inputReader.grsw() == null || this.inputReader.grsw().Length == 0)
        {
            directoryPath = string.Empty;
            baseName = "image";
        }
        else
        {
            directoryPath = System.IO.Path.GetDirectoryName(this.inputReader.grsw());
            baseName = System.IO.Path.GetFileNameWithoutExtension(this.inputReader.grsw());
        }

        // The extension is the format enum's name in lower case.
        this.WritePageFiles(pages, directoryPath, baseName, options.GetFormat().ToString().ToLower());
    }
    /// <summary>
    /// Removes one trailing separator because WritePageFiles inserts its own. "out/" becomes "out",
    /// giving "out/name.png". Only one character is removed, so "out//" stays "out/".
    /// </summary>
    public void SavePages(ImageExportOptions options, string path, string
    fileName)
    {
        byte[][] data = this.ExportPageBytes(options);
        if (path.EndsWith(@"\") || path.EndsWith("/"))
        {
            path = path.Substring(0, path.Length - 1);
        }

        this.WritePageFiles(data, path, fileName, options.GetFormat().ToString().ToLower());
    }
    /// <summary>
    /// Builds an image device from options.amtc().hazt() and the mapped format, renders into it,
    /// and returns one byte array per page. It also keeps the device's entries for GetPageEntries.
    /// </summary>
    public byte[][] ExportPageBytes(ImageExportOptions options)
    {
        ImageRenderDevice dev = new ImageRenderDevice(ImageFormatExtensions.ToImageFormat(options.GetFormat()));
        options.amtc();
        // This device, not the one built two lines above, is the one rendered into.
        dev = new ImageRenderDevice(options.amtc().hazt(), ImageFormatExtensions.ToImageFormat(options.GetFormat()));
        this.Render(dev, options);
        byte[][] results = dev.GetPages();
        this.pageEntries = dev.InternalDevice.efxl();
        return results;
    }
    /// <summary>
    /// Writes each page buffer to its own file, overwriting existing files. One page gives
    /// path/name.ext. Several pages get a zero-based index appended with no separator: three pages
    /// with ("out","doc","png") give out/doc0.png, out/doc1.png and out/doc2.png. An empty array
    /// writes nothing.
    /// </summary>
    private void WritePageFiles(byte[][] data, string path, string
    fileName, string extension)
    {
        // The caller has already lower-cased the extension, so a "Jpg" format name also arrives as
        // "jpg" and is written as ".jpeg".
        if (extension.Equals("jpg"))
        {
            extension = "jpeg";
        }

        if (data.Length == 1)
        {
            using (System.IO.FileStream outStream = new System.IO.FileStream(string.Format("{0}{1}{2}.{3}", path, System.IO.Path.DirectorySeparatorChar, fileName, extension), System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                outStream.Write(data[0], 0, data[0].Length);
            }
        }
        else
        {
            int pageCounter = 0;
            foreach (byte[] dataItem in data)
            {
                // Only the multi-page branch resolves the name through GetFullPath, which makes
                // relative paths absolute against the current directory.
                using (System.IO.FileStream outStream = new System.IO.FileStream(System.IO.Path.GetFullPath(string.Format("{0}{1}{2}{3}.{4}", path, System.IO.Path.DirectorySeparatorChar, fileName, pageCounter.ToString(), extension)), System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    outStream.Write(dataItem, 0, dataItem.Length);
                }

                pageCounter++;
            }
        }
    }
    /// <summary>
    /// Same pipeline as ExportPageBytes, but the device is set to compressed and only the first
    /// page's bytes are returned. If GetPages yields an empty array, indexing it throws
    /// IndexOutOfRangeException.
    /// </summary>
    internal byte[] ConvertToBytes(ImageExportOptions options)
    {
        ImageRenderDevice dev = new ImageRenderDevice(ImageFormatExtensions.ToImageFormat(options.GetFormat()));
        options.amtc();
        dev = new ImageRenderDevice(options.amtc().hazt(), ImageFormatExtensions.ToImageFormat(options.GetFormat()));
        dev.SetCompressed(true);
        this.Render(dev, options);
        byte[] result = dev.GetPages()[0];
        this.pageEntries = dev.InternalDevice.efxl();
        return result;
    }
    /// <summary>
    /// The using block closes the created file even if Save(Stream) throws.
    /// </summary>
    public void Save(string destFileName)
    {
        using (System.IO.FileStream outputStream = new System.IO.FileStream(destFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
        {
            this.Save(outputStream);
        }
    }
    /// <summary>
    /// Hands the output stream and the current header to grtv, then reports the input size.
    /// </summary>
    public void Save(System.IO.Stream outputStream)
    {
        this.inputReader.grtv(outputStream, this.epsHeader);
        // The length is read before CloseInput, because reading Length on a disposed FileStream
        // throws ObjectDisposedException.
        long inputLength = this.inputReader.__n7459589e0b68beeb1227b0ca().Length;
        if (this.ownsInput)
        {
            this.CloseInput(null);
        }
        UsageReporter2.ReportSize(inputLength);
    }
    public void Save()
    {
        this.ctrf(this.graphics);
    }
    /// <summary>
    /// Switches the reader to Pdf mode and rebuilds the layout only when the mode differs. Repeated
    /// calls therefore reuse the layout already built.
    /// </summary>
    public PropertyDictionary OpenDocument()
    {
        if (this.inputReader.grtj() != OpenMode.Pdf)
        {
            this.inputReader.grtk(OpenMode.Pdf);
            this.BuildLayout();
        }
        return this.inputReader.grtn();
    }
    /// <summary>
    /// Returns null until ExportPageBytes or ConvertToBytes has run.
    /// </summary>
    internal System.Collections.Generic.List<ResizableBox> GetPageEntries()
    {
        return this.pageEntries;
    }
    /// <summary>
    /// The only member here that returns null instead of using the reader when none exists.
    /// </summary>
    internal FontData GetPageTree()
    {
        if (this.inputReader != null)
        {
            return this.inputReader.grto();
        }
        return null;
    }
    /// <summary>
    /// Pages are zero-based. A negative start or end is clamped to 0, and an end of 0 or past the
    /// last page means the last page. Each selected page is appended followed by one space. With 5
    /// pages: (1,3) returns pages 1–3, (2,0) returns pages 2–4, and (0,0) returns every page. A
    /// start at or beyond the page count returns null, and a start after the end (3,1) returns an
    /// empty string.
    /// </summary>
    public string GetPageText(CanvasState options, int pageNumberStart, int pageNumberEnd)
    {
        // The text is extracted once, with the options of the first call. Later calls only slice
        // the cached list.
        if (this.pageTexts == null)
        {
            TextFlowBuilder device = new TextFlowBuilder();
            this.BuildContent(options, device);
            this.pageTexts = device.GetLines();
        }

        if (pageNumberStart < 0)
        {
            pageNumberStart = 0;
        }

        if (pageNumberEnd < 0)
        {
            pageNumberEnd = 0;
        }

        if (this.pageTexts != null && this.pageTexts.Count > 0 && pageNumberStart < this.pageTexts.Count)
        {
            int safePageNumberEnd = pageNumberEnd;
            // Because 0 means "to the end", no request can stop after page 0 alone.
            if (pageNumberEnd == 0 || pageNumberEnd >= this.pageTexts.Count)
            {
                safePageNumberEnd = this.pageTexts.Count - 1;
            }

            System.Text.StringBuilder extracted = new System.Text.StringBuilder();
            for (int i = pageNumberStart; i <= safePageNumberEnd; i++)
            {
                extracted.Append(this.pageTexts[i]);
                extracted.Append(' ');
            }

            return extracted.ToString();
        }

        return null;
    }
    /// <summary>
    /// Switches the reader to Image mode and rebuilds the layout if needed. Width and height are
    /// differences within the four-value array: [10,20,610,820] gives 600×800. When the array is
    /// null, DrawingElement.DefaultSize is used.
    /// </summary>
    public System.Drawing.Size GetPageSize()
    {
        if (this.inputReader.grtj() != OpenMode.Image)
        {
            this.inputReader.grtk(OpenMode.Image);
            this.BuildLayout();
        }

        int width = DrawingElement.DefaultSize.Width;
        int height = DrawingElement.DefaultSize.Height;
        if (this.inputReader.grto().GetWidths() != null)
        {
            // Each GetWidths() call goes back through grto(). The code relies on entries 2 and 3
            // being the far corner and entries 0 and 1 the near one.
            width = this.inputReader.grto().GetWidths()[2] - this.inputReader.grto().GetWidths()[0];
            height = this.inputReader.grto().GetWidths()[3] - this.inputReader.grto().GetWidths()[1];
        }

        return new System.Drawing.Size(width, height);
    }
    /// <summary>
    /// File overload: the using block closes the created file after the stream overload finishes or
    /// throws.
    /// </summary>
    public void SaveAsImage(string destFileName, System.Drawing.SizeF maxImageSize,
    UnitKind options)
    {
        using (System.IO.FileStream outputStream = new
        System.IO.FileStream(destFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
        {
            this.SaveAsImage(outputStream,
            maxImageSize, options);
        }
    }
    /// <summary>
    /// Ensures the reader is in Image mode, writes with grtz using the size limit and unit kind,
    /// then reports the input length.
    /// </summary>
    public void SaveAsImage(System.IO.Stream outputStream, System.Drawing.SizeF
    maxImageSize, UnitKind options)
    {
        if (this.inputReader.grtj() != OpenMode.Image)
        {
            this.inputReader.grtk(OpenMode.Image);
            this.BuildLayout();
        }

        this.inputReader.grtz(outputStream, this.epsHeader, maxImageSize, options);
        UsageReporter2.ReportSize(this.inputReader.__n7459589e0b68beeb1227b0ca().Length);
    }
    /// <summary>
    /// Uses Tiff mode. Unlike GetPageSize, it returns the four array entries unchanged, so
    /// [10,20,610,820] yields {10,20,610,820}, not a 600×800 size. When the array is null it
    /// returns {0,0,DefaultSize.Width,DefaultSize.Height}.
    /// </summary>
    public int[] GetCropBox()
    {
        if (this.inputReader.grtj() != OpenMode.Tiff)
        {
            this.inputReader.grtk(OpenMode.Tiff);
            this.BuildLayout();
        }

        int x = 0;
        int y = 0;
        int width = DrawingElement.DefaultSize.Width;
        int height = DrawingElement.DefaultSize.Height;
        if (this.inputReader.grto().GetWidths() != null)
        {
            x = this.inputReader.grto().GetWidths()[0];
            y = this.inputReader.grto().GetWidths()[1];
            width = this.inputReader.grto().GetWidths()[2];
            height = this.inputReader.grto().GetWidths()[3];
        }

        return new int[] { x, y, width, height };
    }
    /// <summary>
    /// File overload of SaveCropped; the created file is closed by the using block.
    /// </summary>
    public void SaveCropped(string destFileName, float[] options)
    {
        using (System.IO.FileStream outputStream = new
        System.IO.FileStream(destFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
        {
            this.SaveCropped(outputStream,
            options);
        }
    }
    /// <summary>
    /// Requires Tiff mode and grsy() true. The four crop values must lie within the bounds array:
    /// entries 0 and 2 inside [b0,b2], entries 1 and 3 inside [b1,b3]. With bounds [0,0,100,200],
    /// {10,10,90,190} passes and {10,10,120,190} throws ArgumentException. When the bounds array is
    /// null, no range check is done.
    /// </summary>
    public void SaveCropped(System.IO.Stream outputStream, float[]
    options)
    {
        if (this.inputReader.grtj() != OpenMode.Tiff)
        {
            this.inputReader.grtk(OpenMode.Tiff);
            this.BuildLayout();
        }

        // A null result is rejected the same way as false.
        if (this.inputReader.grsy() == null || this.inputReader.grsy() != true)
        {
            throw new System.InvalidOperationException("Cannot crop TIFF image. It must be monochrome.");
        }

        int[] defaultCrop = this.inputReader.grto().GetWidths();
        if (defaultCrop != null)
        {
            if (options[0] < defaultCrop[0] || options[0] > defaultCrop[2] ||
            options[1] < defaultCrop[1] || options[1] > defaultCrop[3] || options[2] <
            defaultCrop[0] || options[2] > defaultCrop[2] || options[3] < defaultCrop[1] ||
            options[3] > defaultCrop[3])
            {
                throw new
                System.ArgumentException("Crop region must fit inside the image.");
            }
        }

        this.inputReader.grua(outputStream, this.epsHeader, options);
        UsageReporter2.ReportSize(this.inputReader.__n7459589e0b68beeb1227b0ca().Length);
    }
    /// <summary>
    /// Runs only the first pass, into a CountingStream2 and with fresh ndp(true) options instead of
    /// caller options. This fills the reader's layout state for the mode just set. RenderContent is
    /// not called here.
    /// </summary>
    private void BuildLayout()
    {
        var device = new ReportGraphicsContext(new CountingStream2(this));
        ndp options = new ndp(true);
        device.SetClip(options);
        device.WriteTo(this.edfp);
        this.BuildContent(options, device);
        HandlerRegistry.GetInstance().Prune();
    }
    /// <summary>
    /// A null stream throws IOException. A decode result that is not an AncestorNode throws
    /// InvalidOperationException before anything is written.
    /// </summary>
    public void WriteItems(System.IO.Stream inputStream, CompressionOptions options)
    {
        if (inputStream == null)
        {
            throw new System.IO.IOException("Could not read PS document from stream");
        }

        AncestorNode document = new Decoder().cjny(inputStream) as AncestorNode;
        if (document == null)
        {
            throw new System.InvalidOperationException("Input document is null");
        }

        this.WriteItems(document, options);
    }
    /// <summary>
    /// Requires graphics (an output constructor). Elements are dispatched in index order and every
    /// one must be a ResizableBox. The error message uses a one-based index, so a bad element at
    /// index 4 reports "index 5". Elements before a bad one have already been dispatched, and
    /// EndRender is not reached.
    /// </summary>
    public void WriteItems(AncestorNode psDocument, CompressionOptions options)
    {
        if (this.graphics == null)
        {
            throw new System.Exception("Output path should not be null or empty.");
        }

        this.graphics.WriteTo(this.__n2e06de87a5801776d4f83f59());
        yvs iterator = new yvs(this, options);
        for (int operatorIndex = 0;
        operatorIndex < psDocument.__n64eb089132e564ee1e3fe61e(); operatorIndex++)
        {
            ResizableBox op = psDocument[operatorIndex] as ResizableBox;
            if (op == null)
            {
                throw new System.InvalidOperationException("Operator with index " +
                (operatorIndex + 1).ToString() + " is invalid.");
            }

            iterator.Dispatch(op);
        }

        iterator.EndRender();
        HandlerRegistry.GetInstance().Prune();
    }
    /// <summary>
    /// The bitmap decoded from the stream is disposed once conversion finishes or throws. The input
    /// stream itself is not closed here.
    /// </summary>
    public static void ConvertImage(System.IO.Stream inputStream, System.IO.Stream
    outputStream, ExportOptions options)
    {
        if (inputStream == null)
        {
            throw new System.IO.IOException("Cannot read image from file");
        }

        using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(inputStream))
        {
            ConvertImage(img, outputStream, options);
        }
    }
    /// <summary>
    /// The source is opened before the destination is created. Both streams are closed by the using
    /// blocks.
    /// </summary>
    public static void ConvertImage(string sourceImagePath, string
    destinationImagePath, ExportOptions options)
    {
        using (System.IO.Stream sourceStream = new
        System.IO.FileStream(sourceImagePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        using (System.IO.Stream destinationStream = new
        System.IO.FileStream(destinationImagePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
        {
            ConvertImage(sourceStream, destinationStream, options);
        }
    }
    /// <summary>
    /// Creates or truncates outputPath and closes it after the bitmap overload returns or throws.
    /// </summary>
    public static void ConvertImage(System.Drawing.Bitmap image, string
    outputPath, ExportOptions options)
    {
        using (System.IO.Stream outputStream = new System.IO.FileStream(outputPath,
        System.IO.FileMode.Create, System.IO.FileAccess.Write))
        {
            ConvertImage(image, outputStream, options);
        }
    }
    /// <summary>
    /// Page settings are derived from the bitmap's pixel dimensions through UnitConverter2.cgbh at
    /// 96. ModCCITT3Fax is written into the options and applied to the device again after creation.
    /// The image is drawn with an identity matrix and an empty background colour. The output size
    /// is then checked and reported, and the device finished.
    /// </summary>
    public static void ConvertImage(System.Drawing.Bitmap image,
    System.IO.Stream outputStream, ExportOptions options)
    {
        if (image == null)
        {
            throw new System.Exception("Input image should not be null.");
        }

        int width = (int)UnitConverter2.cgbh(image.Width);
        int height = (int)UnitConverter2.cgbh(image.Height);
        options.czwn(ColorConverter2.cbyv(new ExportSettings(width, height), 96));
        options.czwp(ColorConverter2.cbyw(0));
        options.czwl(RenderOptions5.ModCCITT3Fax);
        // A null exporter is passed, so the static CreateGraphics skips the WriteTo call that
        // needs an exporter instance.
        PdfGraphics dev = CreateGraphics(outputStream, options, false, null);
        dev.SetOptions(RenderOptions5.ModCCITT3Fax);
        dev.DrawImage2(image, new System.Drawing.Drawing2D.Matrix(),
        System.Drawing.Color.Empty);
        // The threshold is 1,000,000 bytes of output. The exception is raised only when both state
        // checks below also hold, and its message is assembled from the byte table with ASCII
        // decoding plus a formatted size string.
        if (dev.Stream().Length > 1000000L)
        {
            if (ResourceLoader.LoadRootNode() != ResourceNode.KeyIsInvalidOrEmpty && ConnectionSettings.GetState() !=
            StateCode.Subscription)
            {
                byte[] strLicProduct = new byte[] { 85, 110, 108,
                105, 99, 101, 110, 115, 101, 100, 32, 112, 114, 111, 100, 117, 99, 116,
                32, 97, 108, 108, 111, 119, 115, 32, 99, 114, 101, 97, 116, 105, 110, 103,
                32, 80, 111, 115, 116, 83, 99, 114, 105, 112, 116, 32, 102, 105, 108, 101,
                115, 32, 117, 112, 32, 116, 111, 32 };
                throw new tvq(System.Text.Encoding.ASCII.GetString(strLicProduct) +
                ContentTextReader.gfoq("18 MB"));
            }
        }

        UsageReporter2.ReportSize(dev.Stream().Length);
        // Runs only after the size check has passed and the size has been reported.
        dev.__nfea8e18d0146ec296a91d26f();
    }
    /// <summary>
    /// The output file takes the input's base name with no extension, inside outdir: "fonts/a.pfb"
    /// becomes "outdir/a".
    /// </summary>
    public void ConvertFont(string path, string outdir)
    {
        string docName = System.IO.Path.GetFileNameWithoutExtension(path);
        using (System.IO.FileStream outputStream = new
        System.IO.FileStream(string.Format("{0}{1}{2}", outdir,
        System.IO.Path.DirectorySeparatorChar, docName), System.IO.FileMode.Create, System.IO.FileAccess.Write))
        {
            this.ConvertFont(path,
            outputStream);
        }
    }
    /// <summary>
    /// The license check comes first. The input is opened as owned, so CloseInput in the finally
    /// block disposes it. Only the first pass runs, in OnlyTextExrtacting mode, which also fills
    /// completedRequests. The first recorded request must have Subtype 3, and its resolved entry
    /// "B" supplies the bytes written to output. When there are no pending requests, or
    /// completedRequests is null, a message is printed and nothing is written.
    /// </summary>
    public void ConvertFont(string path, System.IO.Stream output)
    {
        if (!IsLicenseActive)
        {
            // The message text comes from this byte table decoded as ASCII.
            byte[] str = new byte[] { 85, 110, 108, 105, 99, 101, 110, 115,
            101, 100, 32, 112, 114, 111, 100, 117, 99, 116, 32, 100, 111, 101, 115, 110,
            39, 116, 32, 97, 108, 108, 111, 119, 32, 99, 111, 110, 118, 101, 114, 116,
            105, 110, 103, 32, 102, 111, 110, 116, 115, 46 };
            throw new MessageException(System.Text.Encoding.ASCII.GetString(str));
        }
        System.IO.Stream inStream = new
        System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        // The length is captured before CloseInput disposes the stream, because Length on a
        // disposed FileStream throws.
        long inStreamLength = inStream.Length;
        this.OpenInput(inStream, true, path);
        ndp options = new ndp();
        options.__n3fe8a84971593c3498b6dcf7(true);
        this.inputReader.grti(options);
        var dev = new ReportGraphicsContext(new CountingStream2(this));
        dev.SetClip(options);
        try
        {
            this.PrepareDevice(options, dev,
            ContentLoader.LoadMode.OnlyTextExrtacting);
        }
        finally
        {
            this.CloseInput(options);
        }
        if (this.pendingRequests != null)
        {
            if (this.pendingRequests.Count > 0 &&
            this.completedRequests != null)
            {
                System.Collections.Generic.IEnumerator<DocumentItem> keysEnumerator = this.pendingRequests.Keys.GetEnumerator();
                // MoveNext's result is not checked, but Count > 0 above guarantees a first
                // element. Which key comes first follows the dictionary's enumeration order.
                keysEnumerator.MoveNext();
                DocumentItem curKey = keysEnumerator.Current;
                int type = this.pendingRequests[curKey].GetInt("Subtype");
                if (type != 3)
                {
                    throw new MessageException("Invalid font type " + type.ToString() + ".");
                }

                // After resolving, a non-empty completedRequests is indexed by the same first key.
                // If that key is absent, the indexer throws KeyNotFoundException.
                ContentLoader.Resolve(this.pendingRequests, this.completedRequests);
                if (this.completedRequests.Count > 0)
                {
                    byte[] buff = FontPatcher.GetFontBytes(((FontReference2)this.completedRequests[curKey].GetEntryByName("B")).__nfdba9b1932336ea9e0d8addd().GetDescriptor(), null);
                    output.Write(buff, 0, buff.Length);
                    UsageReporter2.ReportSize(inStreamLength);
                    return;
                }
                else
                {
                    throw new MessageException("Font file can not be extracted from source.");
                }
            }
        }

        System.Console.WriteLine("CString of fonts given at input is empty.");
    }
    /// <summary>
    /// Float sizes are truncated toward zero: 595.9 × 841.9 becomes 595 × 841.
    /// </summary>
    public void ResizeCanvas(float width, float height)
    {
        this.graphics.SetDimensions(new System.Drawing.Size((int)width,
        (int)height));
    }
    /// <summary>
    /// A null dictionary is ignored. Otherwise the entries are passed to graphics as pending state.
    /// </summary>
    public void ApplyProperties(System.Collections.Generic.Dictionary<string, object>
    properties)
    {
        if (properties == null)
        {
            return;
        }

        this.graphics.LoadPendingState(properties);
    }
    /// <summary>
    /// The current integer dimensions are compared with the float request. At 595×842, a request of
    /// 595.5×842 counts as a change, so PageSize {595,842} is queued and the canvas set to 595×842
    /// again. StartRun is always called, whether or not the size changed.
    /// </summary>
    public void SetPageSize(float width, float height)
    {
        if (this.graphics.GetDimensions().Width != width ||
        this.graphics.GetDimensions().Height != height)
        {
            System.Collections.Generic.Dictionary<string, object> properties = new
            System.Collections.Generic.Dictionary<string, object>();
            properties.Add("PageSize", new int[] { ((int)width), ((int)height) });
            this.ApplyProperties(properties);
            this.ResizeCanvas(width, height);
        }

        this.graphics.StartRun(width, height);
    }
    /// <summary>
    /// Starts a new run identified by a name instead of a size. CreateGraphics starts its run the
    /// same way, with a null name.
    /// </summary>
    public void SetPageLabel(string pageResFileName)
    {
        this.graphics.StartRun(pageResFileName);
    }
    /// <summary>
    /// These three each forward to one graphics call whose name differs from their own: SaveState
    /// calls FinishLine, RestoreState calls SaveGraphicsState and ResetTransform calls
    /// RestoreGraphicsState. Pair calls by those targets.
    /// </summary>
    public void SaveState()
    {
        this.graphics.FinishLine();
    }
    public void RestoreState()
    {
        this.graphics.SaveGraphicsState();
    }
    public void ResetTransform()
    {
        this.graphics.RestoreGraphicsState();
    }
    /// <summary>
    /// A null matrix is ignored, here and in SetTransform.
    /// </summary>
    public void MultiplyTransform(System.Drawing.Drawing2D.Matrix matrix)
    {
        if (matrix != null)
        {
            this.graphics.ApplyMatrix(matrix);
        }
    }
    public void SetTransform(System.Drawing.Drawing2D.Matrix matrix)
    {
        if (matrix != null)
        {
            this.graphics.__n892fece9082bb4022bf7ac5d(matrix);
        }
    }
    /// <summary>
    /// Translate forwards to graphics.MoveTo and Scale to graphics.LineTo, each with its two
    /// arguments unchanged.
    /// </summary>
    public void Translate(float dx, float dy)
    {
        this.graphics.MoveTo(dx, dy);
    }
    public void Scale(float sx, float sy)
    {
        this.graphics.LineTo(sx, sy);
    }
    public void Rotate(float angle)
    {
        this.graphics.Rotate(angle);
    }
    /// <summary>
    /// Converts degrees to radians before calling graphics.Rotate: 90 becomes π/2 ≈ 1.5708 and 180
    /// becomes π.
    /// </summary>
    public void RotateDegrees(int angle)
    {
        this.graphics.Rotate(angle * System.Math.PI / 180);
    }
    public void Shear(float x, float y)
    {
        this.graphics.__ndea07b7c8f9a6679f0b19589(x, y);
    }
    /// <summary>
    /// Forwards a non-null path to graphics.ClipTo; null is ignored.
    /// </summary>
    public void AddPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        if (path != null)
        {
            this.graphics.ClipTo(path);
        }
    }
    /// <summary>
    /// Turns on text mode and stroking, draws the text, then sets both flags to false instead of
    /// restoring earlier values. The font effect set here stays in place after the call.
    /// </summary>
    public void DrawText(string str, System.Drawing.Font font, float x, float y)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        FontInstance textState = this.CreateTextState(font);
        this.graphics.SetEffect(textState);
        this.graphics.SetTextMode(true);
        this.graphics.SetStroking(true);
        this.graphics.fnyj(str, x, y);
        this.graphics.SetTextMode(false);
        this.graphics.SetStroking(false);
    }
    /// <summary>
    /// Looks up a font by family name, point size and style (for example a 12 pt bold face gives
    /// bdnn(name, 12, Bold)), attaches the GDI+ font to it and wraps it in a FontInstance.
    /// </summary>
    private FontInstance CreateTextState(System.Drawing.Font font)
    {
        FontManager pdfFontBuilder = FontManager.GetInstance();
        TransformedFont pdfFont = pdfFontBuilder.bdnn(font.FontFamily.Name, font.SizeInPoints, font.Style);
        pdfFont.SetFont(font);
        return new FontInstance(pdfFont);
    }
    /// <summary>
    /// Passes the rectangle's X, Y, Width and Height in that order.
    /// </summary>
    public void ClipRect(System.Drawing.RectangleF rect)
    {
        this.graphics.__n4abb3ba3f47356dede3352ec(rect.X, rect.Y, rect.Width, rect.Height);
    }
    public void FillPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        if (path != null)
        {
            this.graphics.FillPath2(path);
        }
    }
    /// <summary>
    /// SetPen also calls SetFill, so the fill brush reported by GetBrush can change without this
    /// method being called.
    /// </summary>
    public void SetBrush(System.Drawing.Brush brush)
    {
        this.graphics.SetFill(brush);
    }
    public System.Drawing.Brush GetBrush()
    {
        return this.graphics.GetFill();
    }
    /// <summary>
    /// A null pen is ignored. The pen's brush becomes the fill brush when it differs from the
    /// current fill, so setting a pen also changes what GetBrush returns and what later fills use.
    /// </summary>
    public void SetPen(System.Drawing.Pen pen)
    {
        if (pen == null)
        {
            return;
        }

        if (!pen.Brush.Equals(this.graphics.GetFill()))
        {
            this.graphics.SetFill(pen.Brush);
        }

        this.graphics.SetOutlinePen(pen);
    }
    public System.Drawing.Pen GetPen()
    {
        return this.graphics.GetOutlinePen();
    }
    /// <summary>
    /// DrawString calls only set the effect and draw. They do not touch text mode or stroking, so
    /// the text is drawn in whatever state earlier calls left, normally off after DrawText or
    /// DrawOutlinedText.
    /// </summary>
    public void DrawString(string str, System.Drawing.Font font, float x, float y)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        FontInstance textState = this.CreateTextState(font);
        this.ShowText(str, textState, x, y);
    }
    public void DrawString(string str, float[] offsets, System.Drawing.Font font, float
    x, float y)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        FontInstance textState = this.CreateTextState(font);
        this.ShowText(str, offsets, textState, x, y);
    }
    /// <summary>
    /// Unwraps the wrapper to its StyledFont and goes on to the internal overload, which builds the
    /// TransformedFont through irj.cesf instead of FontManager.
    /// </summary>
    public void DrawString(string str, FontWrapper font, float x, float y)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        StyledFont baseFont = font.GetFont();
        this.DrawString(str, baseFont, x, y);
    }
    internal void DrawString(string str, StyledFont baseFont, float x, float y)
    {
        if (string.IsNullOrEmpty(str) || baseFont == null)
        {
            return;
        }

        FontInstance textState = new FontInstance(new TransformedFont(irj.cesf(baseFont), baseFont));
        this.ShowText(str, textState, x, y);
    }
    public void DrawString(string str, float[] offsets, FontWrapper font, float x, float y)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        StyledFont baseFont = font.GetFont();
        this.DrawString(str, offsets, baseFont, x, y);
    }
    internal void DrawString(string str, float[] offsets, StyledFont baseFont, float x, float y)
    {
        if (string.IsNullOrEmpty(str) || baseFont == null)
        {
            return;
        }

        FontInstance textState = new FontInstance(new TransformedFont(irj.cesf(baseFont), baseFont));
        this.ShowText(str, offsets, textState, x, y);
    }
    /// <summary>
    /// Brush overloads swap the fill brush only for the single draw and restore the previous one
    /// afterwards.
    /// </summary>
    public void DrawString(string str, System.Drawing.Font font, float x, float y,
    System.Drawing.Brush fillBrush)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        System.Drawing.Brush oldFillBrush = this.GetBrush();
        this.SetBrush(fillBrush);
        this.DrawString(str, font, x, y);
        this.SetBrush(oldFillBrush);
    }
    public void DrawString(string str, float[] offsets, System.Drawing.Font font, float
    x, float y, System.Drawing.Brush brush)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        System.Drawing.Brush oldFillBrush = this.GetBrush();
        this.SetBrush(brush);
        this.DrawString(str, offsets, font, x, y);
        this.SetBrush(oldFillBrush);
    }
    public void DrawString(string str, FontWrapper font, float x, float y, System.Drawing.Brush
    fillBrush)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        StyledFont baseFont = font.GetFont();
        this.DrawString(str, baseFont, x, y, fillBrush);
    }
    internal void DrawString(string str, StyledFont font, float x, float y, System.Drawing.Brush
    fillBrush)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        System.Drawing.Brush oldFillBrush = this.GetBrush();
        this.SetBrush(fillBrush);
        this.DrawString(str, font, x, y);
        this.SetBrush(oldFillBrush);
    }
    public void DrawString(string str, float[] offsets, FontWrapper font, float x, float y,
    System.Drawing.Brush brush)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        StyledFont baseFont = font.GetFont();
        this.DrawString(str, offsets, baseFont, x, y, brush);
    }
    internal void DrawString(string str, float[] offsets, StyledFont baseFont, float x, float y,
    System.Drawing.Brush fillBrush)
    {
        if (string.IsNullOrEmpty(str) || baseFont == null)
        {
            return;
        }

        System.Drawing.Brush oldFillBrush = this.GetBrush();
        this.SetBrush(fillBrush);
        this.DrawString(str, offsets, baseFont, x, y);
        this.SetBrush(oldFillBrush);
    }
    /// <summary>
    /// Like DrawText but without turning stroking on or off, so the current stroking setting
    /// applies.
    /// </summary>
    public void DrawOutlinedText(string str, System.Drawing.Font font, float x, float y)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        FontInstance textState = this.CreateTextState(font);
        this.graphics.SetEffect(textState);
        this.graphics.SetTextMode(true);
        this.graphics.fnyj(str, x, y);
        this.graphics.SetTextMode(false);
    }
    public void DrawOutlinedText(string str, float[] offsets, System.Drawing.Font font, float
    x, float y)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        FontInstance textState = this.CreateTextState(font);
        this.graphics.SetEffect(textState);
        this.graphics.SetTextMode(true);
        this.graphics.fnyj(str, offsets, x, y);
        this.graphics.SetTextMode(false);
    }
    public void DrawOutlinedText(string str, FontWrapper font, float x, float y)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        StyledFont baseFont = font.GetFont();
        this.DrawOutlinedText(str, baseFont, x, y);
    }
    internal void DrawOutlinedText(string str, StyledFont font, float x, float y)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        FontInstance textState = new FontInstance(new TransformedFont(irj.cesf(font), font));
        this.graphics.SetEffect(textState);
        this.graphics.SetTextMode(true);
        this.graphics.fnyj(str, x, y);
        this.graphics.SetTextMode(false);
    }
    public void DrawOutlinedText(string str, float[] offsets, FontWrapper font, float x, float y)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        StyledFont baseFont = font.GetFont();
        this.DrawOutlinedText(str, offsets, baseFont, x, y);
    }
    internal void DrawOutlinedText(string str, float[] offsets, StyledFont font, float x, float y)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        FontInstance textState = new FontInstance(new TransformedFont(irj.cesf(font), font));
        this.graphics.SetEffect(textState);
        this.graphics.SetTextMode(true);
        this.graphics.fnyj(str, offsets, x, y);
        this.graphics.SetTextMode(false);
    }
    /// <summary>
    /// Because SetPen also replaces the fill, restoring the old pen sets the fill to that pen's
    /// brush. The saved oldFillBrush is not applied again here.
    /// </summary>
    public void DrawOutlinedText(string str, System.Drawing.Font font, float x, float y,
    System.Drawing.Pen outlinePen)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        System.Drawing.Brush oldFillBrush = this.GetBrush();
        System.Drawing.Pen oldPen = this.GetPen();
        this.SetPen(outlinePen);
        this.DrawOutlinedText(str, font, x, y);
        this.SetPen(oldPen);
    }
    public void DrawOutlinedText(string str, float[] offsets, System.Drawing.Font font, float
    x, float y, System.Drawing.Pen pen)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        System.Drawing.Brush oldFillBrush = this.GetBrush();
        System.Drawing.Pen oldPen = this.GetPen();
        this.SetPen(pen);
        this.DrawOutlinedText(str, offsets, font, x, y);
        this.SetPen(oldPen);
    }
    /// <summary>
    /// Passes the pen's own brush as fill. The internal overload then sets fill and pen to matching
    /// brushes.
    /// </summary>
    public void DrawOutlinedText(string str, FontWrapper font, float x, float y, System.Drawing.Pen
    outlinePen)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        StyledFont baseFont = font.GetFont();
        this.DrawOutlinedText(str, baseFont, x, y, outlinePen.Brush, outlinePen);
    }
    /// <summary>
    /// The fill is set before the pen, and SetPen replaces the fill when the pen's brush differs.
    /// With fillBrush red and a blue pen, the text is drawn with blue fill. Both values are
    /// restored afterwards in the same order.
    /// </summary>
    internal void DrawOutlinedText(string str, StyledFont font, float x, float y,
    System.Drawing.Brush fillBrush, System.Drawing.Pen outlinePen)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        System.Drawing.Brush oldFillBrush = this.GetBrush();
        System.Drawing.Pen oldPen = this.GetPen();
        this.SetBrush(fillBrush);
        this.SetPen(outlinePen);
        this.DrawOutlinedText(str, font, x, y);
        this.SetBrush(oldFillBrush);
        this.SetPen(oldPen);
    }
    public void DrawOutlinedText(string str, float[] offsets, FontWrapper font, float x, float y,
    System.Drawing.Pen pen)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        StyledFont baseFont = font.GetFont();
        this.DrawOutlinedText(str, offsets, baseFont, x, y, pen.Brush, pen);
    }
    internal void DrawOutlinedText(string str, float[] offsets, StyledFont font, float x, float y,
    System.Drawing.Brush fillBrush, System.Drawing.Pen pen)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        System.Drawing.Brush oldFillBrush = this.GetBrush();
        System.Drawing.Pen oldPen = this.GetPen();
        this.SetBrush(fillBrush);
        this.SetPen(pen);
        this.DrawOutlinedText(str, offsets, font, x, y);
        this.SetBrush(oldFillBrush);
        this.SetPen(oldPen);
    }
    /// <summary>
    /// Draws the string twice at the same point. The first draw is in text mode with the outline
    /// pen, which also sets the fill to that pen's brush. The second draw is with text mode off and
    /// the given fill brush. Pen and brush are put back between and after the draws.
    /// </summary>
    public void DrawStyledText(string str, System.Drawing.Font font, float x, float y,
    System.Drawing.Brush fillBrush, System.Drawing.Pen outlinePen)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        FontInstance textState = this.CreateTextState(font);
        System.Drawing.Brush oldFillBrush = this.GetBrush();
        System.Drawing.Pen oldPen = this.GetPen();
        this.graphics.SetEffect(textState);
        this.graphics.SetTextMode(true);
        // Setting the pen here also replaces the fill for the first draw, so the outline pass uses
        // the pen's brush.
        this.SetPen(outlinePen);
        this.graphics.fnyj(str, x, y);
        this.SetPen(oldPen);
        this.graphics.SetTextMode(false);
        // The fill brush is applied only after the pen has been restored, so the second draw uses
        // fillBrush unless restoring the pen just changed it.
        this.SetBrush(fillBrush);
        this.graphics.fnyj(str, x, y);
        this.SetBrush(oldFillBrush);
    }
    public void DrawStyledText(string str, float[] offsets, System.Drawing.Font font, float
    x, float y, System.Drawing.Brush fillBrush, System.Drawing.Pen pen)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        FontInstance textState = this.CreateTextState(font);
        System.Drawing.Brush oldFillBrush = this.GetBrush();
        System.Drawing.Pen oldPen = this.GetPen();
        this.graphics.SetEffect(textState);
        this.graphics.SetTextMode(true);
        this.SetPen(pen);
        this.graphics.fnyj(str, offsets, x, y);
        this.SetPen(oldPen);
        this.graphics.SetTextMode(false);
        this.SetBrush(fillBrush);
        this.graphics.fnyj(str, offsets, x, y);
        this.SetBrush(oldFillBrush);
    }
    public void DrawStyledText(string str, FontWrapper font, float x, float y, System.Drawing.Brush
    fillBrush, System.Drawing.Pen outlinePen)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        StyledFont baseFont = font.GetFont();
        this.DrawStyledText(str, baseFont, x, y, fillBrush, outlinePen.Brush, outlinePen);
    }
    /// <summary>
    /// outlineBrush is applied before the pen, so a pen with a different brush overrides it for the
    /// outline pass. fillBrush applies only to the second, non-text-mode draw.
    /// </summary>
    internal void DrawStyledText(string str, StyledFont font, float x, float y,
    System.Drawing.Brush fillBrush, System.Drawing.Brush outlineBrush, System.Drawing.Pen
    outlinePen)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        FontInstance textState = new FontInstance(new TransformedFont(irj.cesf(font), font));
        this.graphics.SetEffect(textState);
        System.Drawing.Brush oldFillBrush = this.GetBrush();
        System.Drawing.Pen oldPen = this.GetPen();
        this.graphics.SetTextMode(true);
        this.SetBrush(outlineBrush);
        this.SetPen(outlinePen);
        this.graphics.fnyj(str, x, y);
        this.SetPen(oldPen);
        this.graphics.SetTextMode(false);
        this.SetBrush(fillBrush);
        this.graphics.fnyj(str, x, y);
        this.SetBrush(oldFillBrush);
    }
    public void DrawStyledText(string str, float[] offsets, FontWrapper font, float x, float y,
    System.Drawing.Brush fillBrush, System.Drawing.Pen pen)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        StyledFont baseFont = font.GetFont();
        this.DrawStyledText(str, offsets, baseFont, x, y, fillBrush, pen.Brush, pen);
    }
    /// <summary>
    /// Same two-draw sequence as the overload above, with per-character offsets passed to both
    /// draws.
    /// </summary>
    internal void DrawStyledText(string str, float[] offsets, StyledFont font, float x, float y,
    System.Drawing.Brush fillBrush, System.Drawing.Brush outlineBrush, System.Drawing.Pen
    pen)
    {
        if (string.IsNullOrEmpty(str) || font == null)
        {
            return;
        }

        FontInstance textState = new FontInstance(new TransformedFont(irj.cesf(font), font));
        this.graphics.SetEffect(textState);
        System.Drawing.Brush oldFillBrush = this.GetBrush();
        System.Drawing.Pen oldPen = this.GetPen();
        this.graphics.SetTextMode(true);
        this.SetBrush(outlineBrush);
        this.SetPen(pen);
        this.graphics.fnyj(str, offsets, x, y);
        this.SetPen(oldPen);
        this.graphics.SetTextMode(false);
        this.SetBrush(fillBrush);
        this.graphics.fnyj(str, offsets, x, y);
        this.SetBrush(oldFillBrush);
    }
    /// <summary>
    /// Each geometry method from here on forwards its arguments unchanged to one graphics call.
    /// Most target names differ from the method's own: StrokePath calls FillPath, ClipToPath
    /// DrawPath, CurveTo DrawArc, AddRectangle DrawLine and AddLine DrawRectangle. Null paths are
    /// ignored.
    /// </summary>
    public void StrokePath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        if (path != null)
        {
            this.graphics.FillPath(path);
        }
    }
    public void ClipToPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        if (path != null)
        {
            this.graphics.DrawPath(path);
        }
    }
    public void CurveTo(double x1, double y1, double x2, double y2, double x3, double y3)
    {
        this.graphics.DrawArc(x1, y1, x2, y2, x3, y3);
    }
    public void AddRectangle(double x, double y, double width, double height)
    {
        this.graphics.DrawLine(x, y, width, height);
    }
    public void AddEllipse(double x, double y, double width, double height)
    {
        this.graphics.DrawEllipse(x, y, width, height);
    }
    /// <summary>
    /// nPoints is passed separately from the arrays. This method does not check it against their
    /// lengths.
    /// </summary>
    public void DrawPoints(int[] x, int[] y, int nPoints)
    {
        this.graphics.DrawPolyline(x, y, nPoints);
    }
    public void DrawPoints(double[] x, double[] y, int nPoints)
    {
        this.graphics.DrawPolyline(x, y, nPoints);
    }
    /// <summary>
    /// FillPoints draws through graphics.DrawPolygon, while DrawPolygon below uses
    /// graphics.FillPolygon.
    /// </summary>
    public void FillPoints(int[] x, int[] y, int nPoints)
    {
        this.graphics.DrawPolygon(x, y, nPoints);
    }
    public void FillPoints(double[] x, double[] y, int nPoints)
    {
        this.graphics.DrawPolygon(x, y, nPoints);
    }
    public void AddLine(double x, double y, double width, double height)
    {
        this.graphics.DrawRectangle(x, y, width, height);
    }
    /// <summary>
    /// AddBezier passes its six coordinates to a graphics member with no descriptive name.
    /// </summary>
    public void AddBezier(double x1, double y1, double x2, double y2, double x3, double y3)
    {
        this.graphics.__nceb09dc8365a67673e84e69b(x1, y1, x2, y2, x3, y3);
    }
    /// <summary>
    /// Arguments go to FillArc in the same order: x, y, startAngle, sweepAngle, width, height.
    /// </summary>
    public void AddArc(double x, double y, double startAngle, double sweepAngle, double
    width, double height)
    {
        this.graphics.FillArc(x, y, startAngle, sweepAngle, width, height);
    }
    /// <summary>
    /// AddPie forwards its four values to FillEllipse and AddCircle its two corner pairs to
    /// FillRectangle.
    /// </summary>
    public void AddPie(double x, double y, double width, double height)
    {
        this.graphics.FillEllipse(x, y, width, height);
    }
    public void DrawPolygon(int[] x, int[] y, int nPoints)
    {
        this.graphics.FillPolygon(x, y, nPoints);
    }
    public void DrawPolygon(double[] x, double[] y, int nPoints)
    {
        this.graphics.FillPolygon(x, y, nPoints);
    }
    public void AddCircle(double x1, double y1, double x2, double y2)
    {
        this.graphics.FillRectangle(x1, y1, x2, y2);
    }
    /// <summary>
    /// Forwards all six values, in the same order, to FillRoundedRectangle.
    /// </summary>
    public void AddCurve(double x, double y, double startAngle, double sweepAngle, double
    width, double height)
    {
        this.graphics.FillRoundedRectangle(x, y, startAngle, sweepAngle, width, height);
    }
    /// <summary>
    /// Uses an identity matrix and Color.Empty, the same defaults ConvertImage uses.
    /// </summary>
    public void DrawImage(System.Drawing.Bitmap img)
    {
        this.DrawImage(img, new System.Drawing.Drawing2D.Matrix(), System.Drawing.Color.Empty);
    }
    public void DrawImage(System.Drawing.Bitmap img, System.Drawing.Drawing2D.Matrix transform,
    System.Drawing.Color bkgColor)
    {
        if (img == null)
        {
            return;
        }

        this.graphics.DrawImage2(img, transform, bkgColor);
    }
    /// <summary>
    /// The integer mask is passed to WriteBitmapImage unchanged. A null image draws nothing.
    /// </summary>
    public void DrawImageFrame(System.Drawing.Bitmap img, System.Drawing.Drawing2D.Matrix transform, int
    mask)
    {
        if (img == null)
        {
            return;
        }

        this.graphics.WriteBitmapImage(img, transform, mask);
    }
    /// <summary>
    /// Both the image and the mask are required. If either is null, nothing is drawn.
    /// </summary>
    public void DrawImageMasked(System.Drawing.Bitmap img, System.Drawing.Bitmap maskImg,
    System.Drawing.Drawing2D.Matrix transform)
    {
        if (img == null || maskImg == null)
        {
            return;
        }

        this.graphics.WriteImageWithMask(img, maskImg, transform);
    }
    private void ShowText(string str, FontInstance textState, float x, float y)
    {
        this.graphics.SetEffect(textState);
        this.graphics.fnyj(str, x, y);
    }
    private void ShowText(string str, float[] offsets, FontInstance textState, float x, float y)
    {
        this.graphics.SetEffect(textState);
        this.graphics.fnyj(str, offsets, x, y);
    }
    /// <summary>
    /// Builds the output device from options.czwm().hazt(). It attaches the exporter's member only
    /// when one is given (ConvertImage passes null), then writes document info and sets the
    /// multi-page flag. Options are applied only in single-page mode. The device is prepared and
    /// its first run started with a null name, so drawing can begin right away.
    /// </summary>
    private static PdfGraphics CreateGraphics(System.IO.Stream outputStream, ExportOptions options, bool indexed, DocumentExporter
    devicePS)
    {
        PdfGraphics dev = new PdfGraphics(outputStream, options.czwm().hazt());
        if (devicePS != null)
        {
            dev.WriteTo(devicePS.__n2e06de87a5801776d4f83f59());
        }

        SetDocumentInfo(dev, options);
        dev.SetMultiPage(indexed);
        if (!indexed)
        {
            dev.SetOptions(options.czwk());
        }

        dev.__n7004888a0b82becbe74731e0();
        dev.StartRun((string)null);
        return dev;
    }
    /// <summary>
    /// Always attaches this exporter. Options are applied only when imgFormat is 1. No run is
    /// started here; SetPageSize and SetPageLabel are the methods in this class that call StartRun.
    /// </summary>
    private PdfGraphics CreateGraphics(System.IO.Stream outputStream, ExportOptions options, int
    imgFormat)
    {
        PdfGraphics dev = new PdfGraphics(outputStream, options.czwm().hazt(), imgFormat);
        dev.WriteTo(this.__n2e06de87a5801776d4f83f59());
        SetDocumentInfo(dev, options);
        if (imgFormat == 1)
        {
            dev.SetOptions(options.czwk());
        }

        dev.__n7004888a0b82becbe74731e0();
        return dev;
    }
    /// <summary>
    /// Font folders from the options are registered first. Author, Trapped and Keywords are written
    /// only when present. Creator, Producer, Title and the fixed banner are always written, with
    /// Producer and Title taken from the options as they are.
    /// </summary>
    private static void SetDocumentInfo(PdfGraphics dev, ExportOptions options)
    {
        if (options.amte() != null)
        {
            FontFactory2.AppendItems(options.amte());
        }

        SettingsStore docInfo = (SettingsStore)dev.GetProperties();
        if (options.czwo() != null)
        {
            docInfo.SetString("Author", options.czwo());
        }

        docInfo.SetString("Creator", "ImagesToPDF");
        if (options.czwq() != null)
        {
            docInfo.SetBool("Trapped", true);
            docInfo.SetString("TrappedResult", options.czwq().Value.gvku());
        }

        docInfo.SetString("Producer", options.czws());
        docInfo.SetString("Title", options.czwu());
        if (options.czww() != null)
        {
            docInfo.SetString("Keywords", options.czww());
        }

        docInfo.SetString("PTEX.Fullbanner", "DraneZoforJava 1.5");
    }
    /// <summary>
    /// Returns 1 until a first pass has run on an IBorderSettings device.
    /// </summary>
    public int GetLastPageIndex()
    {
        return this.lastPageIndex;
    }
    private void BuildContent(CanvasState options, DrawingElement physicalDevice)
    {
        this.BuildContent(options, physicalDevice, ContentLoader.LoadMode.BuildWithPostcriptOperaton);
    }
    /// <summary>
    /// ReadHeader runs first, so the loader gets the header and a reader positioned past any
    /// recognised prefix. The loader is configured from the options and runs as a first pass with
    /// Run(false). The page depth and pending requests are then recorded for RenderContent.
    /// </summary>
    private void BuildContent(CanvasState options, DrawingElement physicalDevice, ContentLoader.LoadMode typeOfBuilding)
    {
        this.ReadHeader(this.inputReader);
        ContentLoader builder = new ContentLoader(physicalDevice, typeOfBuilding);
        builder.AttachReader(this.inputReader);
        builder.__na9ba799492197df373eebefe(this.epsHeader);
        builder.__n5a304576ffac4d37de555371(options.__ndac839c87acf0c8833512c9a());
        ContentLoader.SetGlobalSuppress(options.__n441ec752ff95dfbe5b559b0f());
        builder.SetErrors(options.__nd3d79b132358db183f85e6a5());
        builder.SetSuspended(options.__n84e105f5baa7eaa086ba63e4());
        builder.SetActive(physicalDevice.CanEdit());
        physicalDevice.__n7004888a0b82becbe74731e0();
        builder.Run(false);
        if (physicalDevice is IBorderSettings)
        {
            // The processor depth minus one: a depth of 4 gives lastPageIndex 3.
            this.lastPageIndex =
            ((IBorderSettings)builder.GetProcessor().__n9ceaa4ac80af10b144b7e2f3().__na6f82662bb2590eab10fa7d8()).GetDepth()
            - 1;
        }

        this.pendingRequests = builder.GetPendingRequests();
        if (typeOfBuilding == ContentLoader.LoadMode.OnlyTextExrtacting)
        {
            this.completedRequests = builder.GetCompletedRequests();
        }

        // Applies only in the default build mode. The run has already finished when this check
        // happens. A 600,000-byte input without an active license throws, while exactly 500,000
        // bytes passes. The message is decoded from the byte table below plus a formatted size
        // string.
        if (typeOfBuilding == ContentLoader.LoadMode.BuildWithPostcriptOperaton &&
        this.inputReader.__n7459589e0b68beeb1227b0ca().Length > 500000 && !IsLicenseActive)
        {
            byte[] str = new byte[] { 85, 110, 108, 105, 99, 101, 110, 115, 101,
            100, 32, 112, 114, 111, 100, 117, 99, 116, 32, 97, 108, 108, 111, 119, 115,
            32, 99, 111, 110, 118, 101, 114, 116, 105, 110, 103, 32, 111, 110, 108, 121,
            32, 80, 111, 115, 116, 83, 99, 114, 105, 112, 116, 32, 102, 105, 108, 101,
            115, 32, 108, 101, 115, 115, 32, 116, 104, 97, 110, 32 };
            throw new MessageException(System.Text.Encoding.ASCII.GetString(str) + ContentTextReader.gfoq("500kb"));
        }
    }
    /// <summary>
    /// Reads two probe bytes with GetVersion and branches on them. 197,208 followed by 211,198
    /// fills epsHeader. 239,187 must be followed by 191. 27,37 skips forward to the next 37. Any
    /// other start resets the reader and clears the header. A partial match in the first two
    /// branches throws "wrong header".
    /// </summary>
    private bool ReadHeader(DocumentStream lexer)
    {
        int ch0 = lexer.GetVersion();
        int ch1 = lexer.GetVersion();
        if (ch0 == 197)
        {
            if (ch1 == 208)
            {
                ch0 = lexer.GetVersion();
                ch1 = lexer.GetVersion();
                if (ch0 == 211)
                {
                    if (ch1 == 198)
                    {
                        // After the four prefix bytes, BinaryReader reads six little-endian Int32
                        // values and one Int16, 26 bytes in all, so 30 header bytes are consumed.
                        // leaveOpen is true, so disposing the reader does not close the input
                        // stream.
                        this.epsHeader = default(DosEpsHeader);
                        using (System.IO.BinaryReader br = new System.IO.BinaryReader(lexer.__n7459589e0b68beeb1227b0ca(), System.Text.Encoding.ASCII, true))
                        {
                            this.epsHeader.byza = br.ReadInt32();
                            this.epsHeader.psLength = br.ReadInt32();
                            this.epsHeader.wmfOffset = br.ReadInt32();
                            this.epsHeader.wmfLength = br.ReadInt32();
                            this.epsHeader.byze = br.ReadInt32();
                            this.epsHeader.tiffLength = br.ReadInt32();
                            this.epsHeader.Checksum = br.ReadInt16();
                        }

                        return true;
                    }
                }

                throw new System.Exception("wrong header");
            }
        }

        // If the third byte is 191, the three bytes stay consumed and the method returns false
        // without touching epsHeader.
        if (ch0 == 239 && ch1 == 187)
        {
            if (lexer.GetVersion() == 191)
            {
                return false;
            }

            throw new System.Exception("wrong header");
        }

        if (ch0 == 27 && ch1 == 37)
        {
            // Consumes bytes until one equals 37 or the position reaches the end. Stepping
            // Position back one byte then leaves the 37 as the next byte read. As in the branch
            // above, epsHeader keeps its earlier value.
            do
            {
            }

            while (lexer.GetVersion() != 37 && lexer.__n7459589e0b68beeb1227b0ca().Position < lexer.__n7459589e0b68beeb1227b0ca().Length);
            lexer.__n7459589e0b68beeb1227b0ca().Position = lexer.__n7459589e0b68beeb1227b0ca().Position - 1;
            return false;
        }

        // No recognised prefix: the reader is reset and any header left from an earlier input is
        // cleared.
        lexer.Reset();
        this.epsHeader = default(DosEpsHeader);
        return false;
    }
    private void PrepareDevice(CanvasState options, DrawingElement physicalDevice)
    {
        this.PrepareDevice(options, physicalDevice, ContentLoader.LoadMode.BuildWithPostcriptOperaton);
    }
    /// <summary>
    /// If the device exposes a stream, its real stream is saved and swapped for a CountingStream2
    /// bound to this exporter, so the first pass writes no real output. CompleteDevice or
    /// RenderInputs must run afterwards to restore it.
    /// </summary>
    private void PrepareDevice(CanvasState options, DrawingElement physicalDevice, ContentLoader.LoadMode typeOfBuilding)
    {
        IStreamHolder seekable = physicalDevice as IStreamHolder;
        if (seekable != null)
        {
            this.savedDeviceStream = seekable.Stream();
            CountingStream2 seekCallback = new CountingStream2(this);
            seekable.Stream(seekCallback);
        }

        physicalDevice.WriteTo(this.edfp);
        physicalDevice.__n39abed3d35d57b71bb317e31(edfq);
        this.BuildContent(options, physicalDevice, typeOfBuilding);
    }
    /// <summary>
    /// Puts the saved stream back, runs the second pass, prunes registered handlers and drops the
    /// pending requests, so each render starts with none.
    /// </summary>
    private void CompleteDevice(CanvasState options, DrawingElement physicalDevice)
    {
        IStreamHolder seekable = physicalDevice as IStreamHolder;
        if (seekable != null)
        {
            seekable.Stream(this.savedDeviceStream);
        }

        physicalDevice.__nff1dafe098f851bdc1d5db5a();
        this.RenderContent(options, physicalDevice);
        HandlerRegistry.GetInstance().Prune();
        this.pendingRequests = null;
    }
    /// <summary>
    /// The reader is reset so the second pass re-reads the input from its start, using the
    /// epsHeader and pendingRequests kept from the first pass. Requests are resolved before
    /// Run(true). Unlike BuildContent, no error list is attached. Completed requests are cleared
    /// and the input length reported afterwards.
    /// </summary>
    private void RenderContent(CanvasState options, DrawingElement physicalDevice)
    {
        this.inputReader.Reset();
        ContentLoader builder = new ContentLoader(physicalDevice, this.lastPageIndex);
        builder.AttachReader(this.inputReader);
        builder.__na9ba799492197df373eebefe(this.epsHeader);
        builder.__n5a304576ffac4d37de555371(options.__ndac839c87acf0c8833512c9a());
        bool showErrors = options.__n441ec752ff95dfbe5b559b0f();
        ContentLoader.SetGlobalSuppress(showErrors);
        builder.SetSuspended(options.__n84e105f5baa7eaa086ba63e4());
        builder.SetActive(physicalDevice.CanEdit());
        builder.SetPendingRequests(this.pendingRequests);
        builder.Resolve();
        physicalDevice.__n7004888a0b82becbe74731e0();
        builder.Run(true);
        builder.GetProcessor().__n9ceaa4ac80af10b144b7e2f3().__na6f82662bb2590eab10fa7d8().__nfea8e18d0146ec296a91d26f();
        builder.GetCompletedRequests().Clear();
        UsageReporter2.ReportSize(this.inputReader.__n7459589e0b68beeb1227b0ca().Length);
    }
    /// <summary>
    /// Combines the main input and every listed file into one text-device output. The device must
    /// be a ReportGraphicsContext because RenderInput casts to it. Console.Error is redirected as
    /// in Render. A collecting pass over all inputs runs first, then a rendering pass.
    /// </summary>
    internal void ProcessFileList(string[] extractPagesSet, DrawingElement physicalDevice, CanvasState options)
    {
        if (physicalDevice is ReportGraphicsContext == false)
        {
            throw new MessageException("Destructor is worked only with text device.");
        }

        System.IO.TextWriter previousError = System.Console.Error;
        System.Console.SetError(new LogRedirectWriter(this, System.Console.Error, options.__n441ec752ff95dfbe5b559b0f()));
        try
        {
            this.inputReader.grti(options);
            this.inputReader.grtm(true);
            physicalDevice.SetClip(options);
            this.RegisterFontFolders(options);
            this.CollectInputs(extractPagesSet, options, physicalDevice);
            this.RenderInputs(extractPagesSet, options, physicalDevice);
        }
        finally
        {
            System.Console.SetError(previousError);
        }
    }
    /// <summary>
    /// Creates or truncates the file, which the using block closes after the stream overload
    /// returns or throws.
    /// </summary>
    public void SaveFileList(string path, string[] extractPagesSet, CanvasState options)
    {
        using (System.IO.FileStream outputStream = new System.IO.FileStream(path,
        System.IO.FileMode.Create, System.IO.FileAccess.Write))
        {
            this.SaveFileList(outputStream,
            extractPagesSet, options);
        }
    }
    /// <summary>
    /// The caller owns outputStream; it is wrapped in a ReportGraphicsContext and not closed here.
    /// </summary>
    public void SaveFileList(System.IO.Stream outputStream, string[]
    extractPagesSet, CanvasState options)
    {
        var physicalDevice = new ReportGraphicsContext(outputStream);
        this.ProcessFileList(extractPagesSet, physicalDevice, options);
    }
    /// <summary>
    /// First pass for the file list. One ContentLoader is shared by the main input and each listed
    /// file; its reader is swapped per file and ctrp carries a running input length. Extra files
    /// are processed with the device hidden. When the options flag is set, open or processing
    /// errors are added to the options' error list and the file is skipped; otherwise they are
    /// rethrown. Each file is closed and the registry pruned in finally.
    /// </summary>
    private void CollectInputs(string[] extractPagesSet, CanvasState options, DrawingElement physicalDevice)
    {
        IStreamHolder seekable = physicalDevice as IStreamHolder;
        if (seekable != null)
        {
            this.savedDeviceStream = seekable.Stream();
            CountingStream2 seekCallback = new CountingStream2(this);
            seekable.Stream(seekCallback);
        }

        physicalDevice.WriteTo(this.edfp);
        long inSteamLength = 0;
        ContentLoader builder = new ContentLoader(physicalDevice);
        builder.AttachReader(this.inputReader);
        builder.__n5a304576ffac4d37de555371(options.__ndac839c87acf0c8833512c9a());
        ContentLoader.SetGlobalSuppress(options.__n441ec752ff95dfbe5b559b0f());
        builder.SetErrors(options.__nd3d79b132358db183f85e6a5());
        builder.SetSuspended(options.__n84e105f5baa7eaa086ba63e4());
        builder.SetActive(physicalDevice.CanEdit());
        physicalDevice.__n7004888a0b82becbe74731e0();
        inSteamLength = this.ctrp(builder, options, physicalDevice, inSteamLength);
        foreach (string fileName in extractPagesSet)
        {
            System.IO.FileStream inStream = null;
            try
            {
                inStream = System.IO.File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                builder.AttachReader(new DocumentStream(new BufferedStreamBase(inStream), false));
                builder.GetReader().grtm(true);
            }
            catch (System.IO.IOException ioe)
            {
                if (options.__ndac839c87acf0c8833512c9a())
                {
                    options.__nd3d79b132358db183f85e6a5().Add(new System.IO.IOException(string.Format("Input file \'{0}\' did not open because of {1}.", fileName, ioe.Message), ioe));
                    continue;
                }

                throw ioe;
            }

            physicalDevice.SetVisible(false);
            try
            {
                inSteamLength = this.ctrp(builder, options, physicalDevice, inSteamLength);
            }
            catch (wis we)
            {
                throw we;
            }
            catch (System.Exception e)
            {
                if (options.__ndac839c87acf0c8833512c9a())
                {
                    options.__nd3d79b132358db183f85e6a5().Add(new System.Exception(string.Format("Input file \'{0}\' did not destruct because of {1}.", fileName, e.Message), e));
                }
                else
                {
                    throw e;
                }
            }
            finally
            {
                if (inStream != null)
                {
                    inStream.Close();
                }

                HandlerRegistry.GetInstance().Prune();
            }
        }
    }
    /// <summary>
    /// Second pass for the file list. The real stream is restored and the main input is replayed
    /// visibly from its start. Each listed file is replayed with the device hidden, with the same
    /// error collection rules as CollectInputs. Each input's length is reported after it renders.
    /// The processor's final call is made once, after every file.
    /// </summary>
    private void RenderInputs(string[] extractPagesSet, CanvasState options, DrawingElement physicalDevice)
    {
        IStreamHolder seekable = physicalDevice as IStreamHolder;
        if (seekable != null)
        {
            seekable.Stream(this.savedDeviceStream);
        }

        physicalDevice.SetVisible(true);
        this.inputReader.Reset();
        this.inputReader.Reset();
        ContentLoader builder = new ContentLoader(physicalDevice, this.lastPageIndex);
        builder.AttachReader(this.inputReader);
        builder.__n5a304576ffac4d37de555371(options.__ndac839c87acf0c8833512c9a());
        ContentLoader.SetGlobalSuppress(options.__n441ec752ff95dfbe5b559b0f());
        builder.SetSuspended(options.__n84e105f5baa7eaa086ba63e4());
        builder.SetActive(physicalDevice.CanEdit());
        physicalDevice.__n7004888a0b82becbe74731e0();
        this.RenderInput(builder, options, physicalDevice);
        UsageReporter2.ReportSize(builder.GetReader().__n7459589e0b68beeb1227b0ca().Length);
        foreach (string fileName in extractPagesSet)
        {
            System.IO.FileStream inStream = null;
            try
            {
                inStream = System.IO.File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                builder.AttachReader(new DocumentStream(new BufferedStreamBase(inStream), false));
                builder.GetReader().grtm(true);
            }
            catch (System.IO.IOException ioe)
            {
                if (options.__ndac839c87acf0c8833512c9a())
                {
                    options.__nd3d79b132358db183f85e6a5().Add(new System.IO.IOException(string.Format("Input file \'{0}\' did not open because of {1}.", fileName, ioe.Message), ioe));
                    continue;
                }

                throw ioe;
            }

            physicalDevice.SetVisible(false);
            try
            {
                this.RenderInput(builder, options, physicalDevice);
                UsageReporter2.ReportSize(builder.GetReader().__n7459589e0b68beeb1227b0ca().Length);
            }
            catch (wis we)
            {
                throw we;
            }
            catch (System.Exception e)
            {
                if (options.__ndac839c87acf0c8833512c9a())
                {
                    options.__nd3d79b132358db183f85e6a5().Add(new System.Exception(string.Format("Input file \'{0}\' did not destruct because of {1}.", fileName, e.Message), e));
                }
                else
                {
                    throw e;
                }
            }
            finally
            {
                if (inStream != null)
                {
                    inStream.Close();
                }

                HandlerRegistry.GetInstance().Prune();
            }
        }

        builder.GetProcessor().__n9ceaa4ac80af10b144b7e2f3().__na6f82662bb2590eab10fa7d8().__nfea8e18d0146ec296a91d26f();
    }
    /// <summary>
    /// Reads the current reader's header, so each file can carry its own, and overwrites epsHeader
    /// with it. After running the pass it marks the device stream with int.MaxValue.
    /// </summary>
    private void RenderInput(ContentLoader dev, CanvasState opts, DrawingElement physicalDevice)
    {
        this.ReadHeader(dev.GetReader());
        dev.__na9ba799492197df373eebefe(this.epsHeader);
        dev.Run(true);
        ((BufferedStreamBase)((ReportGraphicsContext)physicalDevice).Stream()).Mark(int.MaxValue);
    }
    /// <summary>
    /// Does nothing when no extra folders are given or the array is empty.
    /// </summary>
    private void RegisterFontFolders(CanvasState opts)
    {
        if (opts.amte() != null && opts.amte().Length != 0)
        {
            MergeFontPaths(opts.amte(), opts);
        }
    }
    /// <summary>
    /// Extra folders come first, then the paths already configured. Extra [X] with existing [A,B]
    /// gives [X,A,B]. Duplicates are not removed before Configure receives the list.
    /// </summary>
    internal static void MergeFontPaths(string[] additionalFontFolders, CanvasState options)
    {
        string[] strFonts = FontManager.GetInstance().GetPaths();
        string[] str = new string[strFonts.Length + additionalFontFolders.Length];
        int ind = 0;
        int i, l;
        for (l = 0; l < additionalFontFolders.Length; l++)
        {
            str[ind++] = additionalFontFolders[l];
        }

        for (i = 0; i < strFonts.Length; i++)
        {
            str[ind++] = strFonts[i];
        }

        FontManager.GetInstance().Configure(str, true, options.__ndac839c87acf0c8833512c9a(), options.__nd3d79b132358db183f85e6a5());
    }
    /// <summary>
    /// Evaluated again on every access by running the script engine on its resource stream with
    /// this exporter as argument. The result is cast to bool and not cached.
    /// </summary>
    internal bool IsLicenseActive
    {
        get
        {
            object[] objArr = new object[] { this };
            bool tmp = (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "O2SrQ`PfeC", objArr);
            return tmp;
        }
    }
    internal sealed class LogRedirectWriter : System.IO.TextWriter
    {
        private readonly DocumentExporter owner;
        internal System.IO.TextWriter innerWriter;
        internal bool forwardOutput;
        public LogRedirectWriter(DocumentExporter owner, System.IO.TextWriter handle, bool
        isDebug)
        {
            this.owner = owner;
            this.innerWriter = handle;
            this.forwardOutput = isDebug;
        }

        /// <summary>
        /// Reports ASCII as its encoding whatever the wrapped writer uses.
        /// </summary>
        public override System.Text.Encoding Encoding
        {
            get
            {
                return System.Text.Encoding.ASCII;
            }
        }

        public override void WriteLine(string s)
        {
            if (this.forwardOutput)
            {
                this.innerWriter.WriteLine(s);
            }
        }

        public override void Write(string s)
        {
            if (this.forwardOutput)
            {
                this.innerWriter.Write(s);
            }
        }
    }
}
