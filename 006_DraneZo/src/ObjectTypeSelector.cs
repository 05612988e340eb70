using Aspose.Pcl.Creader.Attr;

internal sealed class ObjectTypeSelector : AttributeValue2
{
    private Attribute3 _activeTextObjectsType;
    private Attribute3 _activeVectorObjectsType;
    private Attribute3 _activeRasterObjectsType;
    private Attribute3 _activeAllObjectsType;
    /// <summary>
    /// Applies at most one attribute: the first set one in the order text, vector, raster, all. The
    /// others are ignored even if set.
    /// </summary>
    public override void ApplyEntry(RenderContext2 context)
    {
        // The context must also implement IIndexedCollection, or this cast throws
        // InvalidCastException.
        IIndexedCollection merger = (IIndexedCollection)(object)context;
        if (_activeTextObjectsType != null)
        {
            int value = GetIntValue(_activeTextObjectsType);
            merger.GetMergeRules().GetMergeRestrictionsForTextOps().Apply((LayoutMode2)value);
        }
        else if (_activeVectorObjectsType != null)
        {
            int value = GetIntValue(_activeVectorObjectsType);
            merger.GetMergeRules().GetMergeRestrictionsForVectorOps().Apply((LayoutMode2)value);
        }
        else if (_activeRasterObjectsType != null)
        {
            int value = GetIntValue(_activeRasterObjectsType);
            merger.GetMergeRules().GetMergeRestrictionsForRasterOps().Apply((LayoutMode2)value);
        }
        else if (_activeAllObjectsType != null)
        {
            int value = GetIntValue(_activeAllObjectsType);
            // One mode is applied to all three object kinds, in the order text, vector, raster.
            LayoutMode2 onlyType = (LayoutMode2)value;
            merger.GetMergeRules().GetMergeRestrictionsForTextOps().Apply(onlyType);
            merger.GetMergeRules().GetMergeRestrictionsForVectorOps().Apply(onlyType);
            merger.GetMergeRules().GetMergeRestrictionsForRasterOps().Apply(onlyType);
        }
    }

    public override string OperatorName
    {
        get { return ToHexString(148); }
    }

    /// <summary>
    /// Attributes are written in a fixed order, and the operator code comes only after all of them.
    /// </summary>
    public override void WriteTo(Emitter4 emitter)
    {
        WriteAttribute(_activeTextObjectsType, emitter);
        WriteAttribute(_activeVectorObjectsType, emitter);
        WriteAttribute(_activeRasterObjectsType, emitter);
        WriteAttribute(_activeAllObjectsType, emitter);
        emitter.Emit(148);
    }

    /// <summary>
    /// The checks run independently, so a later attribute with the same name replaces an earlier
    /// one.
    /// </summary>
    protected internal override void VisitNode(Attribute3 attr)
    {
        if (attr.GetAttrName() == AttrName.TextObjects)
            _activeTextObjectsType = attr;
        if (attr.GetAttrName() == AttrName.VectorObjects)
            _activeVectorObjectsType = attr;
        if (attr.GetAttrName() == AttrName.RasterObjects)
            _activeRasterObjectsType = attr;
        if (attr.GetAttrName() == AttrName.AllObjectTypes)
            _activeAllObjectsType = attr;
    }

    public Attribute3 GetTextObjects()
    {
        return _activeTextObjectsType;
    }

    public void SetTextObjects(Attribute3 activeTextObjectsType)
    {
        this._activeTextObjectsType = activeTextObjectsType;
    }

    public Attribute3 GetVectorObjects()
    {
        return _activeVectorObjectsType;
    }

    public void SetVectorObjects(Attribute3 activeVectorObjectsType)
    {
        this._activeVectorObjectsType = activeVectorObjectsType;
    }

    public Attribute3 GetRasterObjects()
    {
        return _activeRasterObjectsType;
    }

    public void SetRasterObjects(Attribute3 activeRasterObjectsType)
    {
        this._activeRasterObjectsType = activeRasterObjectsType;
    }

    public Attribute3 GetAllObjects()
    {
        return _activeAllObjectsType;
    }

    public void SetAllObjects(Attribute3 activeAllObjectsType)
    {
        this._activeAllObjectsType = activeAllObjectsType;
    }
}
