/*
 * Wraps a stream object: the constructor builds a stream dictionary with a name entry and five
 * numeric entries set to 1, attaches empty content and stores the stream as this node's value.
 * Accessors read entries back through GetResources3, while the box, graphics-state map, operator
 * collection, operator node and resources are created on first use and cached in fields.
 */
using System;
using System.Text;

internal sealed class PageContent2 : DocumentNodeBase, IPageContent2, System.IDisposable
{
    private IAxisRange box;
    private INode2 operatorNode;
    private IDocumentNodeMap resourceMap;
    private DraneZo.OperatorCollection operators;
    private DraneZo.Resources resources;
    public PageContent2(DocumentContext context) : base(context)
    {
        // Every numeric entry starts at 1, so a new instance reads 1 for rotation, unit, title and
        // description until those entries are changed.
        INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(context, default(bool?));
        dictionary.SetChild(StringDecoder2.GetString(1580725613), PdfObjectFactory.CreateName(StringDecoder2.GetString(1580292658)));
        dictionary.SetChild(StringDecoder2.GetString(1580231879), PdfObjectFactory.CreateNumber(1));
        dictionary.SetChild(StringDecoder2.GetString(1580572613), PdfObjectFactory.CreateNumber(1));
        dictionary.SetChild(StringDecoder2.GetString(1580232575), PdfObjectFactory.CreateNumber(1));
        dictionary.SetChild(StringDecoder2.GetString(1580232451), PdfObjectFactory.CreateNumber(1));
        dictionary.SetChild(StringDecoder2.GetString(1580232471), PdfObjectFactory.CreateNumber(1));
        IStreamSession content = PdfObjectFactory.CreateStreamContent(ResultFactory3.CreateByKind(ObjectKind3.Stream), dictionary, new byte[0]);
        PdfStream stream = PdfObjectFactory.CreateStream(context, content);
        Value(stream);
    }
    public PageRotation GetRotation()
    {
        return (PageRotation)GetResources3().GetChild(StringDecoder2.GetString(1580572613)).GetSm().IntValue();
    }
    public PatternType GetUnit()
    {
        return (PatternType)GetResources3().GetChild(StringDecoder2.GetString(1580232575)).GetSm().IntValue();
    }
    public IAxisRange GetBox()
    {
        // Built once from the coordinate entry and cached, so later edits to that entry are not
        // seen here.
        if (box == null)
        {
            IMutableNodeList coordinates = GetResources3().GetChild(StringDecoder2.GetString(1580232462)).GetSdl();
            box = PdfObjectFactory.CreateRectangle(coordinates);
        }
        return box;
    }
    public double GetBoxWidth()
    {
        // Width is right minus left and height is bottom minus top; for example, left 0 and right
        // 612 give a width of 612.
        double right = GetBox().GetRight();
        return right - GetBox().GetLeft();
    }
    public double GetBoxHeight()
    {
        double bottom = GetBox().GetBottom();
        return bottom - GetBox().GetTop();
    }
    public bool IsLarge()
    {
        // Both values must exceed three times the box size: title 350 against width 100 passes
        // (350 > 300), then description is checked against three times the height; failing the
        // first check skips the second.
        double title = GetTitle().DoubleValue();
        if (!(title > GetBoxWidth() * 3.0))
        {
            return false;
        }
        return GetDescription().DoubleValue() > GetBoxHeight() * 3.0;
    }
    public INumericValue GetTitle()
    {
        return GetResources3().GetChild(StringDecoder2.GetString(1580232451)).GetSm();
    }
    public INumericValue GetDescription()
    {
        return GetResources3().GetChild(StringDecoder2.GetString(1580232471)).GetSm();
    }
    public IDocumentNodeMap GetParent()
    {
        if (resourceMap != null)
        {
            return resourceMap;
        }
        // A missing entry yields a graphics state over a new empty stream dictionary; either way
        // the result is cached for later calls.
        INamedValueMap map = GetResources3().GetChild(StringDecoder2.GetString(1580206073)).GetNamedValueMap();
        if (map != null)
        {
            resourceMap = PdfObjectFactory.CreateGraphicsState(map);
        }
        else
        {
            DocumentContext context = this;
            resourceMap = PdfObjectFactory.CreateGraphicsState(PdfObjectFactory.CreateStreamDictionary(context, default(bool?)));
        }
        return resourceMap;
    }
    public PdfStream GetStreamSource()
    {
        return (PdfStream)Resolve();
    }
    public DraneZo.OperatorCollection Contents
    {
        get
        {
            if (operators == null)
            {
                operators = new DraneZo.OperatorCollection(this, this);
            }
            return operators;
        }
    }
    public INode2 GetOperators()
    {
        if (operatorNode == null)
        {
            // The flag is true only when rotation equals PageRotation.On180, and the node is
            // cached, so a later rotation change does not rebuild it.
            operatorNode = PdfObjectFactory.CreateXObject(GetStreamSource(), GetParent(), GetRotation() == PageRotation.On180);
        }
        return operatorNode;
    }
    public DraneZo.Resources Resources
    {
        get
        {
            // Unlike GetResources, this property only creates resources when the dictionary has
            // that entry and otherwise returns null.
            if (resources == null && GetResources3().ContainsKey(StringDecoder2.GetString(1580206073)))
            {
                GetResources();
            }
            return resources;
        }
    }
    public DraneZo.Resources GetResources()
    {
        if (resources == null)
        {
            resources = DraneZo.Resources.Create(this);
        }
        return resources;
    }
    public void Dispose()
    {
        // Only a collection that was already created is disposed; Contents then returns that
        // existing collection instead of making a new one.
        if (operators != null)
        {
            Contents.Dispose();
        }
    }
}
