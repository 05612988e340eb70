/*
 * Keeps eleven numeric entries as named children of a stream-backed node built on LayeredContent.
 * The constructor wraps each int argument in a number object from PdfObjectFactory and stores it
 * through the matching setter. Each setter adds a child under a key that StringDecoder2.GetString
 * returns for a fixed number. Each getter reads back the child under the same key and returns its
 * GetSm() result. Every getter except GetStateAt goes through GetNumericValue, so those getters
 * return null when the key is absent.
 */
using System.Collections;
using System.Collections.Generic;

#pragma warning disable CS0419
#pragma warning disable CS1587
#pragma warning disable CS1591

internal sealed class ConfigStore : LayeredContent, IGraphicsStateCollection, PdfStream, INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
    #region constructor

    /// <summary>
    /// The base constructor receives the stream first, so the eleven setter calls below add their
    /// children to a node that is already initialised. All eleven values are written, so a freshly
    /// built store has every key present.
    /// </summary>
    internal ConfigStore(PdfStream stream, int stateAt, int stateCount, int fill, int stroke, int font, int spacing,
                         int clip, int matrix, int color, int image, int shadow)
        : base(stream)
    {
        this.SetStateAt(PdfObjectFactory.CreateNumber(stateAt));
        this.SetStateCount(PdfObjectFactory.CreateNumber(stateCount));
        this.SetFillState(PdfObjectFactory.CreateNumber(fill));
        this.SetStrokeState(PdfObjectFactory.CreateNumber(stroke));
        this.SetFontState(PdfObjectFactory.CreateNumber(font));
        this.SetSpacingState(PdfObjectFactory.CreateNumber(spacing));
        this.SetClipState(PdfObjectFactory.CreateNumber(clip));
        this.SetMatrixState(PdfObjectFactory.CreateNumber(matrix));
        this.SetColorState(PdfObjectFactory.CreateNumber(color));
        this.SetImageState(PdfObjectFactory.CreateNumber(image));
        this.SetShadowState(PdfObjectFactory.CreateNumber(shadow));
    }

    #endregion

    /// <summary>
    /// Tests ContainsKey before calling GetChild, so an absent entry gives null instead of whatever
    /// GetChild does for a missing key. Callers of the getters built on this must handle null.
    /// </summary>
    private INumericValue GetNumericValue(string name)
    {
        if (this.ContainsKey(name))
        {
            return this.GetChild(name).GetSm();
        }

        return null;
    }
    #region property

    /// <summary>
    /// Unlike the other getters, this calls GetChild directly with no ContainsKey check. Its result
    /// for a missing entry therefore depends on GetChild. After the constructor has run, the entry
    /// is present.
    /// </summary>
    public INumericValue GetStateAt() { return this.GetChild(StringDecoder2.GetString(1580566002)).GetSm(); }

    /// <summary>
    /// The explicit cast to IStreamObject throws InvalidCastException if the value's type does not
    /// implement that interface. A null value passes the cast unchanged.
    /// </summary>
    public void SetStateAt(INumericValue value) { this.AddChild(StringDecoder2.GetString(1580566002), (IStreamObject)value); }

    public INumericValue GetStateCount() { return this.GetNumericValue(StringDecoder2.GetString(1580565898)); }

    public void SetStateCount(INumericValue value) { this.AddChild(StringDecoder2.GetString(1580565898), (IStreamObject)value); }

    public INumericValue GetFillState() { return this.GetNumericValue(StringDecoder2.GetString(1580565986)); }

    public void SetFillState(INumericValue value) { this.AddChild(StringDecoder2.GetString(1580565986), (IStreamObject)value); }

    public INumericValue GetStrokeState() { return this.GetNumericValue(StringDecoder2.GetString(1580727373)); }

    public void SetStrokeState(INumericValue value) { this.AddChild(StringDecoder2.GetString(1580727373), (IStreamObject)value); }

    public INumericValue GetFontState() { return this.GetNumericValue(StringDecoder2.GetString(1580565802)); }

    public void SetFontState(INumericValue value) { this.AddChild(StringDecoder2.GetString(1580565802), (IStreamObject)value); }

    public INumericValue GetSpacingState() { return this.GetNumericValue(StringDecoder2.GetString(1580565914)); }

    public void SetSpacingState(INumericValue value) { this.AddChild(StringDecoder2.GetString(1580565914), (IStreamObject)value); }

    public INumericValue GetClipState() { return this.GetNumericValue(StringDecoder2.GetString(1580727643)); }

    public void SetClipState(INumericValue value) { this.AddChild(StringDecoder2.GetString(1580727643), (IStreamObject)value); }

    public INumericValue GetMatrixState() { return this.GetNumericValue(StringDecoder2.GetString(1580565778)); }

    public void SetMatrixState(INumericValue value) { this.AddChild(StringDecoder2.GetString(1580565778), (IStreamObject)value); }

    public INumericValue GetColorState() { return this.GetNumericValue(StringDecoder2.GetString(1580565978)); }

    public void SetColorState(INumericValue value) { this.AddChild(StringDecoder2.GetString(1580565978), (IStreamObject)value); }

    public INumericValue GetImageState() { return this.GetNumericValue(StringDecoder2.GetString(1580666656)); }

    public void SetImageState(INumericValue value) { this.AddChild(StringDecoder2.GetString(1580666656), (IStreamObject)value); }

    public INumericValue GetShadowState() { return this.GetNumericValue(StringDecoder2.GetString(1580727562)); }

    public void SetShadowState(INumericValue value) { this.AddChild(StringDecoder2.GetString(1580727562), (IStreamObject)value); }

    #endregion
}
