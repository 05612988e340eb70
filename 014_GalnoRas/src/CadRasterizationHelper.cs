/// <summary>
/// Builds CAD rasterization settings from conversion options and attaches them to an image's save
/// options. ApplyRasterizationOptions picks a page-size path by the convert-options type. The pixel
/// path uses resolution and an explicit width and height. The unit path works in millimetres and
/// then converts to the drawing's unit type. Both paths fall back first to the active layout's plot
/// paper size and then to a fixed default page, and both swap width and height when the active
/// layout is plotted rotated. Layouts, colours, CTB sources and draw type come from CAD load
/// options, which are defaulted when absent.
/// </summary>
internal static class CadRasterizationHelper
{
	/// <summary>
	/// Default page width in points, paired with the height below; both paths use it when there is
	/// neither a usable explicit size nor an active layout.
	/// </summary>
	private static readonly double DefaultWidthInPoints = 2631d;
	private static readonly double DefaultHeightInPoints = 1860d;
	public static void ApplyRasterizationOptions(ZenviNor.ImageOptions.ImageOptionsBase imageOptions, ZenviNor.Image image, GalnoRas.Conversion.Options.Load.LoadOptions loadOptions, GalnoRas.Conversion.Options.Convert.ConvertOptions convertOptions)
	{
		ZenviNor.ImageOptions.CadRasterizationOptions rasterizationOptions = new ZenviNor.ImageOptions.CadRasterizationOptions();
		// Non-CAD or null load options fall back to a fresh CadLoadOptions, so cadLoadOptions is
		// never null when the colour and draw-type reads below run.
		GalnoRas.Conversion.Options.Load.CadLoadOptions cadLoadOptions = loadOptions as GalnoRas.Conversion.Options.Load.CadLoadOptions ?? new GalnoRas.Conversion.Options.Load.CadLoadOptions();
		// Layouts are set only for a non-empty list, so a null or empty array leaves the Layouts
		// property as the new options object has it.
		if (cadLoadOptions.LayoutNames != null && cadLoadOptions.LayoutNames.Length != 0)
		{
			rasterizationOptions.Layouts = cadLoadOptions.LayoutNames;
		}
		GalnoRas.Conversion.Options.Convert.ImageConvertOptions imageConvertOptions = convertOptions as GalnoRas.Conversion.Options.Convert.ImageConvertOptions;
		// ImageConvertOptions is checked before IPageSizeConvertOptions, so an options object
		// matching both takes the pixel path.
		if (imageConvertOptions != null)
		{
			SetPageSize(image, imageConvertOptions, rasterizationOptions);
		}
		else if (convertOptions is GalnoRas.Conversion.Options.Convert.IPageSizeConvertOptions pageSizeOptions)
		{
			SetPageSize(image, pageSizeOptions, rasterizationOptions);
		}
		else
		{
			// Used when the options are neither type: the default page at 96 by 96 resolution,
			// with width and height 0, which CalculatePageSize treats as no explicit size.
			SetPageSize(image, DefaultWidthInPoints, DefaultHeightInPoints, rasterizationOptions, 96, 96, 0, 0);
		}
		// Colours cross between the two libraries' colour types through their ARGB integer value.
		rasterizationOptions.BackgroundColor = ZenviNor.Color.FromArgb(cadLoadOptions.BackgroundColor.ToArgb());
		rasterizationOptions.CtbSources = cadLoadOptions.CtbSources;
		System.Collections.Generic.Dictionary<GalnoRas.Conversion.Options.Load.CadDrawTypeMode, ZenviNor.FileFormats.Cad.CadDrawTypeMode> drawTypes = new System.Collections.Generic.Dictionary<GalnoRas.Conversion.Options.Load.CadDrawTypeMode, ZenviNor.FileFormats.Cad.CadDrawTypeMode>();
		drawTypes.Add(GalnoRas.Conversion.Options.Load.CadDrawTypeMode.UseDrawColor, ZenviNor.FileFormats.Cad.CadDrawTypeMode.UseDrawColor);
		drawTypes.Add(GalnoRas.Conversion.Options.Load.CadDrawTypeMode.UseObjectColor, ZenviNor.FileFormats.Cad.CadDrawTypeMode.UseObjectColor);
		// Only UseDrawColor and UseObjectColor are mapped; any other load-option value becomes the
		// target enum's default value.
		rasterizationOptions.DrawType = drawTypes.ContainsKey(cadLoadOptions.DrawType) ? drawTypes[cadLoadOptions.DrawType] : default(ZenviNor.FileFormats.Cad.CadDrawTypeMode);
		rasterizationOptions.DrawColor = ZenviNor.Color.FromArgb(cadLoadOptions.DrawColor.ToArgb());
		// Assigned last, so the image options receive the settings object only once it is fully
		// populated.
		imageOptions.VectorRasterizationOptions = rasterizationOptions;
	}
	private static void SetPageSize(ZenviNor.Image image, GalnoRas.Conversion.Options.Convert.ImageConvertOptions options, ZenviNor.ImageOptions.CadRasterizationOptions rasterizationOptions)
	{
		// Image options supply both resolutions and a pixel size; a width or height of 0 or less
		// means no explicit size.
		SetPageSize(image, DefaultWidthInPoints, DefaultHeightInPoints, rasterizationOptions, options.HorizontalResolution, options.VerticalResolution, options.Width, options.Height);
	}
	private static void SetPageSize(ZenviNor.Image image, GalnoRas.Conversion.Options.Convert.IPageSizeConvertOptions options, ZenviNor.ImageOptions.CadRasterizationOptions rasterizationOptions)
	{
		// Width and height come from the page-size options and are treated as points by the unit
		// path.
		double width = PageSizeExtensions.GetPageWidth(options);
		double height = PageSizeExtensions.GetPageHeight(options);
		SetPageSize(image, DefaultWidthInPoints, DefaultHeightInPoints, rasterizationOptions, width, height);
	}
	private static void SetPageSize(ZenviNor.Image image, double defaultWidth, double defaultHeight, ZenviNor.ImageOptions.CadRasterizationOptions rasterizationOptions, int horizontalResolution, int verticalResolution, int width, int height)
	{
		System.ValueTuple<float, float> size = CalculatePageSize(image, width, height, defaultWidth, defaultHeight, horizontalResolution, verticalResolution);
		float pageWidth = size.Item1;
		float pageHeight = size.Item2;
		bool noRotation = true;
		ZenviNor.FileFormats.Cad.EldeTix eldeTix = image as ZenviNor.FileFormats.Cad.EldeTix;
		if (eldeTix != null)
		{
			// Any plot rotation other than NoRotation swaps the computed sides below, e.g. a 800
			// by 600 result is stored as PageWidth 600 and PageHeight 800.
			noRotation = eldeTix.ActivePage.PlotRotation == ZenviNor.FileFormats.Cad.CadConsts.CadPlotRotation.NoRotation;
		}
		rasterizationOptions.PageWidth = noRotation ? pageWidth : pageHeight;
		rasterizationOptions.PageHeight = noRotation ? pageHeight : pageWidth;
		rasterizationOptions.AutomaticLayoutsScaling = false;
		rasterizationOptions.NoScaling = false;
	}
	private static void SetPageSize(ZenviNor.Image image, double defaultWidth, double defaultHeight, ZenviNor.ImageOptions.CadRasterizationOptions rasterizationOptions, double width, double height)
	{
		System.ValueTuple<float, float> size = CalculatePageSize(image, width, height, defaultWidth, defaultHeight);
		float pageWidth = size.Item1;
		float pageHeight = size.Item2;
		bool noRotation = true;
		ZenviNor.FileFormats.Cad.EldeTix eldeTix = image as ZenviNor.FileFormats.Cad.EldeTix;
		// A null active page, like a non-CAD image, counts as no rotation.
		if (eldeTix?.ActivePage != null)
		{
			noRotation = eldeTix.ActivePage.PlotRotation == ZenviNor.FileFormats.Cad.CadConsts.CadPlotRotation.NoRotation;
		}
		rasterizationOptions.PageWidth = noRotation ? pageWidth : pageHeight;
		rasterizationOptions.PageHeight = noRotation ? pageHeight : pageWidth;
		rasterizationOptions.AutomaticLayoutsScaling = false;
		rasterizationOptions.NoScaling = false;
	}
	private static System.ValueTuple<float, float> CalculatePageSize(ZenviNor.Image image, int width, int height, double defaultWidth, double defaultHeight, int horizontalResolution, int verticalResolution)
	{
		// The default size is converted to pixels per axis, each with that axis's own resolution.
		int pageWidth = UnitConverter.PointsToPixels(defaultWidth, horizontalResolution);
		int pageHeight = UnitConverter.PointsToPixels(defaultHeight, verticalResolution);
		ZenviNor.FileFormats.Cad.CadObjects.CadLayout layout = null;
		ZenviNor.FileFormats.Cad.EldeTix eldeTix = image as ZenviNor.FileFormats.Cad.EldeTix;
		if (eldeTix != null)
		{
			layout = eldeTix.ActivePage;
		}
		// An explicit size needs both sides positive. For example, width 800 with height 0 skips
		// it and falls to the layout's paper size, or to the defaults when the image is not CAD.
		if (width > 0 && height > 0)
		{
			pageWidth = width;
			pageHeight = height;
		}
		else if (layout != null)
		{
			// Plot paper size is in millimetres and is converted to pixels with the matching axis
			// resolution.
			pageWidth = UnitConverter.MillimetersToPixels(layout.PlotPaperSize.Width, horizontalResolution);
			pageHeight = UnitConverter.MillimetersToPixels(layout.PlotPaperSize.Height, verticalResolution);
		}
		return new System.ValueTuple<float, float>(pageWidth, pageHeight);
	}
	private static System.ValueTuple<float, float> CalculatePageSize(ZenviNor.Image image, double width, double height, double defaultWidth, double defaultHeight)
	{
		// Defaults are turned into millimetres, the working unit of this path until the unit-type
		// step below.
		double pageWidth = UnitConverter.PointsToMillimeters(defaultWidth);
		double pageHeight = UnitConverter.PointsToMillimeters(defaultHeight);
		ZenviNor.FileFormats.Cad.CadObjects.CadLayout layout = null;
		ZenviNor.FileFormats.Cad.EldeTix eldeTix = image as ZenviNor.FileFormats.Cad.EldeTix;
		if (eldeTix != null)
		{
			layout = eldeTix.ActivePage;
		}
		// An explicit size, given in points, is used only for CAD images; any other image gets the
		// defaults in millimetres whatever size was requested.
		if (eldeTix != null && width > 0d && height > 0d)
		{
			pageWidth = (float)UnitConverter.PointsToMillimeters(width);
			pageHeight = (float)UnitConverter.PointsToMillimeters(height);
		}
		else if (layout != null)
		{
			// The paper size is used as is, already in millimetres.
			pageWidth = layout.PlotPaperSize.Width;
			pageHeight = layout.PlotPaperSize.Height;
		}
		// Converts the millimetre size to the drawing's unit type; a unit type with no case below
		// leaves the millimetre values unchanged.
		if (eldeTix != null)
		{
			switch (eldeTix.UnitType)
			{
				case ZenviNor.ImageOptions.UnitType.Meter:
					pageWidth = UnitConverter.MillimetersToMeters(pageWidth);
					pageHeight = UnitConverter.MillimetersToMeters(pageHeight);
					break;
				case ZenviNor.ImageOptions.UnitType.Inch:
					pageWidth = UnitConverter.MillimetersToInches(pageWidth);
					pageHeight = UnitConverter.MillimetersToInches(pageHeight);
					break;
				case ZenviNor.ImageOptions.UnitType.Centimenter:
					pageWidth = UnitConverter.MillimetersToCentimeters(pageWidth);
					pageHeight = UnitConverter.MillimetersToCentimeters(pageHeight);
					break;
				case ZenviNor.ImageOptions.UnitType.Foot:
					pageWidth = UnitConverter.MillimetersToFeet(pageWidth);
					pageHeight = UnitConverter.MillimetersToFeet(pageHeight);
					break;
			}
		}
		return new System.ValueTuple<float, float>((float)pageWidth, (float)pageHeight);
	}
}
