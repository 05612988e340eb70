internal sealed partial class EntryRegistry : RegistrationBase {
    static EntryRegistry() {
        targetType = typeof(EntryElement);
    }
    /// <summary>
    /// Registers three read-write members by string-table key. The last two keys, -320096325 and
    /// -320488149, are also registered by every other registry in this file.
    /// </summary>
    public override void RegisterDescriptors() {
        AddMember(StringTable.Get(-319905426), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320096325), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320488149), AccessLevel.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType() {
        // Returns the type stored by the static constructor, so the type whose members are
        // described is fixed before any instance is used.
        return targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetRootType() {
        // The root type comes from HostObjectBinding.hdkType. Each registry and the handler in
        // this file returns that same value.
        return HostObjectBinding.hdkType;
    }
}
internal sealed partial class FloatPropertyHandler : HostBindingBase {
    static FloatPropertyHandler() {
        targetType = typeof(FloatProperties);
    }
    public override void RegisterDescriptors() {
        // Registers four read-write members; the last three share keys with the other registries
        // here.
        AddMember(StringTable.Get(-320842598), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320096325), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320488149), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-319895551), AccessLevel.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType() {
        return targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetRootType() {
        return HostObjectBinding.hdkType;
    }
    /// <summary>
    /// Resolves a script access by comparing the name with a series of string-table keys. Getter
    /// branches return their own value at once. Setter branches update the host object and then
    /// fall through to base.ApplyPropertyValue. Any name that matches no key throws.
    /// </summary>
    protected override ScriptValue ApplyPropertyValue(string name, ScriptValue target, ScriptValue[] args) {
        FloatProperties element = (FloatProperties)target.GetHostObject();
        if (name == StringTable.Get(-320842582)) {
            // Both value getters return undefined when the target wraps no host object. Reading
            // .Value also requires GetValue to hold a value; otherwise Nullable throws
            // InvalidOperationException.
            if (element == null) {
                return Undefined();
            }
            return FromNumber(element.GetValue().Value);
        }
        if (name == StringTable.Get(-320842682)) {
            // The script number is narrowed to float before it is stored, so digits beyond float
            // precision are lost.
            element.SetValue(new System.Nullable<float>((float)args[0].ToNumber()));
        } else if (name == StringTable.Get(-320842670)) {
            return FromString(element.GetLabel());
        } else if (name == StringTable.Get(-320842652)) {
            element.SetLabel(args[0].ToString());
        } else if (name == StringTable.Get(-320842634)) {
            return FromString(element.GetFormat());
        } else if (name == StringTable.Get(-320842748)) {
            element.SetFormat(args[0].ToString());
        } else if (name == StringTable.Get(-320249981)) {
            if (element == null) {
                return Undefined();
            }
            // Formats with the invariant culture so the decimal separator is always a dot; for
            // example 1.5f becomes "1.5" whatever the thread culture is.
            return FromString(element.GetValue().Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        } else if (name == StringTable.Get(-320249965)) {
            // NumberStyles.Any with the invariant culture accepts signs, exponents and group
            // separators, so "1,234.5" parses to 1234.5. Text that float.Parse cannot read throws
            // FormatException to the caller.
            element.SetValue(new System.Nullable<float>(float.Parse(args[0].ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture)));
        } else {
            // An unrecognised member name is rejected with OperationException rather than passed
            // to the base class.
            throw new OperationException(StringTable.Get(-320842734));
        }
        return base.ApplyPropertyValue(name, target, args);
    }
}
internal sealed partial class ImageLayerElement : OverlayBase {
    public ImageLayerElement(Node owner) : base(owner) {
        // Width and height both start as a keyword value of type 9. They stay that way unless
        // LoadColorValues replaces them, and GetCombinedColor treats type 9 as "no size".
        widthValue = new KeywordValue(ValueFactory.Create(9, StringTable.Get(-320339393)));
        heightValue = new KeywordValue(ValueFactory.Create(9, StringTable.Get(-320339393)));
    }
    /// <summary>
    /// Reads the source path from attribute 181 and normalises it. It then loads the image either
    /// as SVG or as a raster image and replaces the initial keyword sizes with pixel lengths. A
    /// ResourceLoadException or IOException is swallowed, which leaves the keyword sizes in place.
    /// </summary>
    public override void LoadColorValues(ElementAttributes attributes) {
        base.LoadColorValues(attributes);
        sourcePath = attributes.GetAttribute(181).GetText();
        resolvedPath = UrlHelper.Normalize(sourcePath);
        ReportHost host = GetHost();
        ImageLoader imageLoader = host.GetServices().GetImageLoader();
        try {
            // The extension test ignores case, so a path ending in an upper-case extension still
            // counts.
            bool isSvg = resolvedPath.EndsWith(StringTable.Get(-319895073), System.StringComparison.OrdinalIgnoreCase);
            SourceDocument source = GetOwnerDocument() as SourceDocument;
            if (source != null) {
                SourceDocument.Resource resource = source.GetResource();
                // If the owner document's own resource has the SVG media type, the image is also
                // loaded as SVG, even when the path's extension did not match.
                if (resource.GetMediaType() != null && resource.GetMediaType().Equals(KnownNames.MediaTypes.Svg)) {
                    isSvg = true;
                }
            }
            if (isSvg) {
                // source is null when the owner document is not a SourceDocument, and it is passed
                // on unchanged to the loader.
                SvgDocument svgDocument = host.GetServices().GetSvgLoader().Load(source, resolvedPath, host.GetOptions());
                if (svgDocument != null) {
                    ComputedStyle style = ((WindowView)(object)svgDocument.Context.Window).GetComputedStyle((HtmlElement)svgDocument.RootElement);
                    // The calculator gets the page width and height converted to pixels plus the
                    // output resolution. It uses these when it converts the SVG root's computed
                    // width and height.
                    SizeCalculator size = new SizeCalculator(host.GetPageSettings().GetWidth().ConvertTo(Units.Pixel), host.GetPageSettings().GetHeight().ConvertTo(Units.Pixel), host.GetOptions().GetResolution());
                    CssValue width = (CssValue)(object)style.GetPropertyValue(StringTable.Get(-319904041));
                    CssValue height = (CssValue)(object)style.GetPropertyValue(StringTable.Get(-319904633));
                    size.SetWidth(width);
                    size.SetHeight(height);
                    // Width is replaced only when the computed value is not the auto keyword and
                    // its PrimitiveType is not 2. Otherwise the initial keyword stays and the
                    // combined value becomes a keyword.
                    if ((CssValueBase)width != (CssValueBase)CssValues.Keywords.Auto && width.PrimitiveType != 2) {
                        widthValue = PixelLength.Create(size.GetWidth());
                    }
                    if ((CssValueBase)height != (CssValueBase)CssValues.Keywords.Auto && height.PrimitiveType != 2) {
                        heightValue = PixelLength.Create(size.GetHeight());
                    }
                }
            } else {
                // For raster images the pixel size reported by the loaded image is used directly
                // for both dimensions.
                ImageInfo image = imageLoader.Load(source, resolvedPath, host.GetOptions());
                if (image != null) {
                    widthValue = PixelLength.Create(image.GetSize().GetWidth());
                    heightValue = PixelLength.Create(image.GetSize().GetHeight());
                }
            }
        } catch (ResourceLoadException) {
        } catch (System.IO.IOException) {
        }
    }
    internal override void Attach() {
        // Base attachment runs first; afterwards the element is registered with its document and
        // added to its owner's image registry.
        base.Attach();
        GetDocument().RegisterElement(this);
        GetOwner().GetImageRegistry().Add(this);
    }
    internal override void HandlePropertyChange(ChangeSource source, string name, string value) {
        // Only one property name is handled here; changes to any other name are ignored.
        if (StringTable.Get(-319927790).Equals(name)) {
            OnAttributeChanged(source, name, value);
        }
    }
    public string GetSourcePath() {
        return sourcePath;
    }
    public override StyleValue GetExtraColor() {
        return extraValue;
    }
    internal override StyleValue GetCombinedColor() {
        // The combined value is built on the first call and cached. Later changes to width or
        // height are not seen unless combinedValue is reset.
        if (combinedValue == null) {
            // A width/height pair is produced only when neither dimension is still a type 9
            // keyword. If even one is, the result is the keyword value instead.
            if (widthValue.GetValueType() != 9 && heightValue.GetValueType() != 9) {
                combinedValue = ValuePair.Create(widthValue, heightValue);
            } else {
                combinedValue = new KeywordValue(ValueFactory.Create(9, StringTable.Get(-320339393)));
            }
        }
        return combinedValue;
    }
    internal override StyleValue GetPrimaryColor() {
        // The primary value is the width and the secondary value is the height.
        return widthValue;
    }
    public override StyleValue GetSecondaryColor() {
        return heightValue;
    }
    public override int GetKind() {
        return 14;
    }
    public override string GetTagName() {
        return StringTable.Get(-319908553);
    }
}
internal sealed partial class TextRegistry : RegistrationBase {
    static TextRegistry() {
        targetType = typeof(TextElement);
    }
    public override void RegisterDescriptors() {
        AddMember(StringTable.Get(-319907792), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320491349), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320148252), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320491332), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-319932854), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320096325), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320488149), AccessLevel.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType() {
        return targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetRootType() {
        return HostObjectBinding.hdkType;
    }
}
internal sealed partial class ShapeRegistry : RegistrationBase {
    static ShapeRegistry() {
        targetType = typeof(ShapeElement);
    }
    public override void RegisterDescriptors() {
        AddMember(StringTable.Get(-320501432), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320597406), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320096325), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320488149), AccessLevel.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType() {
        return targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetRootType() {
        return HostObjectBinding.hdkType;
    }
}
internal sealed partial class CmykImageBrush : ImageBrushBase {
    /// <summary>
    /// Without colour-space info the brush assumes 4 components, and SetPixelData passes the data
    /// through as plain CMYK.
    /// </summary>
    public CmykImageBrush(ImageSource source, int width, int height, int bitsPerComponent, ColorSpaceInfo colorInfo) : base(source, width, height, bitsPerComponent, colorInfo != null ? colorInfo.GetFormat().GetComponentCount() : 4) {
        // The source's background colour is converted to CMYK once here, so alpha blending in
        // SetPixelData does not repeat the conversion.
        this.colorInfo = colorInfo;
        backgroundCmyk = ToCmyk(source.GetBackgroundColor());
    }
    protected override void SetPixelData(byte[] data, int width, int height) {
        // Plain CMYK data, or data with no colour info, is kept as the same array reference
        // without copying.
        if (colorInfo == null || colorInfo.GetFormat() == PixelFormats.Cmyk()) {
            pixelData = data;
        } else if (colorInfo.GetFormat() == PixelFormats.CmykAlpha()) {
            // Five bytes per pixel become four; for example, 10 input bytes (two pixels) give an
            // 8-byte buffer.
            pixelData = new byte[data.Length / 5 * 4];
            BlendAlpha(data, pixelData, backgroundCmyk);
        }
        // The stored length always follows whichever buffer was assigned above.
        pixelDataLength = pixelData.Length;
    }
    /// <summary>
    /// Walks the source in five-byte C, M, Y, K, alpha groups and writes four-byte CMYK groups. The
    /// loop condition index + 4 &lt; Length stops before a trailing partial group. Alpha 0 takes
    /// the background, alpha 255 takes the source, and any other alpha mixes the two linearly.
    /// </summary>
    private static void BlendAlpha(byte[] source, byte[] target, byte[] background) {
        int offset = 0;
        for (int index = 0; index + 4 < source.Length; index += 5) {
            byte alpha = source[index + 4];
            byte cyan = source[index];
            byte magenta = source[index + 1];
            byte yellow = source[index + 2];
            byte black = source[index + 3];
            if (alpha == 0) {
                target[offset++] = background[0];
                target[offset++] = background[1];
                target[offset++] = background[2];
                target[offset++] = background[3];
            } else if (alpha == 255) {
                target[offset++] = cyan;
                target[offset++] = magenta;
                target[offset++] = yellow;
                target[offset++] = black;
            } else {
                // Worked case: cyan 200 over a background cyan of 0 at alpha 128 gives 200 ×
                // 0.50196 + 0 × 0.49804 = 100.39. The byte cast truncates this to 100.
                double weight = alpha / 255d;
                double rest = (255 - alpha) / 255d;
                target[offset++] = (byte)(cyan * weight + background[0] * rest);
                target[offset++] = (byte)(magenta * weight + background[1] * rest);
                target[offset++] = (byte)(yellow * weight + background[2] * rest);
                target[offset++] = (byte)(black * weight + background[3] * rest);
            }
        }
    }
    /// <summary>
    /// Removes the common black component from the inverted RGB values. Red (255,0,0) gives c=0,
    /// m=1, y=1, k=0, which becomes bytes 0,255,255,0.
    /// </summary>
    private byte[] ToCmyk(RgbColor color) {
        double cyan = 1d - color.GetRed() / 255d;
        double magenta = 1d - color.GetGreen() / 255d;
        double yellow = 1d - color.GetBlue() / 255d;
        double black = System.Math.Min(System.Math.Min(cyan, magenta), yellow);
        // For black or near-black input, k is about 1 and dividing by 1 − k would blow up. Cyan,
        // magenta and yellow are set to zero instead, so (0,0,0) becomes 0,0,0,255.
        if (System.Math.Abs(black - 1d) < 0.001) {
            cyan = magenta = yellow = 0d;
        } else {
            cyan = (cyan - black) / (1d - black);
            magenta = (magenta - black) / (1d - black);
            yellow = (yellow - black) / (1d - black);
        }
        // Each channel is scaled to 0–255, clamped, and then truncated by the byte cast.
        return new byte[]{(byte)System.Math.Max(0d, System.Math.Min(255d, 255d * cyan)), (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * magenta)), (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * yellow)), (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * black))};
    }
}
internal sealed partial class ElementRegistry : RegistrationBase {
    static ElementRegistry() {
        targetType = typeof(PlainElement);
    }
    public override void RegisterDescriptors() {
        AddMember(StringTable.Get(-320096325), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320488149), AccessLevel.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType() {
        return targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetRootType() {
        return HostObjectBinding.hdkType;
    }
}
internal sealed class DocumentEmbedder : StreamRunnerBase<System.IO.Stream> {
    public override void Export(ExportTarget target, System.TimeSpan timeout, params System.IO.Stream[] streams) {
        // This overload exports with a default configuration. Overloads without a timeout pass
        // TimeSpan.Zero, and all of them end in ExportCore.
        ExportCore(target, new ExportConfiguration(), timeout, streams);
    }
    public void Export(ExportTarget target, System.IO.Stream stream, ExportConfiguration configuration) {
        Export(target, stream, configuration, System.TimeSpan.Zero);
    }
    public void Export(ExportTarget target, System.IO.Stream stream, ExportConfiguration configuration, System.TimeSpan timeout) {
        ExportCore(target, configuration, timeout, new System.IO.Stream[]{stream});
    }
    public void Export(ExportTarget target, System.Collections.Generic.IList<System.IO.Stream> streams, ExportConfiguration configuration) {
        Export(target, streams, configuration, System.TimeSpan.Zero);
    }
    public void Export(ExportTarget target, System.Collections.Generic.IList<System.IO.Stream> streams, ExportConfiguration configuration, System.TimeSpan timeout) {
        // The list is copied into an array so ExportCore can take its params form.
        System.IO.Stream[] array = new System.IO.Stream[streams.Count];
        streams.CopyTo(array, 0);
        ExportCore(target, configuration, timeout, array);
    }
    /// <summary>
    /// Loads each stream as a MIME archive and collects its HTML and SVG parts as documents. It
    /// then renders all collected documents in one call. An empty stream array returns at once, so
    /// neither the page setup nor target.Complete is reached in that case.
    /// </summary>
    private void ExportCore(ExportTarget target, ExportConfiguration configuration, System.TimeSpan timeout, params System.IO.Stream[] streams) {
        if (streams.Length == 0) {
            return;
        }
        // Page settings are taken from the target's device before any archive is read.
        ApplySettings(target.GetDevice().GetPageSetup());
        System.Collections.Generic.List<DocumentNodeBase> documents = new System.Collections.Generic.List<DocumentNodeBase>();
        try {
            for (int index = 0; index < streams.Length; index++) {
                MimeDocument mime = new MimeDocument();
                MimeResourceHandler handler = new MimeResourceHandler(mime);
                // Each archive gets its own resource handler, which is registered only while that
                // archive loads. The finally block removes it even when loading or collection
                // throws.
                configuration.GetService<ResourceService>().GetHandlers().Add(handler);
                try {
                    mime.Load(streams[index]);
                    CollectDocuments(configuration, mime, documents, handler, timeout);
                    // Only the first attachment found across the archive's entities is used.
                    MimeEntity.Part attachment = FindAttachment(mime);
                    if (attachment != null) {
                        HtmlDocument attached = new HtmlDocument(attachment.GetStream(), configuration);
                        if (attached.DocumentElement != null && documents.Count != 0) {
                            // The attached document goes into the last document collected so far. If
                            // this archive produced no HTML or SVG parts and no earlier archive did
                            // either, the attachment is skipped.
                            HtmlDocumentBase document = documents[documents.Count - 1].GetDocument();
                            // The container is created and appended to the document element only
                            // when the selector finds no existing one, so repeated attachments
                            // share one container.
                            HtmlElement container = document.QuerySelector(StringTable.Get(-319933809));
                            if (container == null) {
                                container = document.CreateElement(KnownNames.Namespaces.Html, StringTable.Get(-319933809));
                                document.DocumentElement.AppendChild(container);
                            }
                            // The attached root is placed inside a template's content instead of
                            // directly in the tree, and the template is then appended to the
                            // container.
                            TemplateElement template = (TemplateElement)(object)document.CreateElement(KnownNames.Namespaces.Html, StringTable.Get(-320097161));
                            template.Content.AppendChild(attached.DocumentElement);
                            container.AppendChild(template);
                        }
                    }
                } finally {
                    configuration.GetService<ResourceService>().GetHandlers().Remove(handler);
                }
            }
            // Rendering happens once, after every stream has been processed, with the documents
            // from all archives in the order collected.
            configuration.GetService<RenderingService>().Render(this, documents.ToArray(), target, timeout);
        } finally {
            // The target is completed and every collected document is disposed, even when loading
            // or rendering fails.
            target.Complete();
            foreach (DocumentNodeBase document in documents) {
                document.Dispose();
            }
        }
    }
    private MimeEntity.Part FindAttachment(MimeDocument mime) {
        foreach (MimeEntity entity in mime.GetEntities()) {
            MimeEntity.Part attachment = entity.GetAttachment();
            if (attachment != null) {
                return attachment;
            }
        }
        return null;
    }
    /// <summary>
    /// Lower-cases each part's content type with the invariant culture and keeps only parts
    /// matching the HTML or SVG key; others are ignored. It then wraps the first and last found
    /// documents with the archive's handler before appending them to the shared list.
    /// </summary>
    private void CollectDocuments(ExportConfiguration configuration, MimeDocument mime, System.Collections.Generic.List<DocumentNodeBase> documents, IResourceHandler handler, System.TimeSpan timeout) {
        System.Collections.Generic.List<DocumentNodeBase> found = new System.Collections.Generic.List<DocumentNodeBase>();
        foreach (MimeEntity entity in mime.GetEntities()) {
            foreach (MimeEntity.Part part in entity.GetContents()) {
                string contentType = part.GetContentType().ToLower(System.Globalization.CultureInfo.InvariantCulture);
                if (contentType == StringTable.Get(-320098261)) {
                    found.Add(CreateHtmlDocument(part, configuration, timeout));
                } else if (contentType == StringTable.Get(-319902216)) {
                    found.Add(CreateSvgDocument(part, configuration));
                }
            }
        }
        if (found.Count != 0) {
            // With a single found document, the same entry is wrapped twice: first in
            // ReferenceAddingSource, then that wrapper in ReferenceRemovingSource.
            found[0] = new ReferenceAddingSource(found[0], handler);
            found[found.Count - 1] = new ReferenceRemovingSource(found[found.Count - 1], handler);
        }
        documents.AddRange(found);
    }
    private DocumentNodeBase CreateSvgDocument(MimeEntity.Part part, ExportConfiguration configuration) {
        SvgDocument document = new SvgDocument(part.GetStream(), configuration);
        // Links the SVG document to the tracker key of this embedder in the shared DocumentTracker
        // instance.
        DocumentTracker.Instance().Link(DocumentTracker.Instance().GetKey(this), document);
        return new WidgetCollection(document);
    }
    private DocumentNodeBase CreateHtmlDocument(MimeEntity.Part part, ExportConfiguration configuration, System.TimeSpan timeout) {
        HtmlDocument document = new HtmlDocument(part.GetStream(), configuration);
        ((BrowsingContext)document.Context).SetService<IScriptEngine>(new ScriptEngine((ScriptContext)(object)document.Context));
        return new ScopedTimingOperation(document, timeout);
    }
}
internal sealed partial class PageRegistry : RegistrationBase {
    static PageRegistry() {
        targetType = typeof(PageElement);
    }
    public override void RegisterDescriptors() {
        // Registers fourteen read-write members for PageElement, ending with the keys shared by
        // all registries here and one more.
        AddMember(StringTable.Get(-320499998), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320146781), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320146900), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320146943), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-319897659), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320499979), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320500093), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320500078), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320500063), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320500048), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320146311), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320096325), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320488149), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-319919609), AccessLevel.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType() {
        return targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetRootType() {
        return HostObjectBinding.hdkType;
    }
}
internal sealed class PlaneTableBuilder : ColorTableBase {
    /// <summary>
    /// Builds one lookup entry for each of the 256 possible byte values. Each entry expands a
    /// packed byte into pixelsPerByte pixels, writing blue, green and red bytes from the palette.
    /// The size allotted to each entry is componentCount × pixelsPerByte.
    /// </summary>
    protected override byte[][] BuildPlaneTables(int[] palette) {
        byte[][] tables = new byte[256][];
        int size = componentCount * pixelsPerByte;
        for (int value = 0; value < 256; value++) {
            tables[value] = new byte[size];
            int offset = 0;
            for (int pixel = 0; pixel < pixelsPerByte; pixel++) {
                // Subtraction binds before the shift, and the shift binds before the mask, so the
                // leftmost pixel comes from the highest bits. With 2 bits per pixel and mask 3,
                // value 228 (11100100) gives indices 3, 2, 1, 0.
                int index = value >> 8 - (pixel + 1) * bitsPerPixel & pixelMask;
                int color = palette[index];
                // Palette entries are read as 0xRRGGBB; any bits above bit 23 are ignored.
                byte red = (byte)(color >> 16 & 255);
                byte green = (byte)(color >> 8 & 255);
                byte blue = (byte)(color & 255);
                // Channels are stored in blue, green, red order, which is the reverse of the
                // palette layout.
                tables[value][offset++] = blue;
                tables[value][offset++] = green;
                tables[value][offset++] = red;
            }
        }
        return tables;
    }
}
