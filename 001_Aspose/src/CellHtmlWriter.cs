/// <summary>
/// Turns the cells of one worksheet row into HTML table-cell markup by overriding the rendering
/// hooks of CellWriterBase. RenderCell is the main path: it gets the cell's style string from
/// BuildCellStyle and its opening tag from WriteCellAttributes, then writes the content, which may
/// be shrink-scaled or offset text, a checkbox, a data bar or a link. Cells without an anchor cell
/// go to RenderPlainCell instead. RenderCellWithShapes writes the shapes inside an outer cell and
/// then calls RenderCell with nested set to true for the inner content. RenderImageCell writes a
/// picture held in a rich value, either inline as base64 or through the stream provider.
/// ResolveCellBorders prunes RowCells and swaps in border-stripped style copies so neighbouring
/// cells do not both draw a shared edge. BuildCellStyle changes shared state in WorksheetContext
/// and on the cell, such as Offset, the writer ids and the Suppress border flags.
/// </summary>
internal sealed class CellHtmlWriter : CellWriterBase {
    internal CellHtmlWriter(ExportContext6 context, SheetHtmlExporter exporter, Aspose.Cells.Row row, int rowIndex, Aspose.Cells.HtmlSaveOptions saveOptions, int startColumn) : base(context, exporter, row, rowIndex, saveOptions, startColumn) {
    }

    /// <summary>
    /// Writes the whole markup for a cell that has an anchor cell, in this order: opening tag and
    /// attributes, header, style, optional tooltip and in-place comment, '&gt;', an optional
    /// wrapper, an optional link start, the content, extras, an optional sheet-end comment, and
    /// then closing strings in reverse order. The nested flag is passed through to BuildCellStyle
    /// and WriteCellAttributes. RenderCellWithShapes calls this with nested set to true.
    /// </summary>
    protected override string RenderCell(HtmlCell cell, bool nested) {
        // With no anchor cell there is no value to render, so only the plain cell shell is
        // written.
        if (cell.AnchorCell == null) {
            return RenderPlainCell(cell, nested);
        }

        System.Text.StringBuilder html = new System.Text.StringBuilder(150);
        // The style string is built first but is appended only after WriteCellHeader, further
        // down. BuildCellStyle also changes shared counters and the cell's border flags.
        string style = BuildCellStyle(cell, nested, false);
        WriteCellAttributes(html, cell, true, nested);
        float textWidth;
        // A checkbox is drawn only when the display style asks for one and the value is null or a
        // bool. Any other value type falls through to normal text rendering. BuildCellStyle
        // repeats the same test for its alignment fragment.
        bool isCheckBox = cell.AnchorCell != null && cell.AnchorCell.GetDisplayStyle().IsCheckBox && (cell.AnchorCell.Value == null || cell.AnchorCell.Value is bool);
        bool shrunk;
        int contentWidth;
        System.Text.StringBuilder content;
        string text;
        bool needsWrapper;
        string built;
        text = string.Empty;
        shrunk = false;
        Aspose.Cells.Cell anchor = cell.AnchorCell;
        int width = cell.VisibleWidth;
        contentWidth = 0;
        // The wrapper starts out needed when the content is wider than the visible area. For
        // example, MaxContentWidth 120 against VisibleWidth 80 gives true. Shrink-to-fit, a centre
        // offset or a marker in the built text can also turn it on later.
        needsWrapper = (cell.MaxContentWidth > cell.VisibleWidth);
        content = null;
        // Checkboxes and cells with no wrapped text skip this block. In that case text stays empty
        // and contentWidth stays 0, so the width-based tooltip test below cannot pass.
        if (!isCheckBox && cell.WrappedText != null) {
            text = cell.WrappedText;
            content = new System.Text.StringBuilder(text.Length + 50);
            // Shrink-to-fit applies only when wrapping is off, and only when the measured text is
            // wider than the cell's positive TextWidth.
            if ((cell.CellStyle.ShrinkToFit && !cell.CellStyle.IsTextWrapped)) {
                textWidth = Measurements.MeasureText(cell.CellStyle, cell.WrappedText);
                if ((textWidth > cell.TextWidth && cell.TextWidth > 0f)) {
                    // Because of the test above, measured text is always wider than TextWidth,
                    // which is positive, so the scale is below 1 and there is no division by zero.
                    // Wide cells keep an 8-unit margin: TextWidth 100 and measured 184 give 92/184
                    // = 0.5. Narrow cells shrink further: TextWidth 40 and measured 80 give
                    // 40/80*0.7 = 0.35.
                    float scale = (cell.TextWidth > 50f) ? ((cell.TextWidth - 8f) / textWidth) : (cell.TextWidth / textWidth * 0.7f);
                    anchor.ResetLayout();
                    content.Append(StringTable.Get(-301260701));
                    content.Append(StringTable.Get(-301400282));
                    // The cell name is written as a class value only when class names are not
                    // suppressed. The name is also added to the shared StyleNames collection of
                    // the worksheet context.
                    if (!Measurements.SuppressClassNames) {
                        content.Append(StringTable.Get(-301260366));
                        content.Append(cell.GetCellName());
                        content.Append('\'');
                        WorksheetContext.StyleNames.Add(cell.GetCellName());
                    }
                    content.Append(StringTable.Get(-301260382));
                    // The scale is written with two decimals, followed by the visible width
                    // converted to points at the current DPI.
                    content.Append(NumberFormatter.FormatDecimals((double) scale, 2));
                    content.Append(StringTable.Get(-301260413));
                    content.Append(NumberFormatter.Format(UnitConverter3.ScaleToPoints(((double) (width)), ((double) (UnitConverter3.GetDpi())))));
                    content.Append(StringTable.Get(-301203691));
                    // Setting shrunk makes the code after the content append two extra closing
                    // strings, one for each element opened here. The wrapper is forced as well.
                    shrunk = true;
                    needsWrapper = true;
                }
            }
            // A non-zero CenterOffset opens one more element sized by its absolute value, so -12
            // and 12 both write 12. The matching close is appended after the font tags.
            if (cell.CenterOffset != 0) {
                content.Append(StringTable.Get(-301260321));
                content.Append(System.Math.Abs(cell.CenterOffset));
                content.Append(StringTable.Get(-301257774));
                needsWrapper = true;
            }
            // Called with true before the content and with false after it, so the font tags
            // bracket the text.
            WriteFontTags(content, cell.CellStyle.GetFont(), true);
            // A zero-width cell gets its text encoded directly, and contentWidth stays 0. A
            // negative width writes no text at all.
            if ((width == 0)) {
                content.Append(CssValueFormatter.EncodeCellText(text, cell, ExportOptions.ParseHtmlTagInCell, ExportSettings.EncodedEntities, Measurements, ExportOptions.EncodeEntityAsCode));
            }
            else if ((width > 0)) {
                if (anchor.IsRichText()) {
                    WriteRichText(cell, content);
                }
                else {
                    WritePlainText(cell, content);
                }
                // contentWidth is set only for visible cells. It feeds the tooltip decision below.
                contentWidth = cell.MaxContentWidth;
            }
            WriteFontTags(content, cell.CellStyle.GetFont(), false);
            if ((cell.CenterOffset != 0)) {
                content.Append(StringTable.Get(-301211322));
            }
            if (shrunk) {
                content.Append(StringTable.Get(-301211322));
                content.Append(StringTable.Get(-301211322));
            }
            // If the builder produced anything other than the bare text, the markup replaces the
            // text. If the result is unchanged, the original text is kept.
            built = content.ToString();
            if ((built != text)) {
                text = built;
                // A specific marker in the built markup also forces the wrapper element.
                if ((built.Contains(StringTable.Get(-301382549)))) {
                    needsWrapper = true;
                }
            }

            content = null;
        }
        bool rightAligned = cell.IsRightAlignedText();
        bool isTinyRow = cell.IsTinyRow();
        WriteCellHeader(html, cell, style);
        if (!string.IsNullOrEmpty(style)) {
            html.Append(style);
        }
        // A tooltip with the HTML-encoded display text is added in two cases. The first is when
        // content overflows the visible width and a marker appears after the first character of
        // the style or the text; a match at index 0 does not count. The second is when the cell is
        // flagged as truncated.
        if (ExportOptions.AddTooltipText) {
            if ((((contentWidth > width) 
                && (((style.IndexOf(StringTable.Get(-301260481)) > 0) || (text.IndexOf(StringTable.Get(-301260504)) > 0)))) || cell.IsTruncated)) {
                html.Append(StringTable.Get(-301258367));
                html.Append(System.Net.WebUtility.HtmlEncode(cell.DisplayText));
                html.Append('\'');
            }
        }
        // In-place comments go inside the opening tag before '>'. Sheet-end comments are written
        // after the content further down.
        if (ExportOptions.ExportCommentsType == Aspose.Cells.PrintCommentsType.PrintInPlace) {
            WriteComment(html, cell);
        }
        html.Append('>');
        // DecorateText runs on the final text markup, so its result is what the wrapper check
        // scans and what gets written.
        text = DecorateText(cell, text);
        // The wrapper element is opened under the same condition that closes it near the end of
        // the method. The two tests must stay identical or the tags will not balance.
        if (((rightAligned && needsWrapper) 
                    || isTinyRow)) {
            html.Append(StringTable.Get(-301260523));
            if (rightAligned) {
                html.Append(StringTable.Get(-301260422));
            }
            if (isTinyRow) {
                if (rightAligned) {
                    // The ';' separates the two style fragments only when both the right-aligned
                    // and tiny-row parts are present.
                    html.Append(';');
                }
                html.Append(StringTable.Get(-301260440));
                if (!text.Contains(StringTable.Get(-301260452))) {
                    html.Append(StringTable.Get(-301260474));
                    // An extra fragment is added when the wrapped text is null or only whitespace.
                    if (((cell.WrappedText == null) || (cell.WrappedText.Trim().Length == 0))) {
                        html.Append(StringTable.Get(-301257363));
                    }
                }
            }
            html.Append(StringTable.Get(-301210612));
        }
        bool linkOpened = false;
        // linkOpened records whether WriteLinkStart actually opened an element, so the matching
        // close is written only in that case. HasLinkOrImage is checked again later for a second
        // closing string.
        if (cell.HasLinkOrImage()) {
            linkOpened = WriteLinkStart(html, cell);
        }
        // For a checkbox, the HTML-encoded wrapped text goes into an attribute. A true value adds
        // one more string, while false or null leaves it out. The test at the top guarantees the
        // value is a bool whenever it is not null, so the cast does not fail.
        if (isCheckBox) {
            html.Append(StringTable.Get(-301259090));
            html.Append(System.Net.WebUtility.HtmlEncode(cell.WrappedText));
            html.Append('\'');
            if (cell.AnchorCell.Value != null) {
                if (((bool) (cell.AnchorCell.Value))) {
                    html.Append(StringTable.Get(-301259135));
                }
            }
            html.Append('>');
        }
        else {
            // A data bar replaces the text entirely. The text is written only when there is no
            // bar.
            if (cell.DataBar != null) {
                WriteDataBar(html, cell);
            }
            else {
                html.Append(text);
            }
        }
        WriteCellExtras(html, cell);
        if ((ExportOptions.ExportCommentsType == Aspose.Cells.PrintCommentsType.PrintSheetEnd)) {
            WriteComment(html, cell);
        }
        if (linkOpened) {
            html.Append(StringTable.Get(-301257777));
        }
        if (cell.HasLinkOrImage()) {
            html.Append(StringTable.Get(-301258644));
        }
        if (((rightAligned && needsWrapper) 
                    || isTinyRow)) {
            // The wrapper is closed first, then the cell itself.
            html.Append(StringTable.Get(-301211322));
        }
        html.Append(StringTable.Get(-301211322));
        return html.ToString();
    }

    /// <summary>
    /// Writes a cell whose anchor value is a rich value carrying image bytes. It returns null when
    /// there is no anchor cell, the value is some other kind, or the byte array is null or empty.
    /// </summary>
    protected override string RenderImageCell(HtmlCell cell) {
        if (((cell.AnchorCell == null) 
                    || (cell.AnchorCell.ValueData.Kind != ValueKind5.RichValue))) {
            return null;
        }

        Aspose.Cells.CellRichValue richValue = ((Aspose.Cells.CellRichValue)(cell.AnchorCell.ValueData.RawValue));
        byte[] imageData = richValue.Image;
        if (((imageData == null) 
                    || (imageData.Length == 0))) {
            return null;
        }

        // The bytes are decoded with System.Drawing to get the pixel size and, on the stream path,
        // to re-encode the image.
        System.IO.MemoryStream imageStream = new System.IO.MemoryStream(imageData);
        System.Drawing.Image image = null;
        try {
        image = System.Drawing.Image.FromStream(imageStream);
        Aspose.Cells.HtmlSaveOptions saveOptions = ExportSettings.SaveOptions;
        string source = string.Empty;
        // The target box is the visible width minus 1 by the content height in pixels minus 1.
        int imageWidth = cell.VisibleWidth - 1;
        int imageHeight = UnitConverter3.PointsScaleToInt(cell.GetContentHeight(), ((double) (UnitConverter3.GetDpi())))-1;
        // The image is fitted into the box while keeping its aspect ratio. A 200x100 image (ratio
        // 0.5) in a 99x59 box gives scaledHeight 49 and scaledWidth 118. The height fits, but 118
        // > 99, so the height becomes 49 and the result is 99x49. A 100x200 image (ratio 2) gives
        // scaledHeight 198 > 59, so the width becomes 29 and the result is 29x59.
        float ratio = ((float) (image.Height)) / ((float) (image.Width));
        int scaledHeight = ((int) ((imageWidth * ratio)));
        int scaledWidth = ((int) ((imageHeight / ratio)));
        if ((scaledHeight - imageHeight > 0)) {
            imageWidth = scaledWidth;
        }
        else if ((scaledWidth > imageWidth)) {
            imageHeight = scaledHeight;
        }
        // The base64 path embeds the original bytes unchanged, because the stream length equals
        // the array length. The other path re-encodes the decoded image in the configured image
        // type.
        if (saveOptions.ExportImagesAsBase64) {
            source = System.Convert.ToBase64String(imageData, 0, ((int) (imageStream.Length)));
        }
        else {
            Aspose.Cells.StreamProviderOptions streamOptions = new Aspose.Cells.StreamProviderOptions();
            // The stream is kept open after InitStream so that image.Save can write to it.
            // CloseStream in the finally block releases it even if GetResourceUrl or Save throws.
            streamOptions.KeepStreamOpen = true;
            // The resource name joins a fixed prefix, the rich value Id and a string derived from
            // the configured image type. GetResourcePath then maps that name to the file name, and
            // source is replaced by the provider's URL.
            source = (StringTable.Get(-301258010) + (richValue.Id.ToString() + (StringTable.Get(-301356944) + CssValueFormatter.GetImageMimeType(saveOptions.ImageOptions.ImageType))));
            streamOptions.FileName = ExportSettings.GetResourcePath(source);
            ExportSettings.StreamProvider.InitStream(streamOptions);
            try {
                source = ExportSettings.GetResourceUrl(streamOptions);
                System.Drawing.Imaging.ImageFormat format = ImageLoader.ToImageFormat(saveOptions.ImageOptions.ImageType);
                image.Save(streamOptions.GetStream(), format);
            }
            finally {
                ExportSettings.StreamProvider.CloseStream(streamOptions);
            }
        }

        System.Text.StringBuilder html = new System.Text.StringBuilder(128);
        // The image cell gets no class attribute and is never treated as nested.
        WriteCellAttributes(html, cell, false, false);
        // At most one vertical-alignment fragment is written. Any alignment other than Top, Center
        // or Bottom adds nothing.
        if ((cell.CellStyle.VerticalAlignment == Aspose.Cells.TextAlignmentType.Top)) {
            html.Append(StringTable.Get(-301264317));
        }
        if ((cell.CellStyle.VerticalAlignment == Aspose.Cells.TextAlignmentType.Center)) {
            html.Append(StringTable.Get(-301263967));
        }
        if ((cell.CellStyle.VerticalAlignment == Aspose.Cells.TextAlignmentType.Bottom)) {
            html.Append(StringTable.Get(-301263994));
        }
        html.Append('>');
        html.Append(StringTable.Get(-301258140));
        // The container element differs between HTML5 and older output.
        if (ExportSettings.IsHtml5()) {
            html.Append(StringTable.Get(-301263898));
        }
        else {
            html.Append(StringTable.Get(-301258168));
        }
        html.Append(StringTable.Get(-301207613));
        // Only Center and Right add a horizontal-alignment fragment. Other alignments keep the
        // default.
        if ((cell.CellStyle.HorizontalAlignment == Aspose.Cells.TextAlignmentType.Center)) {
            html.Append(StringTable.Get(-301257803));
        }
        else if ((cell.CellStyle.HorizontalAlignment == Aspose.Cells.TextAlignmentType.Right)) {
            html.Append(StringTable.Get(-301257833));
        }

        // When both width and image scaling are on, the container width is written as a ratio of
        // the visible width minus 1 to GetStreamLength. Otherwise a fixed pixel value is written.
        // In both cases the width uses VisibleWidth - 1, not the fitted imageWidth, while the
        // height uses the fitted imageHeight.
        bool scalable = (ExportOptions.WidthScalable && ExportOptions.ImageScalable);
        html.Append(StringTable.Get(-301203894));
        if (scalable) {
            html.Append(CssValueFormatter.FormatRatio((cell.VisibleWidth - 1), WorksheetContext.GetStreamLength()));
            html.Append(StringTable.Get(-301257742));
        }
        else {
            html.Append(EnumStringConverter.FormatInt((cell.VisibleWidth - 1)));
            html.Append(StringTable.Get(-301257757));
        }

        html.Append(EnumStringConverter.FormatInt(imageHeight));
        html.Append(StringTable.Get(-301257774));
        System.Text.StringBuilder imageTag = new System.Text.StringBuilder(128);
        // The image tag gets the fitted size and an id made from the same prefix as the resource
        // name plus the rich value Id.
        WriteImageTag(image, imageTag, source, (StringTable.Get(-301258010) + richValue.Id.ToString()), imageWidth, imageHeight);
        html.Append(imageTag.ToString());
        html.Append(StringTable.Get(-301257777));
        // Shapes are written from the last index to the first. RenderCellWithShapes uses the same
        // order.
        if (((cell.Shapes != null) && (cell.Shapes.Count > 0))) {
            for (int index = (cell.Shapes.Count - 1); index >= 0; index--) {
                ShapeAnchor shape = ((ShapeAnchor) (cell.Shapes[index]));
                WriteShape(html, shape, cell);
            }
        }

        html.Append(StringTable.Get(-301211322));
        return html.ToString();
        }
        finally {
            // The stream and image are released on every path once created. The early
            // null returns happen before either one is created.
            imageStream.Close();
            if (image != null) {
                image.Dispose();
            }
        }
    }

    /// <summary>
    /// Writes a cell that holds shapes. The outer cell takes the container style (isContainer
    /// true), then come the shapes in reverse order, then an inner element that contains the full
    /// nested RenderCell output. The buffer capacity is estimated as 100 per shape plus 100, and a
    /// null Shapes counts as zero, so the loop does not run.
    /// </summary>
    protected override string RenderCellWithShapes(HtmlCell cell) {
        System.Text.StringBuilder html;
        int index;
        int shapeCount = ((cell.Shapes == null) ? 0 : cell.Shapes.Count);
        html = new System.Text.StringBuilder(((100 * shapeCount) + 100));
        WriteCellAttributes(html, cell, false, false);
        string tagName;
        string style = BuildCellStyle(cell, false, true);
        html.Append(style);
        // When a cell uses data-bar alignment and also has an icon set, a bare '>' closes the tag.
        // Otherwise a longer fixed string is used. BuildCellStyle checks the same pair when
        // choosing text and vertical alignment.
        if ((cell.UsesDataBarAlignment 
                    && cell.HasIconSet)) {
            html.Append('>');
        }
        else {
            html.Append(StringTable.Get(-301214347));
        }

        ShapeAnchor shape;
        for (index = (shapeCount - 1); (index >= 0); index--) {
            shape = ((ShapeAnchor) (cell.Shapes[index]));
            WriteShape(html, shape, cell);
        }

        // UseDivTag chooses the inner element name. The same name is reused for the closing tag,
        // so opening and closing match.
        tagName = (ExportSettings.UseDivTag() ? StringTable.Get(-301351522) : StringTable.Get(-301351551));
        html.Append('<');
        html.Append(tagName);
        if (ExportSettings.IsHtml5()) {
            html.Append(StringTable.Get(-301214376));
        }
        else {
            html.Append(StringTable.Get(-301258063));
        }

        html.Append(StringTable.Get(-301263935));
        html.Append(StringTable.Get(-301400278));
        // The inner markup is a complete nested cell. For a cell with no anchor it comes from
        // RenderPlainCell.
        string inner = RenderCell(cell, true);
        html.Append(inner);
        html.Append(StringTable.Get(-301211322));
        html.Append(StringTable.Get(-301211322));
        html.Append(StringTable.Get(-301352406));
        html.Append(tagName);
        html.Append('>');
        html.Append(StringTable.Get(-301211322));
        return html.ToString();
    }

    /// <summary>
    /// Writes the start of the cell tag and its attributes, but not the closing '&gt;'. Callers
    /// append the style and '&gt;' after calling this.
    /// </summary>
    protected override void WriteCellAttributes(System.Text.StringBuilder html, HtmlCell cell, bool withClass, bool nested) {
        html.Append(StringTable.Get(-301203710));
        // The cell-name attribute is written only when the cell has a name, the configured
        // attribute name is not empty, and the cell is not nested. This keeps the inner copy of a
        // shape cell from repeating it.
        if (((cell.GetCellName() != null) 
                    && !(string.IsNullOrEmpty(ExportSettings.SaveOptions.CellNameAttribute) 
                    || nested))) {
            html.Append(' ');
            html.Append(ExportSettings.SaveOptions.CellNameAttribute);
            html.Append(StringTable.Get(-301257183));
            html.Append(cell.GetCellName());
            html.Append('\'');
        }

        // String values that contain right-to-left text get one direction attribute. Otherwise, a
        // right-to-left sheet gives non-nested cells another one. Nested cells on such a sheet get
        // no direction attribute unless their own text is right-to-left.
        if (((cell.ValueType == Aspose.Cells.CellValueType.IsString) 
                    && BidiUtil.ContainsRtlText(cell.DisplayText))) {
            html.Append(StringTable.Get(-301257192));
        }
        else if ((WorksheetContext.GetWorksheet().DisplayRightToLeft && !nested)) {
            html.Append(StringTable.Get(-301257095));
        }

        // The column span counts only visible columns, so hidden columns do not stretch the cell.
        if ((cell.VisibleColumnSpan > 1)) {
            html.Append(StringTable.Get(-301209653));
            html.Append(EnumStringConverter.FormatInt(cell.VisibleColumnSpan));
            html.Append('\'');
        }

        // A RowSpan above 1 triggers this attribute, but its value is the visible row span. When
        // hidden rows make the two differ and hidden rows are set to Hidden, the full RowSpan is
        // also written in a second attribute. For example, RowSpan 4 with one hidden row writes 3
        // and then 4.
        if ((cell.RowSpan > 1)) {
            html.Append(StringTable.Get(-301257112));
            html.Append(EnumStringConverter.FormatInt(cell.VisibleRowSpan));
            html.Append('\'');
            if (((cell.RowSpan != cell.VisibleRowSpan) 
                        && (ExportOptions.HiddenRowDisplayType == Aspose.Cells.HtmlHiddenRowDisplayType.Hidden))) {
                if (ExportSettings.IsHtml5()) {
                    html.Append(StringTable.Get(-301264099));
                }
                else {
                    html.Append(StringTable.Get(-301257121));
                }
                html.Append(EnumStringConverter.FormatInt(cell.RowSpan));
                html.Append('\'');
            }
        }

        // An explicit height attribute in pixels is written only for non-HTML5 output.
        // BuildCellStyle uses the same condition, without the HTML5 check, to write a CSS height.
        if (cell.NeedsOwnCell() && cell.RowSpan <= WorksheetContext.GetLastRow() + 1 && !ExportSettings.IsHtml5()) {
            double height = cell.GetAvailableHeight(false);
            html.Append(StringTable.Get(-301209623));
            html.Append(EnumStringConverter.FormatInt(Measurements.ToPixels(height)));
            html.Append('\'');
        }

        // A class of the form prefix + 'x' + index is written only when a class is requested, the
        // style index is not 15 or -1, and CSS is enabled. For example, prefix P and index 7 give
        // Px7. The index comes from GetStyleIndex, so it can differ from StyleIndex for nested or
        // icon-set cells.
        if (withClass 
                    && (((cell.StyleIndex != 15) 
                    && ((cell.StyleIndex != -1) && !ExportOptions.DisableCss)))) {
            int styleIndex = cell.GetStyleIndex(nested, cell.HasIconSet);
            html.Append(StringTable.Get(-301264123));
            html.Append(ExportOptions.CellCssPrefix);
            html.Append('x');
            html.Append(EnumStringConverter.FormatInt(styleIndex));
            html.Append('\'');
        }
        else {
            html.Append(StringTable.Get(-301264021));
        }

        if ((cell.CellStyle != null)) {
            if ((cell.CellStyle.HorizontalAlignment == Aspose.Cells.TextAlignmentType.CenterAcross)) {
                html.Append(StringTable.Get(-301257151));
            }
        }

        WriteCustomAttributes(html, cell);
        WriteLinkAttributes(html, cell);
        // A width attribute is added only outside HTML5, and only when the sheet has floating
        // objects or the cell has a shapes list.
        if ((HasFloatingObjects || (cell.Shapes != null))) {
            if (!ExportSettings.IsHtml5()) {
                int width = cell.VisibleWidth;
                html.Append(StringTable.Get(-301205169));
                html.Append(EnumStringConverter.FormatInt(width));
                html.Append('\'');
            }
        }

        // When coordinates are exported, the cell's range name is written as an attribute.
        if (ExportOptions.ExportCellCoordinate) {
            html.Append(StringTable.Get(-301256789));
            html.Append(cell.GetRangeName());
            html.Append('\'');
        }
    }

    /// <summary>
    /// Writes an empty cell: attributes, style and '&gt;'. A named-range anchor is written inside
    /// before the cell is closed, if the cell has one.
    /// </summary>
    protected override string RenderPlainCell(HtmlCell cell, bool nested) {
        System.Text.StringBuilder html = new System.Text.StringBuilder(50);
        string style = BuildCellStyle(cell, nested, false);
        WriteCellAttributes(html, cell, true, nested);
        html.Append(style);
        html.Append('>');
        if (cell.NamedRangeAnchor != null) {
            html.Append(StringTable.Get(-301254572));
            html.Append(cell.NamedRangeAnchor);
            html.Append(StringTable.Get(-301376888));
            html.Append(StringTable.Get(-301258644));
        }

        html.Append(StringTable.Get(-301211322));
        return html.ToString();
    }

    /// <summary>
    /// Builds the style attribute text for a cell, and may first write an id attribute in front of
    /// it. It also changes shared state: WorksheetContext.Offset, the writer id sequence, the
    /// shared StyleBuffer and the cell's Suppress border flags. Its output is appended right after
    /// WriteCellAttributes in every render path.
    /// </summary>
    protected override string BuildCellStyle(HtmlCell cell, bool nested, bool isContainer) {
        // Cells with a custom style get a larger starting capacity, since they gain more
        // fragments.
        System.Text.StringBuilder css = null;
        if (cell.HasCustomStyle) {
            css = new System.Text.StringBuilder(300)
            ;
        }
        else {
            css = new System.Text.StringBuilder(150);
        }

        double left;
        Aspose.Cells.BorderCollection borders;
        bool fixedShape;
        Aspose.Cells.BorderCollection rtlBorders;
        int width = cell.VisibleWidth;
        // A zero-width cell only increments the shared Offset counter. When ColumnSpan equals
        // VisibleColumnSpan while HiddenColumnCount is not 0, an id is taken from the writer and
        // the id sequence skips ColumnSpan - HiddenColumnCount positions. For example, 5 - 2 skips
        // 3.
        if ((width == 0)) {
            WorksheetContext.Offset = (WorksheetContext.Offset + 1);
        }
        else if (((cell.VisibleColumnSpan == cell.ColumnSpan) 
                    && (cell.HiddenColumnCount != 0))) {
            css.Append(StringTable.Get(-301256839));
            css.Append(WorksheetContext.Writer.NextId());
            css.Append('\'');
            WorksheetContext.Writer.Skip((cell.ColumnSpan - cell.HiddenColumnCount));
        }

        // start marks where the style part begins, so the trimming at the end can drop it without
        // losing the id attribute written above.
        int start = css.Length;
        css.Append(StringTable.Get(-301209608));
        // This is the inline counterpart of the class test in WriteCellAttributes, used when CSS
        // is disabled. The style is serialized into the shared buffer, decoded with the writer's
        // encoding, and stripped of two fixed substrings. The buffer length is then reset to 0 so
        // the next cell starts from an empty buffer.
        if (((cell.StyleIndex != 15) 
                    && ((cell.StyleIndex != -1) && ExportOptions.DisableCss))) {
            StyleSerializer.WriteStyle(StyleWriter, cell.CellStyle, -1);
            StyleWriter.Flush();
            StyleBuffer.Position = 0;
            string inlineStyle = StyleWriter.Output.Encoding.GetString(StyleBuffer.ToArray());
            inlineStyle = inlineStyle.Replace(StringTable.Get(-301373166), string.Empty).Replace(StringTable.Get(-301356183), string.Empty);
            StyleBuffer.SetLength(0);
            css.Append(inlineStyle);
        }

        if (cell.HasHyperlinkUnderline) {
            css.Append(StringTable.Get(-301256853));
        }

        if ((cell.IsSpanned 
                    || (nested && cell.UsesDataBarAlignment))) {
            css.Append(StringTable.Get(-301256873));
        }

        if (!ExportSettings.IsHtml5()) {
            if (((cell.ColumnSpan > 1) && !(cell.IsInMergedArea()))) {
                css.Append(StringTable.Get(-301209996));
            }

            if (cell.HasCustomStyle) {
                css.Append(StringTable.Get(-301257538));
            }
        }

        // A positioning fragment is added for columns in the range [Offsets[1] - Offsets[3],
        // Offsets[1]). With Offsets[1] = 5 and Offsets[3] = 2, that is columns 3 and 4. The left
        // value is the sum of the widths of columns 0 to ColumnIndex-1 in pixels, plus
        // ImageCounter when headings are exported, converted to points. It is followed by the
        // column index plus 1.
        if (((WorksheetContext.Offsets != null) 
                    && ((WorksheetContext.Offsets[3] > 0) 
                    && ((cell.ColumnIndex < WorksheetContext.Offsets[1]) 
                    && (cell.ColumnIndex >= (WorksheetContext.Offsets[1] - WorksheetContext.Offsets[3])))))) {
            css.Append(StringTable.Get(-301257588));
            left = 0;
            if ((cell.ColumnIndex > 0)) {
                left = WorksheetContext.GetWorksheet().Cells.ColumnStore.GetWidthSum(0, (cell.ColumnIndex - 1));
                left = ColumnWidthConverter.ToPixels(left, WorksheetContext.GetWorksheet().Worksheets);
            }

            if (ExportOptions.ExportRowColumnHeadings) {
                left = (left + WorksheetContext.ImageCounter);
            }

            left = DrawingUtils.PixelsToPointsDouble(left);
            css.Append(NumberFormatter.Format(left));
            css.Append(StringTable.Get(-301209792));
            css.Append((cell.ColumnIndex + 1));
            css.Append(';');
        }

        fixedShape = false;
        bool rightToLeft = WorksheetContext.GetWorksheet().DisplayRightToLeft;
        // Non-nested cells resolve borders here. Nested inner cells take the else branch, which
        // mostly handles fixed shapes and a few border fragments.
        if (!nested) {
            // This fixed fragment is added for a rendered data bar (unless data-bar alignment is
            // used without a bar) or for any diagonal border.
            if (((cell.IsDataBarRendered 
                            && (!(cell.UsesDataBarAlignment) || (cell.DataBar != null)))
                            || ((cell.CellStyle.HasBorders)
                                && ((cell.CellStyle.Borders[Aspose.Cells.BorderType.DiagonalUp].LineStyle != Aspose.Cells.CellBorderType.None)
                                || (cell.CellStyle.Borders[Aspose.Cells.BorderType.DiagonalDown].LineStyle != Aspose.Cells.CellBorderType.None)))))
            {
                css.Append(StringTable.Get(-301257514));
            }
            
            // A cell with shapes has its text aligned left, unless it uses data-bar alignment
            // together with an icon set, in which case it keeps its own alignment.
            if (cell.HasShapes()) {
                if (cell.UsesDataBarAlignment && cell.HasIconSet) {
                    css.Append(CssValueFormatter.GetTextAlignCss(cell.CellStyle.HorizontalAlignment));
                    css.Append(';');
                }
                else {
                    css.Append(CssValueFormatter.GetTextAlignCss(Aspose.Cells.TextAlignmentType.Left));
                    css.Append(';');
                }
            }

            // A right-border override is written only for visible cells. Without an override, a
            // spanning cell with a right border gets a fixed fragment instead. The bottom border
            // below follows the same pattern, using the row span.
            if (cell.RightBorderOverride != null && cell.VisibleWidth > 0) {
                WriteBorder(css, cell.RightBorderOverride, Aspose.Cells.BorderType.RightBorder);
            }
            else if (cell.ColumnSpan > 1 && cell.CellStyle != null 
                && cell.CellStyle.HasBorders 
                && cell.CellStyle.Borders[Aspose.Cells.BorderType.RightBorder].LineStyle != Aspose.Cells.CellBorderType.None) {
                css.Append(StringTable.Get(-301257692));
            }

            if (cell.BottomBorderOverride != null) {      
                WriteBorder(css, cell.BottomBorderOverride, Aspose.Cells.BorderType.BottomBorder);
            }
            else if (cell.RowSpan > 1 && cell.CellStyle != null && cell.CellStyle.HasBorders 
                && cell.CellStyle.Borders[Aspose.Cells.BorderType.BottomBorder].LineStyle != Aspose.Cells.CellBorderType.None) {
                css.Append(StringTable.Get(-301257725));
            }

            if (cell.CellStyle.HasBorders) {
                borders = cell.CellStyle.GetBorders();
                Aspose.Cells.Border topBorder = borders[Aspose.Cells.BorderType.TopBorder];
                // The pending list is scanned from the end for the first item in the same column
                // that has a merged area and no bottom-border override. If that area covers more
                // than one row and ends on the row just above CurrentRow, the top border is
                // written here and flagged as suppressed. For example, rows 3 to 5 merged with
                // CurrentRow 6 qualifies. The loop stops at that first match either way.
                if (((topBorder.LineStyle != Aspose.Cells.CellBorderType.None) 
                            && (WorksheetContext.GetWorksheet().Cells.MergedAreas.Count > 0))) {
                    for (int pendingIndex = WorksheetContext.PendingItems.Count - 1; (pendingIndex >= 0); pendingIndex--) {
                        HtmlCell pending = WorksheetContext.PendingItems[pendingIndex];
                        if (((pending.ColumnIndex == cell.ColumnIndex) 
                                    && ((pending.MergedArea != null) 
                                    && (pending.BottomBorderOverride == null)))) {
                            Aspose.Cells.CellArea area = pending.MergedArea.Area;
                            if (((area.EndRow - area.StartRow) <= 0 
                                        || ((area.EndRow + 1) != CurrentRow))) {
                                break;
                            }
                            WriteBorder(css, topBorder, Aspose.Cells.BorderType.TopBorder);
                            cell.SuppressTopBorder = true;
                            break;
                        }
                    }
                }

                // For a container cell in a merged area without a right-border override, both side
                // borders are written, swapped on a right-to-left sheet, and marked as suppressed
                // for the later pass.
                if ((isContainer 
                            && ((cell.RightBorderOverride == null) && cell.HasMergedArea()))) {
                    Aspose.Cells.Border rightBorder = borders[Aspose.Cells.BorderType.RightBorder];
                    if ((rightBorder.LineStyle != Aspose.Cells.CellBorderType.None)) {
                        WriteBorder(css, rightBorder, (rightToLeft ? Aspose.Cells.BorderType.LeftBorder : Aspose.Cells.BorderType.RightBorder));
                        cell.SuppressRightBorder = true;
                    }

                    Aspose.Cells.Border leftBorder = borders[Aspose.Cells.BorderType.LeftBorder];
                    if ((leftBorder.LineStyle != Aspose.Cells.CellBorderType.None)) {
                        WriteBorder(css, leftBorder, (rightToLeft ? Aspose.Cells.BorderType.RightBorder : Aspose.Cells.BorderType.LeftBorder));
                        cell.SuppressLeftBorder = true;
                    }
                }
                else if ((!(isContainer) 
                            && rightToLeft)) {
                    if (!borders[Aspose.Cells.BorderType.LeftBorder].IsEquivalentTo(borders[Aspose.Cells.BorderType.RightBorder])) {
                        Aspose.Cells.Border mirroredRight = borders[Aspose.Cells.BorderType.RightBorder];
                        Aspose.Cells.Border mirroredLeft = borders[Aspose.Cells.BorderType.LeftBorder];
                        if ((mirroredRight.LineStyle != Aspose.Cells.CellBorderType.None)) {
                            WriteBorder(css, mirroredRight, Aspose.Cells.BorderType.LeftBorder);
                            cell.SuppressRightBorder = true;
                            if ((mirroredLeft.LineStyle == Aspose.Cells.CellBorderType.None)) {
                                css.Append(StringTable.Get(-301257692));
                            }
                        }

                        if ((mirroredLeft.LineStyle != Aspose.Cells.CellBorderType.None)) {
                            WriteBorder(css, mirroredLeft, Aspose.Cells.BorderType.RightBorder);
                            cell.SuppressLeftBorder = true;
                            if ((mirroredRight.LineStyle == Aspose.Cells.CellBorderType.None)) {
                                css.Append(StringTable.Get(-301257623));
                            }
                        }
                    }
                }
                else if ((cell.VisibleWidth == 0)) {
                    css.Append(StringTable.Get(-301257646));
                }
            }
        }
        else {
            ShapeAnchor shape;
            Aspose.Cells.Border rightBorder;
            Aspose.Cells.Border leftBorder;
            // Only the first fixed-position shape counts: it adds a fragment and sets fixedShape.
            // For left-aligned cells it also writes a width in points, computed from bounds[2] + 1
            // of that shape. Other alignments stop right after the first fragment.
            if (((cell.StyleIndex != 15) 
                        && ((cell.StyleIndex != -1) 
                        && (cell.Shapes != null)))) {
                for (int shapeIndex = 0
                ; (shapeIndex < cell.Shapes.Count); shapeIndex++) {
                    shape = ((ShapeAnchor) (cell.Shapes[shapeIndex]));
                    if (shape.IsFixedPosition) {
                        css.Append(StringTable.Get(-301257657));
                        fixedShape = true;
                        if ((cell.CellStyle.HorizontalAlignment != Aspose.Cells.TextAlignmentType.Left)) {
                            break;
                        }

                        css.Append(StringTable.Get(-301257321));
                        int[] bounds = shape.GetBounds(CurrentRow, cell, ((CellWriterBase) (this)));
                        css.Append(NumberFormatter.Format(UnitConverter3.ScaleToPoints(((double)(bounds[2] + 1)), ((double) (UnitConverter3.GetDpi())))));
                        css.Append(StringTable.Get(-301351719));
                        break;
                    }
                }
            }

            // Nested, non-container cells in a merged area only get fixed side fragments. The
            // nested right-to-left case below mirrors borders like the non-nested branch, but
            // without the extra empty-side fragments.
            if ((!(isContainer) 
                        && ((((cell.RightBorderOverride == null) 
                        && cell.HasMergedArea())) 
                        && cell.CellStyle.HasBorders))) {
                Aspose.Cells.BorderCollection cellBorders = cell.CellStyle.GetBorders();
                if ((cellBorders[Aspose.Cells.BorderType.RightBorder].LineStyle != Aspose.Cells.CellBorderType.None)) {
                    css.Append(StringTable.Get(-301257692));
                }

                if ((cellBorders[Aspose.Cells.BorderType.LeftBorder].LineStyle != Aspose.Cells.CellBorderType.None)) {
                    css.Append(StringTable.Get(-301257221));
                }
            }
            else if ((!(isContainer) 
                        && rightToLeft)) {
                rtlBorders = cell.CellStyle.GetBorders();
                if (((rtlBorders != null) 
                            && !(rtlBorders[Aspose.Cells.BorderType.LeftBorder].IsEquivalentTo(rtlBorders[Aspose.Cells.BorderType.RightBorder])))) {
                    rightBorder = rtlBorders[Aspose.Cells.BorderType.RightBorder];
                    if ((rightBorder.LineStyle != Aspose.Cells.CellBorderType.None)) {
                        WriteBorder(css, rightBorder, Aspose.Cells.BorderType.LeftBorder);
                        cell.SuppressRightBorder = true;
                    }

                    leftBorder = rtlBorders[Aspose.Cells.BorderType.LeftBorder];
                    if ((leftBorder.LineStyle != Aspose.Cells.CellBorderType.None)) {
                        WriteBorder(css, leftBorder, Aspose.Cells.BorderType.RightBorder);
                        cell.SuppressLeftBorder = true;
                    }
                }
            }
        }

        // The height is the content height for cells that need their own cell within the sheet's
        // row range. Otherwise, cells with a custom style and no rendered data bar get the row
        // height.
        if (cell.NeedsOwnCell() && cell.RowSpan <= WorksheetContext.GetLastRow() + 1) {
            css.Append(StringTable.Get(-301209639));
            css.Append(EnumStringConverter.FormatDouble(cell.GetContentHeight()));
            css.Append(StringTable.Get(-301351719));
        }
        else if ((cell.HasCustomStyle && !cell.IsDataBarRendered)) {
            css.Append(StringTable.Get(-301209639));
            css.Append(EnumStringConverter.FormatDouble(cell.GetRowHeight()));
            css.Append(StringTable.Get(-301351719));
        }

        // A zero-width cell gets a fixed fragment, plus another one when OverflowColumns marks its
        // column as true. Any other cell gets its width in points.
        if (width == 0) {
            css.Append(StringTable.Get(-301257245));
            if (WorksheetContext.OverflowColumns.ContainsKey(cell.ColumnIndex)
                         && ((bool) (WorksheetContext.OverflowColumns[cell.ColumnIndex]))) {
                css.Append(StringTable.Get(-301257252));
            }
        }
        else {
            css.Append(StringTable.Get(-301203894));
            css.Append(EnumStringConverter.FormatDouble(Measurements.ToPoints(width)));
            css.Append(StringTable.Get(-301351719));
        }

        // A checkbox with General alignment gets an explicit text-align, using the same checkbox
        // test as RenderCell.
        if (cell.AnchorCell != null
                        && cell.AnchorCell.GetDisplayStyle().IsCheckBox
            && (cell.AnchorCell.Value == null || cell.AnchorCell.Value is bool)
            && cell.CellStyle.HorizontalAlignment == Aspose.Cells.TextAlignmentType.General) {
            css.Append(CssValueFormatter.GetTextAlignCss(cell.CellStyle.HorizontalAlignment));
            css.Append(';');
        }

        // Custom-style cells always get WriteCustomStyle. Other styled, non-nested cells get it
        // only when they have a fixed-position shape, or when they have no shapes list but do have
        // a data bar. A shapes list with no fixed shape skips the data-bar check.
        if (cell.HasCustomStyle) {
            WriteCustomStyle(cell, css, nested, fixedShape);
        }
        else if ((!nested 
                    && ((cell.StyleIndex != 15) 
                    && (cell.StyleIndex != -1)))) {
            if ((cell.Shapes != null)) {
                for (int shapeIndex = 0; (shapeIndex < cell.Shapes.Count); shapeIndex++) {
                    if (((ShapeAnchor) (cell.Shapes[shapeIndex])).IsFixedPosition) {
                        WriteCustomStyle(cell, css, nested, fixedShape);
                        break;
                    }
                }
            }
            else if ((cell.DataBar != null)) {
                WriteCustomStyle(cell, css, nested, fixedShape);
            }
        }

        // WriteBackground is the first operand, so it is called for every cell. The fallback
        // applies only when it returns false and the fill has a zero foreground colour that was
        // not modified. In that case, no pattern (or an unapplied solid fill) gets a fixed
        // background, and any other non-solid pattern gets the style colours.
        if ((!WriteBackground(cell, css) 
                    && ((cell.CellStyle != null) 
                    && ((cell.CellStyle.ForegroundArgbColor == 0) 
                    && !cell.CellStyle.IsModified(Aspose.Cells.StyleModifyFlag.ForegroundColor))))) {
            if ((cell.CellStyle.Pattern == Aspose.Cells.BackgroundType.None) 
                        || ((cell.CellStyle.IsFillApplied == false) 
                        && (cell.CellStyle.Pattern == Aspose.Cells.BackgroundType.Solid))) {
                AppendBackground(css, StringTable.Get(-301257496));
            }
            else if (cell.CellStyle.Pattern != Aspose.Cells.BackgroundType.Solid) {
                WriteStyleColors(cell.CellStyle, css);
            }
        }

        // Style colours are added for a non-nested container cell without a fixed shape, and only
        // when a marker is not already in the css. This avoids writing them twice after the
        // background step.
        if ((!nested 
                    && (isContainer 
                        && (!fixedShape 
                            && ((cell.CellStyle.FontColorKind != 0) 
                            && !(css.ToString().Contains(StringTable.Get(-301257432)))))))) {
            WriteStyleColors(cell.CellStyle, css);
        }

        if (cell.NeedsWidthClip()) {
            css.Append(StringTable.Get(-301257442));
        }

        // With overflow hiding on, wrapped text that is wider than the visible width minus 4 is
        // clipped. For example, width 100 with content 97 qualifies. The clip fragment is added
        // here only if it was not already added just above.
        if (((ExportSettings.SaveOptions.HideOverflowWrappedText && cell.CellStyle.IsTextWrapped) 
                    && ((cell.MaxContentWidth > 0) 
                    && (cell.MaxContentWidth > (cell.VisibleWidth - 4))))) {
            if (!cell.NeedsWidthClip()) {
                css.Append(StringTable.Get(-301257442));
            }

            css.Append(StringTable.Get(-301257465));
        }
        else if ((cell.NeedsWidthClip() 
                    && (cell.VisibleWidth == 0))) {
            css.Append(StringTable.Get(-301257363));
        }

        if (((cell.RowSpan > 1) 
                    && (cell.CellStyle.HorizontalAlignment == Aspose.Cells.TextAlignmentType.Justify))) {
            css.Append(StringTable.Get(-301257392));
        }

        // Nested inner cells get an extra fragment when grid lines are exported.
        if (nested 
                    && ExportOptions.ExportGridLines) {
            css.Append(StringTable.Get(-301257646));
        }

        if (cell.HasStrikeoutRuns()) {
            css.Append(StringTable.Get(-301256853));
        }

        // Container cells take the vertical alignment of the cell when it uses data-bar alignment
        // with an icon set, and Top otherwise. Numbers and dates with General alignment, and
        // booleans and errors, get their own fixed alignment fragments.
        if (isContainer) {
            if ((cell.UsesDataBarAlignment 
                        && cell.HasIconSet)) {
                css.Append(CssValueFormatter.GetLegacyVerticalAlign(cell.CellStyle.VerticalAlignment));
                css.Append(';');
            }
            else {
                css.Append(CssValueFormatter.GetLegacyVerticalAlign(Aspose.Cells.TextAlignmentType.Top));
                css.Append(';');
            }
        }
        else if (((cell.ValueType == Aspose.Cells.CellValueType.IsNumeric) 
                    || (cell.ValueType == Aspose.Cells.CellValueType.IsDateTime))) {
            if (((cell.DisplayText != null) 
                        && (cell.CellStyle.HorizontalAlignment == Aspose.Cells.TextAlignmentType.General))) {
                css.Append(StringTable.Get(-301264039));
            }
        }
        else if (((cell.ValueType == Aspose.Cells.CellValueType.IsBool) 
                    || (cell.ValueType == Aspose.Cells.CellValueType.IsError))) {
            css.Append(StringTable.Get(-301257803));
        }

        // Angles of 255 and exact multiples of 90 are skipped, as are merged or empty cells. The
        // negated angle is written with an offset of half the content height divided by
        // tan(angle). For example, height 40 at 45 degrees gives 20, and at 30 degrees gives about
        // 34.64.
        int rotation = cell.CellStyle.RotationAngle;
        if (((rotation != 255) 
                    && ((rotation % 90) != 0) 
                    && !(cell.HasMergedArea() 
                    || string.IsNullOrEmpty(cell.WrappedText)))) {
            css.Append(StringTable.Get(-301260145));
            css.Append(-rotation);
            css.Append(StringTable.Get(-301260047));
            css.Append(StringTable.Get(-301260051));
            css.Append(NumberFormatter.Format(((cell.GetContentHeight() / 2d) 
                        / System.Math.Tan(AngleConverter.ToRadians(rotation)))));
            css.Append(StringTable.Get(-301260077));
        }

        // When the builder ends in a quote character, everything from start onward is dropped and
        // any id attribute before it is kept. Otherwise the closing quote is appended.
        if ((css[css.Length - 1] == '\'')) {
            css.Length = start;
        }
        else {
            css.Append('\'');
        }

        return css.ToString();
    }

    /// <summary>
    /// Makes two passes over RowCells. The first drops cells whose spans are not computed, except
    /// the first column of a merged area, which is kept with all borders cleared. The second
    /// removes doubled edges between neighbours and against the row above. Each change goes into a
    /// new Style copy that is registered with the shared style table for a fresh StyleIndex.
    /// </summary>
    internal override void ResolveCellBorders() {
        if ((RowCells.Count == 0)) {
            return;
        }

        HtmlCell current;
        HtmlCell candidate;
        HtmlCell previous;
        Aspose.Cells.Style sideStyle;
        int index;
        int position;
        Aspose.Cells.Style topStyle;
        for (index = 0; (index < RowCells.Count); index++) {
            candidate = RowCells[index];
            // When ComputeSpans returns false, the cell leaves the row, unless it starts a merged
            // area. That cell is kept so the area still has an anchor, with every border set to
            // None.
            if ((candidate.ComputeSpans(index) == false)) {
                if ((candidate.HasMergedArea() 
                            && (candidate.ColumnIndex == candidate.MergedArea.Area.StartColumn))) {
                    if (candidate.CellStyle.HasBorders) {
                        Aspose.Cells.Style cleared = new Aspose.Cells.Style(WorksheetContext.GetWorksheet().Worksheets);
                        cleared.CopyFrom(candidate.CellStyle, null);
                        foreach (Aspose.Cells.Border border in cleared.GetBorders().Items) {
                            if ((border != null)) {
                                border.LineStyle = Aspose.Cells.CellBorderType.None;
                            }
                        }

                        candidate.CellStyle = cleared;
                        candidate.StyleIndex = WorksheetContext.Context.Styles.GetIndex(cleared);
                    }
                }
                else {
                    // The index is decremented after removal so the cell that moves into this slot
                    // is not skipped.
                    RowCells.RemoveAt(index--);
                }
            }
        }

        for (position = 0; (position < RowCells.Count); position++) {
            current = RowCells[position];
            if ((position > 0)) {
                previous = RowCells[(position - 1)];
                // When a left border meets a right border, override or merged area on the previous
                // cell, only one side is kept. If only the current cell is rotated, the previous
                // cell loses its right border and its override. Otherwise the current cell loses
                // its left border.
                if ((current.CellStyle.HasBorder(Aspose.Cells.BorderType.LeftBorder) 
                            && (previous.CellStyle.HasBorder(Aspose.Cells.BorderType.RightBorder) 
                            || ((previous.RightBorderOverride != null) || previous.HasMergedArea())))) {
                    sideStyle = new Aspose.Cells.Style(WorksheetContext.GetWorksheet().Worksheets);
                    if (((current.CellStyle.RotationValue != 0) 
                                && (previous.CellStyle.RotationValue == 0))) {
                        sideStyle.CopyFrom(previous.CellStyle, null);
                        sideStyle.GetBorders()[Aspose.Cells.BorderType.RightBorder].LineStyle = Aspose.Cells.CellBorderType.None;
                        previous.CellStyle = sideStyle;
                        previous.RightBorderOverride = null;
                        previous.StyleIndex = WorksheetContext.Context.Styles.GetIndex(sideStyle);
                    }
                    else {
                        sideStyle.CopyFrom(current.CellStyle, null);
                        sideStyle.GetBorders()[Aspose.Cells.BorderType.LeftBorder].LineStyle = Aspose.Cells.CellBorderType.None;
                        current.CellStyle = sideStyle;
                        current.StyleIndex = WorksheetContext.Context.Styles.GetIndex(sideStyle);
                    }
                }
            }

            // The top-border check runs only below the first row, and only for unmerged cells or
            // the first row of a merge.
            if ((((current.RowIndex > 0) 
                        && current.CellStyle.HasBorder(Aspose.Cells.BorderType.TopBorder)) 
                        && (!current.HasMergedArea() || (current.MergedArea.Area.StartRow == current.RowIndex)))) {
                Aspose.Cells.Cell nextAbove;
                // Cells rotated between 1 and 89 degrees also require the cell up and to the right
                // to have a bottom border. Otherwise the top border is kept and the cell moves on.
                if (((current.CellStyle.RotationValue > 0) 
                            && (current.CellStyle.RotationValue < 90))) {
                    nextAbove = WorksheetContext.GetWorksheet().Cells.CheckCell((current.RowIndex - 1), (current.ColumnIndex + 1));
                    if (((nextAbove == null) 
                                || !(nextAbove.GetDisplayStyle().HasBorder(Aspose.Cells.BorderType.BottomBorder)))) {
                        continue;
                    }
                }

                // If the cell directly above already has a bottom border, this cell's top border
                // is cleared. Any bottom-border override is copied into the new style so it is not
                // lost.
                Aspose.Cells.Cell above = WorksheetContext.GetWorksheet().Cells.CheckCell((current.RowIndex - 1), current.ColumnIndex);
                if (((above != null) 
                            && above.GetDisplayStyle().HasBorder(Aspose.Cells.BorderType.BottomBorder))) {
                    topStyle = new Aspose.Cells.Style(WorksheetContext.GetWorksheet().Worksheets);
                    topStyle.CopyFrom(current.CellStyle, null);
                    topStyle.GetBorders()[Aspose.Cells.BorderType.TopBorder].LineStyle = Aspose.Cells.CellBorderType.None;
                    if ((current.BottomBorderOverride != null)) {
                        topStyle.GetBorders()[Aspose.Cells.BorderType.BottomBorder].CopyFrom(current.BottomBorderOverride);
                    }

                    current.CellStyle = topStyle;
                    current.StyleIndex = WorksheetContext.Context.Styles.GetIndex(topStyle);
                }
            }
        }
    }
}
