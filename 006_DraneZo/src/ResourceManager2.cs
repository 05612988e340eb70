/*
 * Keeps one document's font, pattern, graphics-state and image resources. They are created on
 * demand, with fonts cached by key, texture paints by paint and images by content hash. Writing
 * takes two passes: WriteResourceEntries emits, for each non-empty kind, a named dictionary
 * mapping labels to identifiers, and WriteAllObjects renders the objects themselves. Fonts live in
 * their own keyed dictionary, so the methods that cover all kinds handle Font on a separate path.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>Represents a collection of embedded document resources.</summary>
internal sealed class ResourceManager2
{
    private readonly RenderContext4 document;
    /// <summary>
    /// Filled once by the static constructor with a NamePair2 for each of four kinds; for a kind
    /// not listed, the indexer gives null and the name readers fail on the field access.
    /// </summary>
    private static readonly Hashtable dictionaryNames;
    /// <summary>
    /// Keyed by ResourceKey, so requests with the same font file, family and kind share one writer.
    /// </summary>
    private readonly Dictionary<ResourceManager2.ResourceKey, GlyphLayoutBase> fonts = new Dictionary<ResourceManager2.ResourceKey, GlyphLayoutBase>();
    private readonly LookupTable3<object> patterns = new LookupTable3<object>();
    private readonly LookupTable3<object> graphicsStates = new LookupTable3<object>();
    private readonly LookupTable3<object> xObjects = new LookupTable3<object>();
    /// <summary>
    /// Maps each texture paint to the brush made for it, so a texture becomes a brush only once.
    /// </summary>
    private readonly ObjectRegistry2 paintRegistry = new ObjectRegistry2();

    /// <summary>Initializes a new instance of the <see cref="ResourceManager2"/> class.</summary>
    /// <param name="document">The owning document.</param>
    internal ResourceManager2(RenderContext4 document)
    {
        this.document = document;
    }

    static ResourceManager2()
    {
        dictionaryNames = new Hashtable();
        // Font is listed even though GetResources has no Font case, because WriteFontResources
        // still needs its dictionary name.
        dictionaryNames.Add(ResourceKind.Font, new NamePair2(StringDecoder2.GetString(1580727635), StringDecoder2.GetString(1580565794)));
        dictionaryNames.Add(ResourceKind.Pattern, new NamePair2(StringDecoder2.GetString(1580292658), StringDecoder2.GetString(1580727666)));
        dictionaryNames.Add(ResourceKind.ExtGState, new NamePair2(StringDecoder2.GetString(1580250524), StringDecoder2.GetString(1580250540)));
        dictionaryNames.Add(ResourceKind.XObject, new NamePair2(StringDecoder2.GetString(1580250535), StringDecoder2.GetString(1580565930)));
    }
    
    internal int CountResources(ResourceKind type)
    {
        // Font is counted from the font dictionary because GetResources throws for it.
        return type == ResourceKind.Font 
            ? this.fonts.Count 
            : this.GetResources(type).Count;
    }
    
    internal GlyphLayoutBase FindResource(ResourceManager2.ResourceKey key)
    {
        return !this.fonts.ContainsKey(key) 
            ? null 
            : this.fonts[key];
    }
    
    internal GlyphLayoutBase GetOrCreateResource(IFontMetrics style, FontStyle3 fontFamily, bool mayorEqualsPagefonts, Context7 weight)
    {
        FontKind fontType;
        // Serif styles get Bold when symbolic and Italic otherwise; other styles get Regular or
        // RegularNotEmbedded depending on the flag.
        if (style.IsSerif())
        {
            fontType = style.IsSymbolic() ? FontKind.Bold : FontKind.Italic;
        }
        else
        {
            fontType = mayorEqualsPagefonts ? FontKind.Regular : FontKind.RegularNotEmbedded;
        }
        // The kind is part of the key, so one font file and family can back several writers, one
        // per kind.
        var key = new ResourceManager2.ResourceKey(style, fontFamily, fontType);
        var result = this.fonts.ContainsKey(key) ? this.fonts[key] : null;
        // weight is used only when the writer is first created; a later call with the same key but
        // a different weight returns the existing writer.
        if (result == null)
        {
            result = GlyphLayoutBase.Create(this.document, fontFamily, style, fontType, weight);
            this.fonts.Add(key, result);
        }
        return result;
    }
    
    internal BrushBase GetOrCreateFont(IPaint colorSpace)
    {
        BrushBase retColorSpace;
        // Texture paints are created once and then found again through paintRegistry. Every other
        // paint gets a new brush on each call, stored in patterns under its label.
        if (ObjectRegistry2.IsTexture(colorSpace))
        {
            if (!this.paintRegistry.Contains(colorSpace))
            {
                retColorSpace = BrushBase.Create(colorSpace, this.document);
                this.patterns[retColorSpace.GetLabel()] = retColorSpace;
                this.paintRegistry.Register(colorSpace, retColorSpace);
            }
            else
            {
                retColorSpace = this.paintRegistry.Find(colorSpace);
            }
        }
        else
        {
            retColorSpace = BrushBase.Create(colorSpace, this.document);
            this.patterns[retColorSpace.GetLabel()] = retColorSpace;
        }
        
        return retColorSpace;
    }

    internal ScaledPaint CreateShading()
    {
        // No reuse: each call creates a new state and stores it in graphicsStates under its label.
        var state = new ScaledPaint(this.document);
        this.graphicsStates[state.GetLabel()] = state;
        return state;
    }

    internal ImageEncoder2 GetOrCreateImage(byte[] data)
    {
        // The key is derived from a hash of the image bytes, so identical data always yields the
        // same key.
        string key = string.Format(StringDecoder2.GetString(1580725153), GuidConverter2.HashBytes(data));
        ImageEncoder2 res;
        // This cache lives on the document writer, so managers of the same document reuse one
        // ImageEncoder2 for identical bytes; the cast assumes that every entry under such a key is
        // an ImageEncoder2.
        if (!this.document.GetDocumentWriter().xObjects.ContainsKey(key))
        {
            res = new ImageEncoder2(this.document, data);
            this.document.GetDocumentWriter().xObjects.Add(key, res);
        }
        else
        {
            res = (ImageEncoder2)this.document.GetDocumentWriter().xObjects[key];
        }
        // The image is also recorded locally so this manager's XObject dictionary lists it; an
        // existing key is updated rather than added a second time.
        if (this.xObjects.ContainsKey(key))
        {
            this.xObjects[key] = res;
        }
        else
        {
            this.xObjects.Add(key, res);
        }
        return res;
    }
    
    internal void WriteResourceEntries(StreamTableWriter pdfWriter)
    {
        // Kinds are written in a fixed order, and an empty kind writes nothing, not even its name.
        WriteFontResources(ResourceKind.Font, pdfWriter);
        WriteResourceDictionary(ResourceKind.Pattern, pdfWriter);
        WriteResourceDictionary(ResourceKind.ExtGState, pdfWriter);
        WriteResourceDictionary(ResourceKind.XObject, pdfWriter);
    }

    internal void WriteAllObjects(StreamTableWriter pdfWriter)
    {
        // Objects are rendered in the same kind order as the dictionary entries.
        WriteObjects(this.fonts, pdfWriter);
        WriteObjects(this.patterns, pdfWriter);
        WriteObjects(this.graphicsStates, pdfWriter);
        WriteObjects(this.xObjects, pdfWriter);
    }

    /// <summary>Writes the specified dictionary to a PDF document.</summary>
    /// <param name="type">The type of the resource.</param>
    /// <param name="pdfWriter">Writer of the PDF document.</param>
    private void WriteResourceDictionary(ResourceKind type, StreamTableWriter pdfWriter)
    {
        var resources = this.GetResources(type);
        if (resources.Count == 0)
        {
            return;
        }
        
        // The dictionary name from GetResourceName is formatted through the same decoded template
        // that each entry label uses.
        pdfWriter.WriteRaw(StringDecoder2.GetString(1580293588), ResourceManager2.GetResourceName(type));
        pdfWriter.WriteBeginEntry();
        
        foreach (ItemBase res in resources.Values)
        {
            pdfWriter.WriteNameValue(string.Format(StringDecoder2.GetString(1580293588), res.GetLabel()), res.GetIdentifier());
        }
        
        pdfWriter.WriteEndArray();
    }

    /// <summary>Writes the font dictionary to a PDF document.</summary>
    /// <param name="type">The type of the font resources.</param>
    /// <param name="pdfWriter">Writer of the PDF document.</param>
    private void WriteFontResources(ResourceKind type, StreamTableWriter pdfWriter)
    {
        if (this.fonts.Count == 0)
        {
            return;
        }
        
        // type is used only for the name lookup; the entries always come from the font dictionary.
        pdfWriter.WriteRaw(StringDecoder2.GetString(1580293588), ResourceManager2.GetResourceName(type));
        pdfWriter.WriteBeginEntry();
        
        foreach (GlyphLayoutBase res in this.fonts.Values)
        {
            // Each font writer is cast to ItemBase to read its label and identifier.
            ItemBase nonEmbeddedResource = (ItemBase)res;
            pdfWriter.WriteNameValue(string.Format(StringDecoder2.GetString(1580293588), nonEmbeddedResource.GetLabel()), nonEmbeddedResource.GetIdentifier());
        }
        
        pdfWriter.WriteEndArray();
    }

    /// <summary>Writes the resources of a dictionary to a PDF document.</summary>
    /// <param name="dictionary">The dictionary.</param>
    /// <param name="pdfWriter">Destination PDF document.</param>
    private static void WriteObjects(LookupTable3<object> dictionary, StreamTableWriter pdfWriter)
    {
        if (dictionary.Count == 0)
        {
            return;
        }
        
        foreach (object il in dictionary.Values)
        {
            ((ItemBase)il).Render(pdfWriter);
        }
    }

    private static void WriteObjects(Dictionary<ResourceManager2.ResourceKey, GlyphLayoutBase> dictionary, StreamTableWriter pdfWriter)
    {
        if (dictionary.Count == 0)
        {
            return;
        }
        
        foreach (GlyphLayoutBase il in dictionary.Values)
        {
            ((ItemBase)il).Render(pdfWriter);
        }
    }

    /// <summary>Gets the dictionary name registered for the specified resource type.</summary>
    /// <param name="type">The type of the resource.</param>
    /// <returns>The name of the resources dictionary.</returns>
    internal static string GetResourceName(ResourceKind type)
    {
        return ((NamePair2)ResourceManager2.dictionaryNames[type]).genc;
    }

    /// <summary>Gets the second name registered for the specified resource type.</summary>
    /// <param name="type">The type of the resource.</param>
    /// <returns>The second name registered for the resource type.</returns>
    internal static string GetResourceSuffix(ResourceKind type)
    {
        return ((NamePair2)ResourceManager2.dictionaryNames[type]).gend;
    }
    
    /// <summary>Gets the resources dictionary corresponding with the specified type.</summary>
    /// <param name="type">The type of the resource.</param>
    /// <returns>A resources dictionary corresponding with the specified type.</returns>
    private LookupTable3<object> GetResources(ResourceKind type)
    {
        switch (type)
        {
            case ResourceKind.Pattern:
                return this.patterns;
            case ResourceKind.ExtGState:
                return this.graphicsStates;
            case ResourceKind.XObject:
                return this.xObjects;
        }

        // Reached for Font and for any kind without a case above.
        throw new System.InvalidOperationException(StringDecoder2.GetString(1580250549));
    }

    /// <summary>Represents the identifier of the resource.</summary>
    /// <remarks>It is defined to ensure that two equal fonts don't repeat in the pdf structure for each type variation.</remarks>
    internal sealed class ResourceKey : System.IEquatable<ResourceManager2.ResourceKey>
    {
        private readonly IPayloadSource fontFile;
        private readonly FontStyle3 fontFamily;
        private readonly FontKind fontKind;

        public ResourceKey(IFontMetrics style, FontStyle3 fontFamily, FontKind type)
        {
            // Only the font file is kept from the style, so two styles that share a font file give
            // equal keys when family and kind also match.
            this.fontFile = style.GetFontFile();
            this.fontFamily = fontFamily;
            this.fontKind = type;
        }

        public bool Equals(ResourceManager2.ResourceKey other)
        {
            if (other == null)
            {
                return false;
            }
            // Font files are compared with Equals, so two distinct files never count as the same key.
            return this.fontFile.Equals(other.fontFile) && 
                   this.fontFamily == other.fontFamily && 
                   this.fontKind == other.fontKind;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // The reference check returns early for the same instance; an object of another
            // runtime type is never equal.
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return this.Equals((ResourceManager2.ResourceKey)obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same three fields that Equals compares, so equal keys always hash alike,
            // which the font dictionary's lookups rely on.
            return HashCombiner2.Combine(
                this.fontFile.GetHashCode(),
                this.fontFamily.GetHashCode(),
                this.fontKind.GetHashCode()
                );
        }

        public static bool operator ==(ResourceManager2.ResourceKey left, ResourceManager2.ResourceKey right)
        {
            // object.Equals returns true for two nulls and false when only one side is null;
            // otherwise it calls the overridden Equals.
            return object.Equals(left, right);
        }

        public static bool operator !=(ResourceManager2.ResourceKey left, ResourceManager2.ResourceKey right)
        {
            return !object.Equals(left, right);
        }
    }
}
