/// <summary>
/// Selects the object types (text, vector, raster or all) that a content operation applies to.
/// </summary>
internal sealed class ObjectTypeFilter : ContentOperatorBase
{
    /// <summary>
    /// Classify fills these four slots from parsed content, and the setters can replace them; Apply
    /// and WriteTo both read them, and any slot may stay null.
    /// </summary>
    private ContentObject _textObjects;
    private ContentObject _vectorObjects;
    private ContentObject _rasterObjects;
    private ContentObject _allObjects;

    /// <summary>
    /// Only the first non-null slot, checked in the order text, vector, raster, all, takes effect.
    /// For example, if both _vectorObjects and _allObjects are set, only the vector selection's
    /// category changes. The writer must be an ITextBlockWriter, or the cast throws
    /// InvalidCastException.
    /// </summary>
    public override void Apply(IDocumentWriter writer)
    {
        ITextBlockWriter textWriter = (ITextBlockWriter)writer;

        if (_textObjects != null)
        {
            // The slot's integer parameter is cast straight to ObjectCategory and is not
            // range-checked here.
            int param = ContentOperatorBase.GetIntParam(_textObjects);
            textWriter.GetObjectSelection().GetTextObjects().SetCategory((ObjectCategory)param);
            return;
        }

        if (_vectorObjects != null)
        {
            int param = ContentOperatorBase.GetIntParam(_vectorObjects);
            textWriter.GetObjectSelection().GetVectorObjects().SetCategory((ObjectCategory)param);
            return;
        }

        if (_rasterObjects != null)
        {
            int param = ContentOperatorBase.GetIntParam(_rasterObjects);
            textWriter.GetObjectSelection().GetRasterObjects().SetCategory((ObjectCategory)param);
            return;
        }

        if (_allObjects != null)
        {
            // The parameter is read once, and that same category is set on the text, vector and
            // raster selections.
            ObjectCategory category = (ObjectCategory)ContentOperatorBase.GetIntParam(_allObjects);
            textWriter.GetObjectSelection().GetTextObjects().SetCategory(category);
            textWriter.GetObjectSelection().GetVectorObjects().SetCategory(category);
            textWriter.GetObjectSelection().GetRasterObjects().SetCategory(category);
        }
    }

    public override string Code() => ContentOperatorBase.GetTypeString(148);

    /// <summary>
    /// The four parameters are written in a fixed order: text, vector, raster, all. The operator
    /// byte 148, the same code passed to GetTypeString in Code, comes after them.
    /// </summary>
    public override void WriteTo(ContentWriter2 writer)
    {
        ContentOperatorBase.WriteParam(_textObjects, writer);
        ContentOperatorBase.WriteParam(_vectorObjects, writer);
        ContentOperatorBase.WriteParam(_rasterObjects, writer);
        ContentOperatorBase.WriteParam(_allObjects, writer);
        writer.WriteByte(148);
    }

    /// <summary>
    /// The four checks are independent. A later content object with the same command replaces the
    /// earlier one in its slot, and content with any other command is ignored.
    /// </summary>
    protected internal override void Classify(ContentObject content)
    {
        if (content.GetCommand() == PclCommand.TextObjects)
        {
            _textObjects = content;
        }
        if (content.GetCommand() == PclCommand.VectorObjects)
        {
            _vectorObjects = content;
        }
        if (content.GetCommand() == PclCommand.RasterObjects)
        {
            _rasterObjects = content;
        }
        if (content.GetCommand() == PclCommand.AllObjectTypes)
        {
            _allObjects = content;
        }
    }

    public ContentObject GetTextObjectSelection()
    {
        return _textObjects;
    }

    public void SetTextObjectSelection(ContentObject textObjects)
    {
        _textObjects = textObjects;
    }

    public ContentObject GetVectorObjectSelection()
    {
        return _vectorObjects;
    }

    public void SetVectorObjectSelection(ContentObject vectorObjects)
    {
        _vectorObjects = vectorObjects;
    }

    public ContentObject GetRasterObjectSelection()
    {
        return _rasterObjects;
    }

    public void SetRasterObjectSelection(ContentObject rasterObjects)
    {
        _rasterObjects = rasterObjects;
    }

    public ContentObject GetAllObjectSelection()
    {
        return _allObjects;
    }

    public void SetAllObjectSelection(ContentObject allObjects)
    {
        _allObjects = allObjects;
    }
}
