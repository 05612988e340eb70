namespace Aspose.Pcl.Creader.Attr
{
    /// <summary>
    /// Specifies PCL attribute name.
    /// </summary>
    internal enum AttrName
    {
        /// <summary>
        /// The color depth, in bits per pixel.
        /// </summary>
        PaletteDepth,

        /// <summary>
        /// Color space.
        /// </summary>
        ColorSpace,

        /// <summary>
        /// Interior of area is not drawn.
        /// </summary>
        NullBrush,

        /// <summary>
        ///Line is not drawn.
        /// </summary>
        NullPen,

        /// <summary>
        /// An array of color intensity values representing the colors in the color table.
        /// </summary>
        PaletteData,

        /// <summary>
        /// Specifies which area of a defined pattern is to be used as the source of a pattern fill.
        /// </summary>
        PatternSelectID,

        /// <summary>
        /// Specifies a shade of gray.
        /// </summary>
        GrayLevel,

        /// <summary>
        /// Specifies an RGB color.
        /// </summary>
        RGBColor,

        /// <summary>
        /// Specifies a new pattern frame of reference.
        /// </summary>
        PatternOrigin,

        /// <summary>
        /// Specifies a point with integral coordinates that is used as the destination size of a raster image.
        /// </summary>
        NewDestinationSize,
        /// <summary>
        /// Members past this point have no documentation and keep implicit values in declaration
        /// order, so inserting or reordering any member renumbers everything after it.
        /// </summary>
        PrimaryArray,
        PrimaryDepth,
        AllObjectTypes,
        TextObjects,
        VectorObjects,
        RasterObjects,
        DeviceMatrix,
        DitherMatrixDataType,
        DitherOrigin,
        MediaDestination,
        MediaSize,
        MediaSource,
        MediaType,
        Orientation,
        PageAngle,
        PageOrigin,
        PageScale,
        /// <summary>
        /// The name is kept in capitals as it stands, because code that resolves attributes by name
        /// would miss any renamed member.
        /// </summary>
        ROP3,
        TxMode,
        CustomMediaSize,
        CustomMediaSizeUnits,
        PageCopies,
        DitherMatrixSize,
        DitherMatrixDepth,
        SimplexPageMode,
        DuplexPageMode,
        DuplexPageSide,
        ArcDirection,
        BoundingBox,
        DashOffset,
        EllipseDimension,
        EndPoint,
        FillMode,
        LineCapStyle,
        LineJoinStyle,
        MiterLength,
        LineDashStyle,
        PenWidth,
        Point,
        NumberOfPoints,
        SolidLine,
        StartPoint,
        PointType,
        ControlPoint1,
        ControlPoint2,
        ClipRegion,
        ClipMode,
        ColorDepth,
        BlockHeight,
        ColorMapping,
        CompressMode,
        DestinationBox,
        DestinationSize,
        PatternPersistence,
        PatternDefineID,
        SourceHeight,
        SourceWidth,
        StartLine,
        PadBytesMultiple,
        BlockByteLength,
        NumberOfScanLines,
        ColorTreatment,
        CommentData,
        DataOrg,
        Measure,
        SourceType,
        UnitsPerMeasure,
        StreamName,
        StreamDataLength,
        ErrorReport,
        CharAngle,
        CharCode,
        CharDataSize,
        CharScale,
        CharShear,
        CharSize,
        FontHeaderLength,
        FontName,

        /// <summary>
        /// Specifies the format in which the character data are to be represented in a character download command.
        /// </summary>
        FontFormat,
        /// <summary>
        /// These final members are numbered after FontFormat, so a value stored from an older list
        /// would only line up if new members are appended at the end.
        /// </summary>
        SymbolSet,
        TextData,
        CharSubModeArray,
        WritingMode,
        XSpacingData,
        YSpacingData,
        CharBoldValue
    }
}
