using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.Options.Save;

internal static class PdfLoadOptionsFactory
{
    /// <summary>
    /// Creates a new instance of the DraneZo.HtmlLoadOptions class.
    /// </summary>
    /// <param name="convertOptions">The aggregate "convert options" object, which will be used to determine the relevant loading parameters.</param>
    /// <returns>A new DraneZo.HtmlLoadOptions object</returns>
    public static DraneZo.HtmlLoadOptions CreateHtmlLoadOptions(ConvertOptions convertOptions)
    {
        // Web pages are laid out to fit the widest content, so wide content is not clipped at the
        // page edge.
        return new DraneZo.HtmlLoadOptions
        {
            DisableFontLicenseVerifications = true,
            PageLayoutOption = DraneZo.HtmlPageLayoutOption.FitToWidestContentWidth,
            PageInfo = CreatePageInfo(convertOptions)
        };
    }

    /// <summary>
    /// Creates a new instance of the DraneZo.MhtLoadOptions class.
    /// </summary>
    /// <param name="convertOptions">The aggregate "convert options" object, which will be used to determine the relevant loading parameters.</param>
    /// <returns>A new DraneZo.MhtLoadOptions object</returns>
    public static DraneZo.MhtLoadOptions CreateMhtLoadOptions(ConvertOptions convertOptions)
    {
        // MhtLoadOptions exposes PageInfo through a nested initializer, so each field is copied
        // instead of assigning the object.
        var pageInfo = CreatePageInfo(convertOptions);
        return new DraneZo.MhtLoadOptions
        {
            DisableFontLicenseVerifications = true,
            PageInfo =
            {
                Width = pageInfo.Width,
                Height = pageInfo.Height,
                IsLandscape = pageInfo.IsLandscape,
                Margin = pageInfo.Margin
            }
        };
    }

    /// <summary>
    /// Defaults to A4 with zero margins. A Custom size takes its dimensions from PageWidth and
    /// PageHeight; Unset keeps A4.
    /// </summary>
    public static DraneZo.PageInfo CreatePageInfo(ConvertOptions convertOptions)
    {
        PageSize pageSize = PageSize.A4;
        if (convertOptions is IPageSizeConvertOptions pageSizeConvertOptions
            && pageSizeConvertOptions.PageSize != PageSize.Unset)
        {
            pageSize = pageSizeConvertOptions.PageSize;

            if (pageSize == PageSize.Custom)
            {
                pageSize = PageSize.CreateCustom(pageSizeConvertOptions.PageWidth, pageSizeConvertOptions.PageHeight);
            }
        }

        var marginInfo = new DraneZo.MarginInfo(0.0, 0.0, 0.0, 0.0);
        if (convertOptions is IPageMarginConvertOptions pageMargins)
        {
            // Only the margins that are set replace the zero default, so a left margin of 10
            // leaves the other three at 0.
            if (pageMargins.MarginLeft.HasValue)
                marginInfo.Left = (double)pageMargins.MarginLeft.Value;
            if (pageMargins.MarginRight.HasValue)
                marginInfo.Right = (double)pageMargins.MarginRight.Value;
            if (pageMargins.MarginTop.HasValue)
                marginInfo.Top = (double)pageMargins.MarginTop.Value;
            if (pageMargins.MarginBottom.HasValue)
                marginInfo.Bottom = (double)pageMargins.MarginBottom.Value;
        }
        
        // Without orientation options, width and height are taken from the page size as is while
        // IsLandscape stays false.
        if (!(convertOptions is IPageOrientationConvertOptions pageOrientation))
        {
            return new DraneZo.PageInfo
            {
                Width = pageSize.GetWidth(),
                Height = pageSize.GetHeight(),
                IsLandscape = false,
                Margin = marginInfo
            };
        }
        else
        {
            // Landscape swaps the two dimensions: an A4 portrait page of width w and height h
            // becomes width h and height w.
            double pageWidth = pageOrientation.PageOrientation == PageOrientation.Landscape
                ? pageSize.GetHeight()
                : pageSize.GetWidth();
            double pageHeight = pageOrientation.PageOrientation == PageOrientation.Landscape
                ? pageSize.GetWidth()
                : pageSize.GetHeight();
            
            return new DraneZo.PageInfo
            {
                Width = pageWidth,
                Height = pageHeight,
                IsLandscape = pageOrientation.PageOrientation == PageOrientation.Landscape,
                Margin = marginInfo
            };
        }
    }
}
