using System;
using System.Collections;
using System.IO;

/// <summary>
/// Writes a single SVG stream; WriteHeader opens the document at construction and Finish must close
/// it.
/// </summary>
internal sealed class PageStreamWriter
{
    private readonly XmlOutputWriter writer;
    private bft currentPage;
    private readonly DirectoryStreamWriter resources;
    /// <summary>
    /// Page numbering starts at 1 and advances in EndPage, so BeginPage and EndPage must be paired.
    /// </summary>
    private int pageNumber = 1;
    private readonly System.Collections.ArrayList images = new ArrayList();


    /// <summary> 
    /// Initializes a new instance of the PageStreamWriter class </summary>
    /// <param name="stream"> Stream object. </param>
    /// <param name="fontsFolder"> Absolute font folder paths. </param>
    /// <param name="renderResolution">Indicates the resoluiton (dpi) of the rendering.</param>
    public PageStreamWriter(System.IO.Stream stream, string fontsFolder, string renderResolution)
    {
        writer = new XmlOutputWriter(stream, true);
        this.resources = new DirectoryStreamWriter(fontsFolder, renderResolution);
        this.WriteHeader();
    }


    /// <summary> 
    /// Initializes a new instance of the PageStreamWriter class </summary>
    /// <param name="stream"> StreamProvider Stream object. </param>
    /// <param name="streamProviderOptions"> The StreamProviderOptions object</param>
    /// <param name="streamProvider"> The IStreamProvider object</param>
    public PageStreamWriter(Stream stream, Aspose.Diagram.StreamProviderOptions streamProviderOptions, Aspose.Diagram.Saving.IStreamProvider streamProvider, String fontsFolder)
    {
        writer = new XmlOutputWriter(stream, true);

        this.resources = new DirectoryStreamWriter(streamProviderOptions, streamProvider, fontsFolder);

        this.WriteHeader();
    }

    /// <summary>
    /// Writes the closing footer before the resources are reset, so nothing may be written after
    /// this.
    /// </summary>
    public void Finish()
    {
        /* Write SVG footer */
        writer.grn();

        /* Close all */
        this.resources.Reset();
    }

    public void BeginPage(float w, float h)
    {
        writer.grn("<svg");

        this.currentPage = new bft(this.resources, writer, false);

        // Page size and number are handed to the page painter, which needs the SVG element already
        // opened above.
        this.currentPage.ppj(pageNumber, w, h);
    }


    public void EndPage()
    {
        this.currentPage.ppj();

        /* End of SVG */
        writer.gro();

        this.pageNumber++;
    }

    public void AddImage(cbz stencil)
    {
        // Each image is emitted once per writer, keyed by its vcq value; later pages reuse the
        // first output.
        if (!this.images.Contains(stencil.vcq()))
        {
            this.currentPage.ppj(this.resources.GetAlias(stencil.vcq()), stencil.vcp());
            images.Add(stencil.vcq());
        }
    }

    /// <summary> 
    /// Writes the xml declaration and the root svg element. </summary>
    private void WriteHeader()
    {
        writer.grm("xml version=\"1.0\" encoding=\"UTF-8\"");

        writer.gro("svg", "xmlns=\"http://www.w3.org/2000/svg\"");
    }

    /// <summary> A svg painter object. </summary>
    public bft GetCurrentPage()
    {
        return this.currentPage;
    }

    /// <summary> svg render manager </summary>
    public RecordInfo GetResources()
    {
        return this.resources.GetOptions();
    }


}
