/*
 * Converts a font node into the objects used to draw text. GetOrLoadFont resolves a font name. It
 * tries ScopeResolver.cfos first, then two sources reached from the context, and finally builds a
 * new Drawable. BuildTextObject combines the font's matrix with a given text matrix, calls
 * LoadFontProgram when the font program must be reloaded, and returns a new Drawable carrying
 * scaled metrics and descriptor data. EmbedMissingGlyphs and EmbedSubsetFont parse or cut a
 * TrueType program through FontBuilder.fktm and write the rebuilt bytes back into the font's
 * descriptor. GetComponents hands out one component array per thread, and loadCount is a static
 * counter shared by every thread that calls LoadFontProgram.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

/// <summary>
/// The state fields Width through MaxCodeC, currentGlyph and currentLayout are per instance, while
/// cachedComponents, SharedRegistry and loadCount are static and shared by all instances.
/// </summary>
[System.SerializableAttribute()]
internal  class FontConverter : tnu
{
	#region Constructors
	
#pragma warning disable CS8618

public FontConverter()
        
{
        
    }
#pragma warning restore CS8618

	#endregion

	#region Public Methods

	/// <summary>
    /// Gets the components.
    /// </summary>
	/// <returns>The components.</returns>
	
    public override tnu[] GetComponents()
    {
        // ThreadLocal runs the factory once per thread on first access, so every call from the
        // same thread returns the same array instance, and changes a caller makes to it are seen
        // by later calls on that thread only.
        return cachedComponents.Value;
    }

	#endregion

	#region Protected Fields


    /// <summary>
    ///  The current glyph.
    /// </summary>

    protected internal Glyph currentGlyph;

    /// <summary>
    /// The current layout.
    /// </summary>
    protected internal LayoutInfo currentLayout;

    #endregion
    
	#region Data

    /// <summary>
    /// Thread local components.
    /// </summary>
    
    private static System.Threading.ThreadLocal<tnu[]> cachedComponents = new System.Threading.ThreadLocal<tnu[]>(() => new tnu[] { new Notification(), new qxe(), new wnp(), new fjg(), new jhh(), new arn(), new hmb(), new klp(), new ntw(), new sxk(), new GlyphRun(), new fih(), new aap(), new lyf(), new gar(), new wkw(), new yfj(), new exv(), new kmf(), new cqi(), new eyx(), new lyg(), new pdt(), new cbb(), new fzh(), new sbm(), new yqp(), new xpf(), new lox(), new ocw(), new azp(), new hdg(), new klo(), new tkx(), new ffu(), new aaw(), new jxd(), new lio(), new wxz(), new gdp(), new pvb(), new tvd(), new lxb(), new aboq(), new lpw() });

    protected int Width;

    protected int Height;

    protected int Ascent;

    protected int Descent;

    protected int MaxCodeA = 32766;

    protected int MaxCodeB = 32764;

    protected int MaxCodeC = 32765;

    /// <summary>
    /// The shared registry.
    /// </summary>
    public static nki SharedRegistry = new nki();

    /// <summary>
    /// The number of loaded font programs.
    /// </summary>
    private static int loadCount;
    
    #endregion

	#region Protected Methods

	/// <summary>
	///  Gets the font, loading it when it is not cached.
	/// </summary>
	/// <param name="context">The context.</param>
	/// <param name="fontName">The font name.</param>
	/// <returns>The font.</returns>
	
    public static ElementNode2 GetOrLoadFont(RenderContext2 context, Identifier2 fontName) {
        ElementNode2 font = null;
        // A hit from ScopeResolver.cfos with the context's fbiu() is not returned directly; the
        // value from calling __n558fb1dd6982865326cb5f48(false, false) on it is used instead.
        ElementNode2 cached = ScopeResolver.cfos(fontName, null, context.fbiu());
        if (cached != null) {
            font = (ElementNode2)cached.__n558fb1dd6982865326cb5f48(false, false);
        } else {
            font = (ElementNode2)context.__n03daf225f4984ea4697ab51d().__n1a926af7dad0c9ad40d81d50().__ned96528c0256a2dc46b7d0d1((FontSource2)fontName);
        }
        if (font == null) {
            font = (ElementNode2)context.__n03daf225f4984ea4697ab51d().__nf68d71fd694665be6b2ad6d1().__ned96528c0256a2dc46b7d0d1((FontSource2)fontName);
        }
        // When all three lookups fail, a Drawable is created from the registry entry for the name
        // and the base name from ScopeResolver.cfmx, with nulls for the other parts and -1 as the
        // type, so the method never returns null.
        if (font == null) {
            string name = fontName.__nb2ad29ba93a5c32eaf47706f();
            string baseName = ScopeResolver.cfmx(name);
            font = new Drawable(nki.dorq().dorr(name), baseName, (ufn)null, (ElementNode2)null, (ElementNode2)null, (string)null, -1, context.__n001d7226bf6c726a4207309e());
        }

        return font;
    }

    /// <summary>
    ///  Stores the font.
    /// </summary>
    /// <param name="resources">The resources.</param>
    /// <param name="key">The key.</param>
    /// <param name="font">The font.</param>
    
    protected internal virtual void StoreFont(ElementNode2 resources, FontSource2 key, ElementNode2 font) {
        // The value under this key is read first and then replaced by an xhh built from
        // ScopeResolver.cfnc of the font.
        font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625385));
        xhh descriptor = new xhh(ScopeResolver.cfnc(font));
        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936625385), (FontSource2)descriptor);
        font.__n1456baa59837ac40c0f410b6(2);
        // An exception while storing into resources is caught and ignored, so the font keeps the
        // changes made above even when the store fails.
        try {
            resources.__ne4d0487cedb352d52171fcd7(key, font);
        } catch (System.Exception) {
        }
    }

	/// <summary>
    /// Builds the text object for the font.
    /// </summary>
    /// <param name="font">The font.</param>
    /// <param name="matrix">The matrix values.</param>
    /// <param name="context">The context.</param>
	
    protected internal virtual ElementNode2 BuildTextObject(ElementNode2 font, float[] matrix, RenderContext2 context) {
        context.__nbe1c1b86f41853dd978333d3();
        // A missing wrapper entry selects the short path: the font's matrix is combined with the
        // given one and written onto the node returned by __nc90c9b9279db01dba08a5b4e, which is
        // returned without building a Drawable.
        ElementWrapper wrapper = (ElementWrapper)font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625392));
        if (wrapper == null) {
            float[] fontMatrix = font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789382)).__nd9affa0e9898701749e0a7db();
            Matrix product = new Matrix(fontMatrix[0], fontMatrix[1], fontMatrix[2], fontMatrix[3], fontMatrix[4], fontMatrix[5]);
            // Matrix.Multiply prepends by default, so the product is the given matrix times the
            // font matrix; for example, a font scale of 0.001 with a text scale of 12 gives 0.012
            // in elements 0 and 3.
            product.Multiply(new Matrix(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5]));
            var combined = product.Elements;
            ElementNode2 copy = (ElementNode2)font.__nc90c9b9279db01dba08a5b4e();
            copy.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936789382), new ufn(combined, context.__n001d7226bf6c726a4207309e()));
            return copy;
        }
        // The base font name falls back to ToString() and is replaced by the typed accessor when
        // the entry is an Identifier2 or FontResource.
        FontSource2 baseFont = font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789050));
        string baseFontName = baseFont.ToString();
        if (baseFont is Identifier2) {
            baseFontName = ((Identifier2)baseFont).__nb2ad29ba93a5c32eaf47706f();
        } else if (baseFont is FontResource) {
            baseFontName = ((FontResource)baseFont).__nb2ad29ba93a5c32eaf47706f();
        }

        FontSource2 charProcs = font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789425));
        ElementNode2 charProcsNode = null;
        ElementNode2 cachedFont = ScopeResolver.cfos(baseFont, font, context.fbiu());
        // signMatrix starts as the identity, changes only when a cached font is found, and is
        // written onto the result only for type 42.
        CodeList signMatrix = new CodeList(new double[] { 1, 0, 0, 1, 0, 0 }, false);
        // With a cached font, its list and glyph-procedure entries are copied onto this font, and
        // signMatrix keeps only the signs of the cached matrix's elements 0 and 3, so
        // [-0.001,0,0,0.002,0,0] yields [-1,0,0,1,0,0].
        if (cachedFont != null) {
            font.__n7fbd06051f3ca0609309bf1a()[new Identifier2(StringTable2.ezih(936789444))] = (CodeList)cachedFont.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789444)).Clone();
            font.__n7fbd06051f3ca0609309bf1a()[new Identifier2(StringTable2.ezih(936789425))] = cachedFont.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789425)).__n558fb1dd6982865326cb5f48(false, false);
            CodeList cachedMatrix = cachedFont.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789382));
            signMatrix = new CodeList(new double[] { Math.Sign(cachedMatrix.__n01f5d082c374574dbdcc41e8(0)), 0.0f, 0.0f, Math.Sign(cachedMatrix.__n01f5d082c374574dbdcc41e8(3)), 0.0f, 0.0f }, cachedMatrix.__n448edc9fe855d725d92c45a2());
        } else if (wrapper != null) {
            if (charProcs != null && font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936625234)) != null) {
                charProcsNode = (ElementNode2)charProcs;
                // LoadFontProgram runs only when the value from charProcsNode is larger than the
                // one reached through the wrapper's metrics; afterwards the wrapper is read again
                // so the metrics used below come from the reloaded font.
                if (charProcsNode.__nb1a05c444dfc26ed9065c79b() > wrapper.__n1ff5bc0073085eae35550307().bjsn().ecwm().dlys().asur()) {
                    LoadFontProgram((Drawable)font, context);
                    wrapper = (ElementWrapper)font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625392));
                    if (font.__naf043f75dee0ed07d0216222()) {
                        font.__n40fa94cfd4e0f0410bad2147(false);
                        font.egpw(baseFontName);
                    }
                }
            }
        }

        string encoding = font.__n5e0b0ce9043f579504199214(StringTable2.ezih(936625285));
        FontMetrics metrics = wrapper.__n1ff5bc0073085eae35550307();
        // The four matrix elements are named by position: 0 scales x, 3 scales y, and 1 and 2
        // skew. When the metrics carry a transform, scaleY is multiplied by its negated element 3;
        // for example, matrix[3]=12 with element -1 gives 12.
        float scaleY = matrix[3];
        float scaleX = matrix[0];
        float skewX = matrix[1];
        float skewY = matrix[2];
        if (metrics.bjsp() != null) {
            scaleY *= -metrics.bjsp().Elements[3];
            scaleX *= metrics.bjsp().Elements[0];
        }

        Matrix transform = null;
        if (matrix[3] != 0) {
            transform = new Matrix(scaleX, skewX, skewY, scaleY, 0, 0);
        } else {
            transform = new Matrix(skewX, scaleX, scaleY, skewY, 0, 0);
        }
        metrics = metrics.bjsr(transform);
        float[] textMatrix = new float[] { 1f, 0f, 0f, 1f, 0f, 0f };
        // The text matrix is divided by matrix[3], or by matrix[1] when that is zero, and the
        // translation is dropped: [12,0,0,12,5,7] becomes [1,0,0,1,0,0] and [6,0,0,12,0,0] becomes
        // [0.5,0,0,1,0,0]. If both divisors are zero, float division yields infinities or NaN
        // rather than throwing.
        if (matrix[3] != 0) {
            textMatrix = new float[] { matrix[0] / matrix[3], matrix[1] / matrix[3], matrix[2] / matrix[3], 1.0f, 0.0f, 0.0f };
        } else {
            textMatrix = new float[] { matrix[0] / matrix[1], matrix[1] / matrix[1], matrix[2] / matrix[1], matrix[3] / matrix[1], 0.0f, 0.0f };
        }

        // An existing entry under this key is merged in; the default prepend order makes the
        // product the existing matrix times textMatrix.
        if (font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936625321)) != null) {
            float[] existing = font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936625321)).__nd9affa0e9898701749e0a7db();
            Matrix existingMatrix = new Matrix(existing[0], existing[1], existing[2], existing[3], existing[4], existing[5]);
            Matrix combinedMatrix = new Matrix(textMatrix[0], textMatrix[1], textMatrix[2], textMatrix[3], textMatrix[4], textMatrix[5]);
            combinedMatrix.Multiply(existingMatrix);
            textMatrix = new float[] { combinedMatrix.Elements[0], combinedMatrix.Elements[1], combinedMatrix.Elements[2], combinedMatrix.Elements[3], combinedMatrix.Elements[4], combinedMatrix.Elements[5] };
        }

        // The entry is read again after the possible reload. widths is taken only when it exists,
        // while charProcsNode may still hold the value assigned in the reload branch.
        charProcs = font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789425));
        ElementNode2 widths = null;
        if (charProcs != null) {
            charProcsNode = (ElementNode2)charProcs;
            widths = font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936888081));
        }

        // The type stays -1 when the font has no type entry, and that value reaches the Drawable
        // constructor.
        int fontType = -1;
        if (font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936888099)) != null) {
            fontType = font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936888099));
        }

        Drawable result = new Drawable(metrics, encoding, (ufn)font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789444)), charProcsNode, widths, baseFontName, fontType, context.__n001d7226bf6c726a4207309e());
        result.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936625321), new ufn(textMatrix, context.__n001d7226bf6c726a4207309e()));
        result.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936789033), font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789033)));
        // The result gets its own xhh computed from itself, just as StoreFont does for a stored
        // font.
        result.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936625385), new xhh(ScopeResolver.cfnc(result)));
        float sizeScale = matrix[3] != 0 ? scaleY : skewY;
        // Only element 3 of this diagonal matrix is read by ScaleFontDescriptor, so the descriptor
        // values are divided by the vertical size.
        ScaleFontDescriptor(result, new float[] { scaleX, 0f, 0f, sizeScale, 0f, 0f }, context.__n001d7226bf6c726a4207309e());
        fontType = font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936888099));
        // Types 1 and 42 copy data from the source font through ScopeResolver.cfoh. Type 42 also
        // takes signMatrix when a cached font existed, and copies three descriptor entries one by
        // one, each only when present in the source descriptor.
        if (fontType == 1 || fontType == 42) {
            ScopeResolver.cfoh(font, result, ScopeResolver.cfml);
            if (fontType == 42) {
                if (cachedFont != null) {
                    result.__n7fbd06051f3ca0609309bf1a()[new Identifier2(StringTable2.ezih(936789382))] = signMatrix;
                }

                ElementNode2 sourceDescriptor = font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789060));
                ElementNode2 targetDescriptor = result.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789060));
                CodeList fontFile = sourceDescriptor.__nacc4836c4a9b4738094122df(StringTable2.ezih(936625578));
                if (fontFile != null) {
                    targetDescriptor.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936625578), fontFile);
                }

                FontSource2 firstEntry = sourceDescriptor.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936627049));
                if (firstEntry != null) {
                    targetDescriptor.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936627049), firstEntry);
                }

                FontSource2 secondEntry = sourceDescriptor.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936626950));
                if (secondEntry != null) {
                    targetDescriptor.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936626950), secondEntry);
                }
            }

            FontSource2 size = font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789333));
            if (size != null) {
                double value = ((uis)size).__nb2ad29ba93a5c32eaf47706f();
                // Equivalent to sizeScale * value / 1000. For example, value 500 with sizeScale 12 gives
                // 6. A value of 0 gives 1000 / 0 = infinity, and the result becomes 0.
                value = sizeScale / (1000 / value);
                result.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936789333), value);
            }
        }

        return result;
    }
	
    /// <summary>
    /// Loads the font program again.
    /// </summary>
    /// <param name="font">The font object.</param>
    /// <param name="context">The context.</param>

    public static void LoadFontProgram(Drawable font, RenderContext2 context) {
        // ScopeResolver.cfnd returns the family name, FontStyle and style name at indexes 0, 1 and
        // 2, and all three are passed to the loader below.
        byte[] fontData = ScopeResolver.cfmz(font);
        string fontName = font.__n5e0b0ce9043f579504199214(StringTable2.ezih(936789050));
        object[] nameParts = ScopeResolver.cfnd(fontName);
        string familyName = (string)nameParts[0];
        System.Drawing.FontStyle style = (System.Drawing.FontStyle)nameParts[1];
        string styleName = (string)nameParts[2];
        ElementNode2 charProcs = font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789425));
        CodeList encoding = font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789444));
        FontSource2 source = font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625392));
        // The font gets a fresh descriptor node before loading. Only two entries are carried over
        // from the old descriptor, and only when that descriptor and the entries exist.
        ElementNode2 oldDescriptor = font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789060));
        ElementNode2 descriptor = new ElementNode2(context.__n001d7226bf6c726a4207309e());
        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936789060), descriptor);
        if (oldDescriptor != null) {
            FontSource2 firstEntry = oldDescriptor.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936627049));
            if (firstEntry != null) {
                descriptor.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936627049), firstEntry);
            }

            FontSource2 secondEntry = oldDescriptor.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936626950));
            if (secondEntry != null) {
                descriptor.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936626950), secondEntry);
            }
        }

        // The nested entry, when present, selects ScopeResolver.cfnb over cfna and forces a Flag
        // with ceam(true).
        ElementNode2 extraInfo = font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936625383));
        ElementNode2 nestedInfo = null;
        if (extraInfo != null) {
            nestedInfo = extraInfo.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936625513));
        }

        object[] formatInfo = ScopeResolver.cfmy(encoding);
        ICharFormatter formatter = (ICharFormatter)formatInfo[0];
        string formatName = (string)formatInfo[1];
        Flag flag = null;
        flag = ScopeResolver.cfmt(encoding, charProcs, context.__n001d7226bf6c726a4207309e());
        if (nestedInfo != null) {
            // ScopeResolver.cfmt may return null, so a Flag is created here only when nested info
            // requires one; otherwise a null flag is stored on the font.
            if (flag == null) {
                flag = new Flag(font.__n448edc9fe855d725d92c45a2());
            }

            flag.ceam(true);
        }

        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936625228), flag);
        // An empty widths node replaces any earlier one before loading, so the loader always
        // receives a fresh node.
        ElementNode2 widths = new ElementNode2(context.__n001d7226bf6c726a4207309e());
        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936888081), widths);
        DeflateSource program = null;
        // If the bytes cannot be parsed as TrueType, the exception is discarded and a null program
        // is passed to the loader.
        try {
            program = (DeflateSource)FontBuilder.fktm(FontFileFormat.TTF, fontData);
        } catch (System.Exception) {
        }

        ElementWrapper loaded = null;
        if (nestedInfo != null) {
            loaded = ScopeResolver.cfnb(font, context, encoding, charProcs, descriptor, widths, nestedInfo, formatter, formatName, source, flag, program, fontName, familyName, styleName, style);
        } else {
            loaded = ScopeResolver.cfna(font, context, encoding, charProcs, descriptor, widths, formatter, formatName, source, flag, program, fontName, familyName, styleName, style);
        }
        FontMetrics metrics = loaded.__n1ff5bc0073085eae35550307();
        // Without a source wrapper, the loaded transform is multiplied by the vertical flip
        // (1,0,0,-1). If that yields the identity, as when the transform already was (1,0,0,-1),
        // the flip itself is set instead. The style is reapplied when it differs from the parsed
        // FontStyle.
        if (source == null) {
            Matrix transform = metrics.bjsp();
            Matrix flip = new Matrix(1, 0, 0, -1, 0, 0);
            transform.Multiply(flip);
            metrics = metrics.bjsr(transform);
            if (metrics.bjsp().IsIdentity) {
                metrics = metrics.bjsr(flip);
            }
            if (metrics.bjsn().ecwn() != style) {
                metrics = metrics.bjsr(style);
            }
            loaded.__n0b75fc09a6723d67c4fe4253(metrics);
        } else {
            // With a source, its wrapper's transform is applied to the loaded metrics, and the
            // flip and style steps are skipped.
            Matrix sourceTransform = ((ElementWrapper)source).__n1ff5bc0073085eae35550307().bjsp();
            metrics = metrics.bjsr(sourceTransform);
            loaded.__n0b75fc09a6723d67c4fe4253(metrics);
        }
        // Interlocked keeps the static count correct when several threads finish loads at once.
        Interlocked.Increment(ref loadCount);
    }

    /// <summary>
    ///  Embeds replacements for missing glyphs.
    /// </summary>
    /// <param name="font">The font.</param>
    
    private void EmbedMissingGlyphs(ElementNode2 font) {
        // Nothing happens unless the font has the entry under this key.
        if (font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936625262)) == null) {
            return;
        }

        ElementNode2 charProcs = font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789425));
        int code;
        CodeList encoding = font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789444));
        ufn fontFile = (ufn)font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789060)).__nacc4836c4a9b4738094122df(StringTable2.ezih(936625578));
        // Unlike LoadFontProgram, an error while parsing the embedded bytes here propagates to the
        // caller.
        DeflateSource program = (DeflateSource)FontBuilder.fktm(FontFileFormat.TTF, fontFile.fatv());
        string formatName = StringTable2.ezih(936632118);
        // A 257-element list holds 256 codes plus, at index 256, the name of the formatter to use
        // in place of the fixed default.
        if (encoding.__nb1a05c444dfc26ed9065c79b() == 257) {
            formatName = encoding.__n362cb153623fbc1ff674cd3c(256).__nb2ad29ba93a5c32eaf47706f();
        }

        ICharFormatter formatter = dtp.bgyn().__n10938a922b81f88a5ced241d(formatName);
        // In the first pass, each of the 256 codes whose name differs from the fixed special name
        // is parsed, and ScopeResolver.cfnl is called for names lacking a Glyph. Only side effects
        // are used; the returned values are not kept.
        for (code = 0; code < 256; code++) {
            Identifier2 name = (Identifier2)encoding.__ned96528c0256a2dc46b7d0d1(code);
            if (!name.__nb2ad29ba93a5c32eaf47706f().Equals(StringTable2.ezih(936697714))) {
                formatter.ParseFirstChar(name.__nb2ad29ba93a5c32eaf47706f());
                if (!(charProcs.__ned96528c0256a2dc46b7d0d1(name.__nb2ad29ba93a5c32eaf47706f()) is Glyph)) {
                    ScopeResolver.cfnl(charProcs, name, null);
                }
            }
        }

        // In the second pass, every non-Glyph name in the procedures node pairs the first
        // character from ParseFirstChar with the index from cfnl. The cast to ushort keeps only
        // the low 16 bits of that index.
        foreach (FontSource2 entry in charProcs.__n80196c5bbf06282d8b50a120()) {
            Identifier2 glyphName = (Identifier2)entry;
            if (!glyphName.__nb2ad29ba93a5c32eaf47706f().Equals(StringTable2.ezih(936697714)) && !(charProcs.__ned96528c0256a2dc46b7d0d1(glyphName.__nb2ad29ba93a5c32eaf47706f()) is Glyph)) {
                char character = formatter.ParseFirstChar(glyphName.__nb2ad29ba93a5c32eaf47706f());
                uint glyphIndex = ScopeResolver.cfnl(charProcs, glyphName, null);
                program.__n6882017dafb73d7f38053d17().__n04cfa633467327f6af19a4e2((ushort)glyphIndex, character);
            }
        }

        // The program is written out in full and the resulting bytes replace the descriptor's font
        // file entry.
        MemoryStream stream = new MemoryStream();
        program.__nd470dbf85372550578bfca2a(stream);
        font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789060)).__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936625578), new ufn(stream.ToArray(), font.__n448edc9fe855d725d92c45a2()));
        stream.Dispose();
    }

    /// <summary>
    /// Scales the font descriptor values.
    /// </summary>
    /// <param name="font">The font.</param>
    /// <param name="matrix">The matrix values.</param>
    /// <param name="flag">The flag for new nodes.</param>

    private void ScaleFontDescriptor(ElementNode2 font, float[] matrix, bool flag) {
        // When the entry exists, it is replaced by a new node holding -0.2 and 0.075. These are
        // divided by matrix[3] and by its absolute value: matrix[3]=12 gives about -0.0167 and
        // 0.00625, and -12 gives +0.0167 and 0.00625. A zero matrix[3] gives infinities.
        if (font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625383)) != null) {
            ElementNode2 descriptor = new ElementNode2(flag);
            font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936625383), descriptor);
            descriptor.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936789699), new uis(-0.2f));
            descriptor.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936789739), new uis(0.075f));
            if (descriptor.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789699)) != null) {
                double offset = descriptor.__nf2bb36ee28da4a3318c5863d(StringTable2.ezih(936789699));
                offset /= matrix[3];
                descriptor.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936789699), new uis(offset));
            }

            if (descriptor.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789739)) != null) {
                double thickness = descriptor.__nf2bb36ee28da4a3318c5863d(StringTable2.ezih(936789739));
                thickness /= Math.Abs(matrix[3]);
                descriptor.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936789739), new uis(thickness));
            }
        } else if (font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936888099)) == 0) {
            ufn descendants = (ufn)font.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616344));
            int index;
            for (index = 0; index < descendants.__nb1a05c444dfc26ed9065c79b(); index++) {
                ElementNode2 child = descendants.__ne507b82aa000a0568c1a6ee2(index);
                ScaleFontDescriptor(child, matrix, flag);
            }
        }
    }

    /// <summary>
    /// Emits the text element.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="element">The element.</param>

    protected internal virtual void EmitTextElement(RenderContext2 context, ElementNode2 element) {
        // The target may be a cached node rather than the element, so the new empty node is
        // attached to whichever node is handed on.
        int type = element.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936888099));
        FontSource2 source = element.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625392));
        ElementNode2 target = ResolveTextTarget(type, element, source, context);
        target.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936620247), new ElementNode2(context.__n001d7226bf6c726a4207309e()));
        context.__nbe1c1b86f41853dd978333d3().__n0b75fc09a6723d67c4fe4253(target);
    }

    /// <summary>
    /// Gets the target of the text element.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="element">The element.</param>
    /// <param name="source">The source.</param>
    /// <param name="context">The context.</param>
    /// <returns>The cached element or the element itself.</returns>
    
    protected ElementNode2 ResolveTextTarget(int type, ElementNode2 element, FontSource2 source, RenderContext2 context) {
        // Only types 1, 3 and 32 without a source wrapper look for a cached node, trying fbit()
        // before fbiu(); the first non-null result wins, and every other case returns the element
        // itself.
        switch (type) {
        case 1:
        case 3:
        case 32: {
                if (source == null) {
                    FontSource2 baseFont = element.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789050));
                    ElementNode2 cached = ScopeResolver.cfos(baseFont, element, context.fbit());
                    if (cached != null) {
                        return cached;
                    }

                    cached = ScopeResolver.cfos(baseFont, element, context.fbiu());
                    if (cached != null) {
                        return cached;
                    }
                }

                return element;
            }
        default: {
                return element;
            }
        }
    }


    /// <summary>
    /// Clears the entry along the chain of referenced nodes.
    /// </summary>
    /// <param name="node">The node.</param>
    
    protected void ClearReferenceChain(ElementNode2 node) {
        // The starting node is left untouched. Each referenced node of kind 2, 4 to 7 or 9 has the
        // entry removed and is followed in turn, and the walk stops at a node with no reference or
        // of another kind, such as 3 or 8.
        FontSource2 reference = node.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616441));
        if (reference != null) {
            node = (ElementNode2)reference;
            int kind = node.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936616335));
            if (kind == 2 || (kind > 3 && kind < 8) || kind == 9) {
                node.__n52de986a549fe12954e02218(StringTable2.ezih(936615980));
                ClearReferenceChain(node);
            }
        }
    }

    /// <summary>
    /// Gets glyph width
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="code">The character code.</param>
    /// <returns>The width.</returns>
    
    public static float GetGlyphWidth(RenderContext2 context, int code) {
        ElementNode2 font = context.__nbe1c1b86f41853dd978333d3().__n1ff5bc0073085eae35550307();
        int fontType = font.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936888099));
        Identifier2 name;
        // Types 1, 3 and 42 map the code to a name through the font's list entry; any other type
        // uses the fixed special name, so the code does not affect the result.
        if (fontType == 1 || fontType == 3 || fontType == 42) {
            name = font.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789444)).__n362cb153623fbc1ff674cd3c(code);
        } else {
            name = new Identifier2(StringTable2.ezih(936697714));
        }

        return GetWidthFromFont(font, name);
    }

    /// <summary>
    /// Gets glyph width
    /// </summary>
    /// <param name="font">The font.</param>
    /// <param name="name">The glyph name.</param>
    /// <returns>The width.</returns>
    
    protected internal static float GetWidthFromFont(ElementNode2 font, Identifier2 name) {
        ElementNode2 widths = font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936888081));
        // A font with no widths node reports width 0 for every name.
        if (widths == null) {
            return 0f;
        }

        return ((gre)widths.__ned96528c0256a2dc46b7d0d1((FontSource2)name)).__n5c01140231049b73e5d12609();
    }

	/// <summary>
    /// Not supported for this type; always throws.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <returns>Never returns.</returns>

    public override bool CanRender(RenderContext2 context) {
        // The message is a fixed string followed by the runtime type name.
        throw new System.Exception(StringTable2.ezih(936624006) + GetType()?.ToString());
    }

    /// <summary>
    /// Checks the kind of the current state.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <returns> True or False</returns>
    protected bool IsTypeFaceFont(RenderContext2 context) {
        // The result depends only on the runtime type of the object reached from the context,
        // being true only for htj.
        return context.__nbe1c1b86f41853dd978333d3().__na8449ab9f08d63c77791466f() is htj;
    }

	/// <summary>
	/// Fills the character map from the node.
	/// </summary>
	/// <param name="node">The node.</param>
	/// <param name="charMap">The character map.</param>
	
    protected internal CharMap FillFontDescriptor(ElementNode2 node, CharMap charMap) {
        string name = node.__n5e0b0ce9043f579504199214(StringTable2.ezih(936613000));
        charMap.cped(name);
        FontSource2 entry = node.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936628129));
        // A single entry that passes the check becomes a one-element array. Otherwise the entry is
        // cast to a ufn list, and only items passing the same check fill their slots, leaving the
        // rest null.
        if (entry != null && entry.__n340f9afee20391e3157bc9a1()) {
            charMap.cpef(new ElementNode2[] { entry.__n558b2619f532c32c16a4efc7() });
        } else {
            ufn items = (ufn)entry;
            charMap.cpef(new ElementNode2[items.ghsa]);
            for (int index = 0; index < items.ghsa; index++) {
                FontSource2 item = items.__ned96528c0256a2dc46b7d0d1(index);
                if (item != null) {
                    if (item.__n340f9afee20391e3157bc9a1()) {
                        charMap.cpee()[index] = item.__n558b2619f532c32c16a4efc7();
                    }
                }
            }
        }

        // One mrf is created per slot, null slots included, so cpdx always matches cpee in length.
        charMap.cpdx = new mrf[charMap.cpee().Length];
        for (int slot = 0; slot < charMap.cpee().Length; slot++) {
            charMap.cpdx[slot] = new mrf();
        }

        // cpdn, cpdo and cpeh are set only when their entries exist with the expected types;
        // otherwise the map keeps its earlier values.
        entry = node.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789412));
        if (entry != null && entry is ufn) {
            ufn values = (ufn)entry;
            charMap.cpdn = new int[values.ghsa];
            for (int position = 0; position < values.ghsa; position++) {
                charMap.cpdn[position] = values.__n2a5ea96a67587feb086709c5(position);
            }
        }

        entry = node.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936613017));
        if (entry != null && entry is IntValue) {
            charMap.cpdo = ((IntValue)entry).__nb2ad29ba93a5c32eaf47706f();
        }

        entry = node.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936616924));
        if (entry != null && entry is IntValue) {
            charMap.cpeh(((IntValue)entry).__nb2ad29ba93a5c32eaf47706f());
        }

        // The map is stored back on the node, and the same instance is returned to the caller.
        node.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936616198), charMap);
        return charMap;
    }

    /// <summary>
    /// Embeds a subset of the font program holding the given glyphs.
    /// </summary>
    /// <param name="font">The font.</param>
    /// <param name="metrics">The font metrics.</param>
    /// <param name="glyphIds">The glyph ids.</param>
    /// <param name="codes">The codes.</param>
    /// <param name="charProcs">The glyph procedures.</param>
    /// <param name="context">The context.</param>
    /// <returns>The font, or null when the metrics hold no font.</returns>

    protected Drawable EmbedSubsetFont(Drawable font, FontMetrics metrics, List<uint> glyphIds, CodeList codes, ElementNode2 charProcs, RenderContext2 context) {
        string familyName;
        System.Drawing.FontStyle style;
        FontMetrics subsetMetrics;
        BorderStyle2 fontInfo = metrics.bjsn();
        // Without font info in the metrics, nothing is changed and null is returned.
        if (fontInfo == null) {
            return null;
        }

        Identifier2 notDef = new Identifier2(StringTable2.ezih(936697714));
        Glyph notDefGlyph = (Glyph)charProcs.__ned96528c0256a2dc46b7d0d1((FontSource2)notDef);
        string fontName = font.__n5e0b0ce9043f579504199214(StringTable2.ezih(936789050));
        object[] nameParts = ScopeResolver.cfnd(fontName);
        familyName = (string)nameParts[0];
        style = (System.Drawing.FontStyle)nameParts[1];
        // A family name with '+' at index 6, as in "ABCDEF+Name", is kept; any other form gets new
        // family and font names from ScopeResolver.cfnk, and the font name is written back onto
        // the font.
        if (familyName.IndexOf('+') != 6) {
            object[] subsetNames = ScopeResolver.cfnk(familyName, fontName);
            familyName = (string)subsetNames[0];
            fontName = (string)subsetNames[1];
        }

        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936789050), new Identifier2(fontName));
        fontInfo.ecwm();
        DeflateSource fullProgram = ScopeResolver.cfnt(fontInfo, fontName);
        // The full program is cut to the requested glyph ids. For each of FontFamily, UniqueFontId
        // and Description, brbh is called before brbg passes the new value.
        DeflateSource subset = (DeflateSource)fullProgram.__n1c4d0fdb14f785e737745077(fullProgram.__n437a764c1d3a2cd706992b6f(), (ICollection<uint>)glyphIds);
        subset.__nf9dc2f415968f3e9b279b560(familyName);
        subset.__ned40c172caf02f2804a70107(fontName);
        subset.__n38f0ee9c12522bafbd982292().dpwt().brbh(fpw.NameId.FontFamily);
        subset.__n38f0ee9c12522bafbd982292().dpwt().brbh(fpw.NameId.UniqueFontId);
        subset.__n38f0ee9c12522bafbd982292().dpwt().brbh(fpw.NameId.Description);
        subset.__n38f0ee9c12522bafbd982292().dpwt().brbg(fpw.NameId.FontFamily, familyName);
        subset.__n38f0ee9c12522bafbd982292().dpwt().brbg(fpw.NameId.UniqueFontId, subset.__n4c8fdbccf77d499cc8d0dced());
        subset.__n38f0ee9c12522bafbd982292().dpwt().brbg(fpw.NameId.Description, fontName);
        MemoryStream stream = new MemoryStream();
        subset.__nd470dbf85372550578bfca2a(stream);
        byte[] data = stream.ToArray();
        // The subset bytes replace the descriptor's font file, and type 42 is set so that
        // BuildTextObject and GetGlyphWidth take their type 42 paths for this font.
        font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789060)).__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936625578), new ufn(data, context.__n001d7226bf6c726a4207309e()));
        font.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936888099), 42);
        ImageSourceBase source = new bfh(data);
        stream.Dispose();
        duc loader = new duc();
        // A descriptor loaded from the same bytes is registered through pog.ebhn under the new
        // font name, using the object reached from the context.
        FontDescriptor2 descriptor = loader.bhbs(source, subset.__n4c8fdbccf77d499cc8d0dced());
        BorderStyle2 subsetInfo = new BorderStyle2(fontInfo.ecwt(), fontInfo.ecwn(), descriptor);
        pog.ebhn(fontName, descriptor, context.__nbe1c1b86f41853dd978333d3().__na8449ab9f08d63c77791466f());
        subsetMetrics = new FontMetrics(subsetInfo, true);
        // The same flip-then-identity check and style correction as in LoadFontProgram is applied
        // to the subset metrics.
        Matrix transform = subsetMetrics.bjsp();
        Matrix flip = new Matrix(1, 0, 0, -1, 0, 0);
        transform.Multiply(flip);
        subsetMetrics = subsetMetrics.bjsr(transform);
        if (subsetMetrics.bjsp().IsIdentity) {
            subsetMetrics = subsetMetrics.bjsr(flip);
        }

        if (subsetMetrics.bjsn().ecwn() != style) {
            subsetMetrics = subsetMetrics.bjsr(style);
        }

        // The font receives a new wrapper, a new procedures node and a new widths node, filled
        // only with the special notDef glyph and the requested glyphs.
        ElementWrapper wrapper = new ElementWrapper(subsetMetrics);
        font.__ne4d0487cedb352d52171fcd7((FontSource2)new Identifier2(StringTable2.ezih(936625392)), wrapper);
        ElementNode2 newCharProcs = new ElementNode2(font.__n448edc9fe855d725d92c45a2());
        font.__ne4d0487cedb352d52171fcd7((FontSource2)new Identifier2(StringTable2.ezih(936789425)), newCharProcs);
        ElementNode2 widths = new ElementNode2(font.__n448edc9fe855d725d92c45a2());
        font.__ne4d0487cedb352d52171fcd7((FontSource2)new Identifier2(StringTable2.ezih(936888081)), widths);
        GlyphMetrics notDefMetrics = subsetMetrics.bjsn().ecwm().dlys().asuv('\uFFFF');
        newCharProcs.__ne4d0487cedb352d52171fcd7(notDef.__nb2ad29ba93a5c32eaf47706f(), notDefGlyph);
        widths.__ne4d0487cedb352d52171fcd7(notDef.__nb2ad29ba93a5c32eaf47706f(), notDefMetrics.cfjv());
        // Each glyph id indexes codes to get a name, whose index in the old procedures node is
        // cast to char, keeping its low 16 bits. An InvalidOperationException skips that glyph,
        // leaving it with neither a procedure nor a width.
        for (int index = 0; index < glyphIds.Count; index++) {
            Identifier2 code = codes.__n362cb153623fbc1ff674cd3c((int)glyphIds[index]);
            uint glyphIndex = ScopeResolver.cfnl(charProcs, code, null);
            try {
                GlyphMetrics glyphMetrics = subsetMetrics.bjsn().ecwm().dlys().asuv((char)glyphIndex);
                Glyph glyph = new PathGlyph(glyphMetrics, subsetMetrics, code.__nb2ad29ba93a5c32eaf47706f(), glyphMetrics.cfjt());
                newCharProcs.__ne4d0487cedb352d52171fcd7((FontSource2)code, glyph);
                widths.__ne4d0487cedb352d52171fcd7(code.__nb2ad29ba93a5c32eaf47706f(), glyphMetrics.cfjv());
            } catch (System.InvalidOperationException) {
            }
        }

        CodeList codesCopy = (CodeList)codes.__nc90c9b9279db01dba08a5b4e();
        font.__ne4d0487cedb352d52171fcd7((FontSource2)new Identifier2(StringTable2.ezih(936789444)), codes);
        return font;
    }

	/// <summary>
    /// Gets the glyph indices; always null.
    /// </summary>
    /// <returns>Null.</returns>
	
    protected CodeList GetGlyphIndices(List<int> indices) {
        return null;
    }

	#endregion
}

#pragma warning restore 612, 618
#pragma warning restore 612, 618
