/*
 * Decodes drawable, image, shape, stroke, fill and comment records from protobuf streams and turns
 * some of them into worksheet objects. Most readers take a length-prefixed nested message, loop
 * over tags until field 0 and skip unknown fields by wire type; static Read helpers combine
 * construction and parsing. TSDImageArchive and TSDCommentStorageArchive reach back into
 * Numbers13Data. The image reader resolves its data reference and media style after its loop ends
 * and adds a picture shape to the sheet. The comment storage is read by identifier and later
 * written out as a sheet comment by ToComment. TSDStrokeArchive also maps a parsed stroke to a
 * cell border type.
 */
using System;
using Aspose.Cells.Protobufs;
using Aspose.Cells.Collections;
using Aspose.Cells.Drawing.Charts;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Rectangle read as an origin point from field 1 and a size from field 2; whichever field is
    /// absent stays unset.
    /// </summary>
    class TSCHRectArchive
    {
        internal TSPSize _size;
        internal TSPPoint originpoint;

        internal void Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        originpoint = TSPPoint.Read(impProtobuf);
                        break;
                    case 2:
                        _size = TSPSize.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    class TSDBezierPathSourceArchive
    {
        internal TSPSize naturalSize;

        /// <summary>
        /// Only the natural size in field 2 is kept from the nested Bezier path source; all other
        /// fields are skipped.
        /// </summary>
        internal void ReadGeometryArchive(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0://we stop reading when we read an element with field Id 0
                        return;
                    case 2:
                        naturalSize = TSPSize.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Holds one comment's text and author reference, read from a TSDCommentStorageArchive message,
    /// plus the table model whose sheet receives the comment.
    /// </summary>
    class TSDCommentStorageArchive
    {
        Numbers13Data numbersData;
        TSTTableModelArchive tableModel;
        string text;
        DateTime creation_date;
        TSPReference author;
        internal TSDCommentStorageArchive(Numbers13Data numbersData, TSTTableModelArchive tableModel)
        {
            this.numbersData = numbersData;
            this.tableModel = tableModel;
        }
        /// <summary>
        /// Adds a comment at the given cell and sets its note to the author name, a colon, a
        /// newline and the text; for author A and text Check the note is "A:\nCheck". Read must
        /// have set author first, because author.identifier is dereferenced.
        /// </summary>
        internal void ToComment(int row, int column)
        {
            Worksheet sheet = tableModel.sheet;
            // Add returns the index of the new comment, which is then used to fetch it back for
            // editing.
            int commentIndex = sheet.m_Comments.Add(row, column);
            var comment = sheet.m_Comments[commentIndex];
            comment._Author = numbersData.GetAuthor(author.identifier);
            comment.Note = comment._Author + ":\n" + text;
        }
        /// <summary>
        /// Locates the message by identifier within the component; if CreateProtobuf yields null,
        /// nothing is read and text and author stay null.
        /// </summary>
        internal void Read(TspComponentInfo componentInfo, int identifier)
        {
            ImpProtobuf impProtobuf = numbersData.CreateProtobuf(
                identifier, NumbersMessageType.TSDCommentStorageArchive,
                componentInfo, true);
            if (impProtobuf == null) return;
            // Passing 1 makes the reader start at the first tag without reading a length prefix.
            ReadTSDCommentStorageArchive(impProtobuf, 1);
        }
        void ReadTSDCommentStorageArchive(ImpProtobuf impProtobuf, int len)
        {
            ProtobufTag protobufTag;
            // Only a len below 1 reads a length prefix before the tags.
            if (len < 1)
            {
                int length = impProtobuf.ReadLength();
            }
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0: return;
                    case 1:
                        text = impProtobuf.ReadString();
                        break;
                    // Field 3 is a reference to the author record; ToComment resolves it to a name
                    // through Numbers13Data.GetAuthor.
                    case 3:
                        author = TSPReference.Read(impProtobuf);
                        break;
                    case 4:
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Common drawable properties used by images and shapes; the nested geometry supplies the
    /// position and size exposed by Point and Size.
    /// </summary>
    class TSDDrawableArchive
    {
        internal TSDGeometryArchive geometry;
        internal TSPReference parent;
        internal TSDExteriorTextWrapArchive exteriorTextWrap;
        internal string hyperlink_url;
        internal bool locked;
        internal TSPReference comment;
        internal bool aspect_ratio_locked;
        internal string accessibility_description;
        internal TSPReference pencil_annotations;
        internal TSPReference title;
        internal TSPReference caption;
        internal bool title_hidden;
        internal bool caption_hidden;

        /// <summary>
        /// Falls back to TSPPoint.Empty when either geometry or its position is missing, so a
        /// drawable without geometry reads as the empty point.
        /// </summary>
        internal TSPPoint Point
        {
            get
            {
                if (geometry == null) { return TSPPoint.Empty; }
                return geometry.position == null ? TSPPoint.Empty : geometry.position;
            }
        }
        /// <summary>
        /// Unlike Point, this has no fallback: it dereferences geometry, so field 1 must have been
        /// read.
        /// </summary>
        internal TSPSize Size
        {
            get
            {
                return geometry.size;
            }
        }
        /// <summary>
        /// Reads the length-prefixed drawable message. Reference fields (2, 6, 9, 10, 11) keep
        /// whatever TSPReference.Read returns, and later duplicates overwrite earlier ones.
        /// </summary>
        internal void ReadDrawableArchive(ImpProtobuf impProtobuf)
        {

            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0: return;
                    case 1:
                        geometry = TSDGeometryArchive.Read(impProtobuf);
                        break;
                    case 2:
                        parent = TSPReference.Read(impProtobuf);
                        break;
                    case 3:
                        exteriorTextWrap = TSDExteriorTextWrapArchive.Read(impProtobuf);
                        break;
                    case 4:
                        hyperlink_url = impProtobuf.ReadString();
                        break;
                    case 5:
                        locked = impProtobuf.ReadBool();
                        break;
                    case 6:
                        comment = TSPReference.Read(impProtobuf);
                        break;
                    case 7:
                        aspect_ratio_locked = impProtobuf.ReadBool();
                        break;
                    case 8:
                        accessibility_description = impProtobuf.ReadString();
                        break;
                    case 9:
                        pencil_annotations = TSPReference.Read(impProtobuf);
                        break;
                    case 10:
                        title = TSPReference.Read(impProtobuf);
                        break;
                    case 11:
                        caption = TSPReference.Read(impProtobuf);
                        break;
                    case 12:
                        title_hidden = impProtobuf.ReadBool();
                        break;
                    case 13:
                        caption_hidden = impProtobuf.ReadBool();
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Text-wrap settings; type, direction and fit type are kept as raw uint values and are not
    /// interpreted here.
    /// </summary>
    class TSDExteriorTextWrapArchive
    {
        internal uint type;
        internal uint direction;
        internal uint fit_type;
        internal float margin;
        internal float alpha_threshold;
        internal bool is_html_wrap;

        /// <summary>
        /// Builds an instance and parses the nested message into it in one call.
        /// </summary>
        internal static TSDExteriorTextWrapArchive Read(ImpProtobuf impProtobuf)
        {
            TSDExteriorTextWrapArchive exteriorTextWrap = new TSDExteriorTextWrapArchive();
            exteriorTextWrap.ReadExteriorTextWrapArchive(impProtobuf);
            return exteriorTextWrap;
        }

        void ReadExteriorTextWrapArchive(ImpProtobuf impProtobuf)
        {

            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        type = impProtobuf.ReadUInt32();
                        break;
                    case 2:
                        direction = impProtobuf.ReadUInt32();
                        break;
                    case 3:
                        fit_type = impProtobuf.ReadUInt32();
                        break;
                    case 4:
                        margin = impProtobuf.ReadFloat();
                        break;
                    case 5:
                        alpha_threshold = impProtobuf.ReadFloat();
                        break;
                    case 6:
                        is_html_wrap = impProtobuf.ReadBool();
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    class TSDFillArchive
    {
        ImpProtobuf _impProtobuf;
        internal TSDFillArchive(ImpProtobuf impProtobuf)
        {
            _impProtobuf = impProtobuf;
        }
        //mapping from TSDShapeStylePropertiesArchive
        internal void Read(ImpProtobuf impProtobuf)
        {
            //reading TSD.SolidFillArchive
            Style st = new Style();
            // The length prefix is read before the tags because the fill arrives as a nested
            // message.
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0: return;
                    // A color in field 1 marks the style as a solid pattern with that color as its
                    // foreground; a fill without field 1 leaves the new Style at its defaults.
                    case 1://TSP.Color
                        st.pattern = BackgroundType.Solid;
                        st.ForegroundColor = StyleArchive.ReadTSPColor(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Position and size of a drawable from fields 1 and 2, which the image reader treats as
    /// points; field 4 is skipped like any unknown field.
    /// </summary>
    class TSDGeometryArchive
    {
        internal TSPPoint position;
        internal TSPSize size;

        internal static TSDGeometryArchive Read(ImpProtobuf impProtobuf)
        {
            TSDGeometryArchive geometry = new TSDGeometryArchive();
            geometry.ReadGeometryArchive(impProtobuf);
            return geometry;
        }

        void ReadGeometryArchive(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        position = TSPPoint.Read(impProtobuf);
                        break;
                    case 2:
                        size = TSPSize.Read(impProtobuf);
                        break;
                    case 4:
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Builds a picture shape from an image record. ReadImageArchive collects the drawable, the
    /// data reference and the style reference, and once field 0 is reached DoAfterReading uses them
    /// together.
    /// </summary>
    class TSDImageArchive
    {
        TSDDrawableArchive _DrawableArchive;
        int _DataReferenceIdentifier;
        Numbers13Data _numbers13Data;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Worksheet _sheet;
        TSPReference _imageStyle;
        internal TSDImageArchive(Numbers13Data numbers13Data, Worksheet sheet)
        {
            _DrawableArchive = new TSDDrawableArchive();
            // -1 marks that no original_data reference has been read yet; DoAfterReading returns
            // early while it stays -1.
            _DataReferenceIdentifier = -1;
            _numbers13Data = numbers13Data;
            _sheet = sheet;
            _imageStyle = null;
        }
        /// <summary>
        /// Runs only after the whole message is read, because the data reference (field 11) and the
        /// style (field 3) may appear before or after the drawable in the stream.
        /// </summary>
        void DoAfterReading()
        {
            if (_DataReferenceIdentifier == -1)
                return;
            // The data entry must be a TspDataInfo; anything else ends the method without adding a
            // shape.
            TspDataInfo dataInfo = _numbers13Data.DataInfos[_DataReferenceIdentifier] as TspDataInfo;
            if (dataInfo == null)
                return;
            // Geometry, its position and its size must all be present here, since each is
            // dereferenced without a check.
            TSDGeometryArchive geometry = this._DrawableArchive.geometry;
            byte[] buf = _numbers13Data.GetDataStream(dataInfo);
            // Coordinates are converted from points to pixels at CellsHelper.DPI and passed as
            // position Y, position X, height and width, followed by the image bytes.
            Aspose.Cells.Drawing.Shape shape = _sheet.InitShapes().AddFreeFloatingShape(
                Aspose.Cells.Drawing.MsoDrawingType.Picture,
                UnitHelper.PtToPx(geometry.position.Y, CellsHelper.DPI),
                UnitHelper.PtToPx(geometry.position.X, CellsHelper.DPI),
                UnitHelper.PtToPx(geometry.size.Height, CellsHelper.DPI),
                UnitHelper.PtToPx(geometry.size.Width, CellsHelper.DPI),
                buf,
                false);

            if (_imageStyle != null)
            {
                // The media style record is looked up in the component currently being read, taken
                // from Numbers13Data rather than passed in.
                ImpProtobuf impProtobuf = _numbers13Data.CreateProtobuf(
                    _imageStyle.identifier,
                    NumbersMessageType.TSDMediaStyleArchive,
                    _numbers13Data._curComponentInfo, true);
                if (impProtobuf != null)
                {
                    TSDMediaStyleArchive mediaStyle = new TSDMediaStyleArchive();
                    mediaStyle.Read(impProtobuf);
                    //media style
                    if (mediaStyle._media_properties != null)
                    {
                        // Opacity becomes transparency as 1 minus opacity: 0.25 gives 0.75, and a
                        // missing opacity field keeps the default 1, which gives 0.
                        shape.FormatPicture.Transparency = 1f - mediaStyle._media_properties.opacity;
                    }
                }
            }
        }
        /// <summary>
        /// Reads the image message from its first tag with no length prefix, unlike most readers in
        /// this file.
        /// </summary>
        internal void ReadImageArchive(ImpProtobuf impProtobuf)
        {
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0://we stop reading when we read an element with field Id 0
                        DoAfterReading();
                        return;
                    case 1:
                        _DrawableArchive.ReadDrawableArchive(impProtobuf);
                        break;
                    case 11://original_data
                        // Only the identifier of the original_data reference is kept; it is later
                        // used as the key into Numbers13Data.DataInfos.
                        TSPReference reference = TSPReference.Read(impProtobuf);
                        this._DataReferenceIdentifier = reference.identifier;
                        break;
                    case 3:
                        this._imageStyle = TSPReference.Read(impProtobuf);
                        break;
                    // These listed fields are consumed in the same way as unknown ones.
                    case 2:
                    case 4:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 12:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    class TSDImageFillArchive
    {
        public TSDImageFillArchive()
        {

        }
    }
    /// <summary>
    /// Media style record; only the media properties in field 11 are read, and the message is read
    /// from its first tag without a length prefix.
    /// </summary>
    class TSDMediaStyleArchive
    {

        internal TSDMediaStylePropertiesArchive _media_properties;

        internal TSDMediaStyleArchive()
        {

        }
        internal void Read(ImpProtobuf impProtobuf)
        {
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0://we stop reading when we read an element with field Id 0
                        return;
                    case 11://media_properties
                        _media_properties = new TSDMediaStylePropertiesArchive();
                        _media_properties.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    class TSDMediaStylePropertiesArchive
    {
        /// <summary>
        /// Defaults to 1 so that media properties without field 2 count as fully opaque.
        /// </summary>
        internal float opacity = 1;
        internal TSDMediaStylePropertiesArchive()//constructor
        {

        }
        internal void Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 2:
                        opacity = impProtobuf.ReadFloat();
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Path source: two flip flags, an optional Bezier source from field 5, and two strings from
    /// fields 9 and 10.
    /// </summary>
    class TSDPathSourceArchive
    {
        internal bool horizontalFlip;
        internal bool verticalFlip;
        internal TSDBezierPathSourceArchive bezier_path_source;
        internal string localizationKey;
        internal string userDefinedName;
        internal void ReadPathSourceArchive(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        horizontalFlip = impProtobuf.ReadBool();
                        break;
                    case 2:
                        verticalFlip = impProtobuf.ReadBool();
                        break;
                    case 5:
                        bezier_path_source = new TSDBezierPathSourceArchive();
                        bezier_path_source.ReadGeometryArchive(impProtobuf);
                        break;
                    case 9:
                        localizationKey = impProtobuf.ReadString();
                        break;
                    case 10:
                        userDefinedName = impProtobuf.ReadString();
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Shape record: the drawable part from field 1 is kept in _super, the style as a reference
    /// from field 2, the path source from field 3, and a float from field 6.
    /// </summary>
    class TSDShapeArchive
    {
        internal TSDDrawableArchive _super;
        internal TSPReference style;
        internal TSDPathSourceArchive pathsource;
        internal float strokePatternOffsetDistance;

        internal void Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0://we stop reading when we read an element with field Id 0
                        return;
                    case 1:
                        TSDDrawableArchive fa;
                        fa = new TSDDrawableArchive();
                        fa.ReadDrawableArchive(impProtobuf);
                        _super = fa;
                        break;
                    case 2:
                        style = TSPReference.Read(impProtobuf);
                        break;
                    case 3:
                        TSDPathSourceArchive pathSource = new TSDPathSourceArchive();
                        pathSource.ReadPathSourceArchive(impProtobuf);
                        this.pathsource = pathSource;
                        break;
                    case 6:
                        strokePatternOffsetDistance = impProtobuf.ReadFloat();
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Shape style record; only the nested shape properties in field 11 are read.
    /// </summary>
    class TSDShapeStyleArchive
    {
        internal TSDShapeStylePropertiesArchive shape_properties;
        internal void Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 11:
                        shape_properties = new TSDShapeStylePropertiesArchive();
                        shape_properties.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Holds fill, stroke and opacity from fields 1 to 3; opacity stays 0 when field 3 is absent,
    /// unlike the default of 1 in the media properties.
    /// </summary>
    class TSDShapeStylePropertiesArchive
    {
        internal TSDFillArchive fill;
        internal TSDStrokeArchive stroke;
        internal float opacity;

        internal void Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        var f = new TSDFillArchive(impProtobuf);
                        f.Read(impProtobuf);
                        fill = f;
                        break;
                    case 2:
                        stroke = TSDStrokeArchive.Read(impProtobuf);
                        break;
                    case 3:
                        opacity = impProtobuf.ReadFloat();
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Stroke color, width and dash pattern, with a mapping to a worksheet cell border type.
    /// </summary>
    class TSDStrokeArchive
    {
        /// <summary>
        /// With these defaults, a stroke message that has no width and no pattern maps to Thin,
        /// through Type 1 and weight 1.
        /// </summary>
        internal double weightRead = 1d;
        internal System.Drawing.Color Color;
        internal int Type = 1;
        internal DoubleArrayList Patterns;

        /// <summary>
        /// Type 0 gives Dotted when the first pattern value is below 2 and Dashed otherwise,
        /// including when no pattern was read. Type 1 picks by width with upper bounds 0.5, 1 and
        /// 2, so 0.75 gives Thin, 1.5 gives Medium and anything above 2 gives Thick. Any other type
        /// gives None.
        /// </summary>
        internal CellBorderType ToCellBorder()
        {
            switch (this.Type)
            {
                case 0:
                    // Patterns is created only when a value is added, so when it is non-null it
                    // holds at least one entry and index 0 is valid.
                    if (Patterns != null && Patterns[0] < 2)
                        return CellBorderType.Dotted;
                    return CellBorderType.Dashed;
                case 1:
                    if (weightRead <= 0.5)
                        return CellBorderType.Hair;
                    if (weightRead <= 1)
                        return CellBorderType.Thin;
                    if (weightRead <= 2)
                        return CellBorderType.Medium;
                    return CellBorderType.Thick;
                case 2:
                default:
                    break;
            }
            return CellBorderType.None;
        }

        internal static TSDStrokeArchive Read(ImpProtobuf impProtobuf)
        {
            TSDStrokeArchive stroke = new TSDStrokeArchive();
            stroke.ReadTSDStrokeArchive(impProtobuf);
            return stroke;
        }

        void ReadTSDStrokeArchive(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        Color = StyleArchive.ReadTSPColor(impProtobuf);
                        break;
                    case 2:
                        // The width is read as a float and widened to double for the comparisons
                        // in ToCellBorder.
                        weightRead = impProtobuf.ReadFloat();
                        break;
                    case 6:
                        ReadTSDStrokePatternArchive(impProtobuf);
                        break;
                    case 9:
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
        /// <summary>
        /// Nested pattern message: field 1 sets Type, and each field 4 appends one value to
        /// Patterns in stream order.
        /// </summary>
        internal void ReadTSDStrokePatternArchive(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        Type = impProtobuf.ReadEnum();
                        break;
                    case 4:
                        if (Patterns == null) Patterns = new DoubleArrayList(4, 4);
                        Patterns.Add(impProtobuf.ReadFloat());
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
}
