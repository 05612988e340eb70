using System;
using System.IO;
using SelneNo;
using SelneNo.Brushes;
using GalnoRas.Metadata.Options;

/// <summary>
/// Abstract preview generator provider.
/// </summary>
internal abstract partial class PagePreviewer
{
    /// <summary>
    /// Options for preview generating.
    /// </summary>
    private GalnoRas.Metadata.Options.PreviewOptions previewOptions;

    /// <summary>
    /// Saves preview pages using Previews
    /// </summary>
    /// <param name="pageIndex">Index of the page to save.</param>
    /// <param name="previewStream">Stream where preview will be saved to.</param>
    protected abstract void RenderPage(int pageIndex, Stream previewStream);


    /// <summary>
    /// Initializes a new instance of the <see cref="PagePreviewer"/> class.
    /// </summary>
    /// <param name="options">Options for preview generating.</param>
    protected PagePreviewer(PreviewOptions options)
    {
        this.SetOptions(options);
    }


    /// <summary>
    /// Gets options for preview generating.
    /// </summary>
    /// <value>Options for preview generating.</value>
    protected PreviewOptions GetOptions()
    {
        return this.previewOptions;
    }

    /// <summary>
    /// Sets options for preview generating.
    /// </summary>
    /// <value>Options for preview generating.</value>
    private void SetOptions(PreviewOptions value)
    {
        this.previewOptions = value;
    }

    /// <summary>
    /// Gets a value indicating whether fixed image size should be used.
    /// </summary>
    /// <value><c>true</c> if fixed image size should be used; otherwise, <c>false</c>.</value>
    internal bool HasDimensions()
    {
        // Both sizes must be positive. A zero or negative width or height means pages keep the
        // size they were rendered at.
        return (GetOptions().Width > 0 && GetOptions().Height > 0);
    }


    /// <summary>
    /// Saves preview pages using Previews
    /// </summary>
    public virtual void ExportPages()
    {
        // Only requested numbers above the page count are skipped. The rest are processed in the
        // order given, repeats included.
        if (GetOptions().PageNumbers != null)
        {
            foreach (int pageNumber in GetOptions().PageNumbers)
            {
                if (pageNumber <= GetPageCount())
                {
                    this.ProcessPage(pageNumber);
                }
            }
        }
        else
        {
            // Page numbers are one-based here. The page count is read again on every pass of the
            // loop.
            for (int pageNumber = 1; pageNumber <= GetPageCount(); ++pageNumber)
            {
                this.ProcessPage(pageNumber);
            }
        }
    }


    private void ProcessPage(int pageNumber)
    {
        Stream stream = null;
        bool released = false;

        try
        {
            Stream previewStream = GetOptions().CreatePageStream(pageNumber);
            // The stream is assigned before rendering, so the finally block can still close it
            // when RenderPage throws.
            this.RenderPage(pageNumber, stream = previewStream);

            // The stamp is applied after rendering, so it is drawn onto the finished image.
            this.ApplyWatermark(stream);

            // When a release callback is set, it takes over the stream and this method does not
            // close it.
            if (GetOptions().ReleasePageStream != null)
            {
                GetOptions().ReleasePageStream(pageNumber, stream);
                released = true;
            }
        }
        finally
        {
            // The stream is closed only when no callback has taken it, including when rendering or
            // stamping fails.
            if (!released && stream != null)
                stream.Close();
        }
    }

    /// <summary>
    /// Resizes image.
    /// </summary>
    /// <param name="stream">Stream.</param>
    protected void ResizeImage(Stream stream)
    {
        // Without both dimensions the stream is left as rendered.
        if (this.HasDimensions())
        {
            //resize
            stream.Seek(0, SeekOrigin.Begin);
            // The stream is rewound first so the loader reads the image from its start, wherever
            // the writer left the position.
            using (ImageLoader sp = new ImageLoader(stream))
            {
                Image image = sp.GetImage();
                image.Resize(GetOptions().Width, GetOptions().Height);
                image.Save();
            }
        }
    }

    /// <summary>
    /// Stamps a text with the current year onto the image.
    /// </summary>
    /// <param name="stream">Stream.</param>
    private void ApplyWatermark(Stream stream)
    {
        // Only unlicensed runs are stamped. A null stream is skipped.
        if (stream != null && !LicenseHelper.IsLicensed())
        {
            stream.Seek(0, SeekOrigin.Begin);
            using (ImageLoader sp = new ImageLoader(stream))
            {
                Image image = sp.GetImage();
                Graphics g = new Graphics(image);
                // The format takes the line break as {0} and the current year as {1}.
                string txt = String.Format(StringTable.GetTagName(-510354330), System.Environment.NewLine, System.DateTime.Now.Year);

                // The fitter is given the image width and height, and its font, scale and offsets
                // come from them.
                TextFitter loca = new TextFitter(txt, g.Image.Size.Width, g.Image.Size.Height);
                Font font = new Font(loca.GetFontName(), loca.GetScale());

                SolidBrush brush = new SolidBrush();
                brush.Color = Color.Red;
                brush.Opacity = 0;

                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;

                Matrix matrix = new Matrix();
                // The text is drawn at 0,0 and centred, so the translation decides where it lands
                // on the image.
                matrix.Translate(loca.GetHalfWidth(), loca.GetHalfHeight());

                g.Transform = matrix;
                g.DrawString(txt, font, brush, 0, 0, format);
                image.Save();
            }
        }
    }
}
