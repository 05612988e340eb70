/*
 * Translates node add, remove and process notifications into calls on an ILocalizer. Each add
 * notification sends the node's type name and a RecordTable of parameters to the localizer's
 * Convert, Format or Parse method, and Convert and Parse results are stored as the node's parent.
 * Each removal calls SetKey with the node's type name. The Process methods do both steps in one
 * call. Adding and removing a document set the localizer to the current culture and then reset it.
 */
using System.Globalization;

internal sealed class TreeEmitter : RenderHostBase
{
    private ILocalizer localizer;

    public TreeEmitter(ILocalizer containersSizesEstimator)
    {
        localizer = containersSizesEstimator;
    }

    public override void BeginSession()
    {
    }

    public override void EndSession()
    {
    }

    /// <summary>
    /// Culture is read when the document is added, so a later change of the thread's culture does
    /// not reach the localizer until the next document is added.
    /// </summary>
    public override void AddPxmListener(Declaration2 document)
    {
        var culture = CultureInfo.CurrentCulture;
        localizer.SetCulture(culture);
    }

    /// <summary>
    /// Clears the localizer state set up when the document was added.
    /// </summary>
    public override void RemovePxmListener(Declaration2 document)
    {
        localizer.Reset();
    }

    /// <summary>
    /// Block areas, markers, TemplateElement2 nodes, link properties, character cells and child
    /// builders go through ConvertNode, which attaches the localizer result as the node's parent.
    /// Most other node kinds go through FormatNode.
    /// </summary>
    public override void AddIswListener(BlockArea absorber)
    {
        ConvertNode(absorber);
    }

    public override void RemoveIswListener(BlockArea absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddVboListener(DocumentMarker absorber)
    {
        ConvertNode(absorber);
    }

    public override void RemoveVboListener(DocumentMarker absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddTciListener(TemplateElement2 absorber)
    {
        ConvertNode(absorber);
    }

    public override void RemoveTciListener(TemplateElement2 absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddFviListener(NamespaceRule absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveFviListener(NamespaceRule absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddObqListener(ComputedStyleBox absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveObqListener(ComputedStyleBox absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddOgrListener(BoxModel absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveOgrListener(BoxModel absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddSvvListener(ShapeLayer3 absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveSvvListener(ShapeLayer3 absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddLncListener(AssignNode absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveLncListener(AssignNode absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddHgpListener(RegisteredComponent absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveHgpListener(RegisteredComponent absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddOurListener(BridgeNode absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveOurListener(BridgeNode absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddOrcListener(ScopedElement absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveOrcListener(ScopedElement absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddDwhListener(ProfileComponent absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveDwhListener(ProfileComponent absorber)
    {
        ReleaseNode(absorber);
    }

    /// <summary>
    /// Adds a repetition count parameter only when there is more than one strip. Three strips add
    /// the value "3", while one or zero strips add nothing.
    /// </summary>
    public override void AddHuhListener(ImageXObjectInfo absorber)
    {
        RecordTable parameters = new RecordTable();
        int repetitionsCount = absorber.GetStripCount();

        if (repetitionsCount > 1)
            AddParameter(parameters, StringDecoder2.GetString(1580663430), repetitionsCount.ToString());

        FormatNode(absorber, parameters);
    }

    public override void RemoveHuhListener(ImageXObjectInfo absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddBnwListener(BlockLayoutRenderer absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveBnwListener(BlockLayoutRenderer absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddAbkjListener(FlowLayoutBlock absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveAbkjListener(FlowLayoutBlock absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddRljListener(TrackedElement absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveRljListener(TrackedElement absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddTgbListener(AttachableItem absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveTgbListener(AttachableItem absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddLxListener(ScriptElement absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveLxListener(ScriptElement absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddZpgListener(LinkProperties absorber)
    {
        ConvertNode(absorber);
    }

    public override void RemoveZpgListener(LinkProperties absorber)
    {
        ReleaseNode(absorber);
    }

    /// <summary>
    /// Parses and releases in one call, so the localizer receives Parse and then SetKey for the
    /// same type name.
    /// </summary>
    public override void ProcessAox(SourceFileInfo absorber)
    {
        ParseElement(absorber);
        ReleaseNode(absorber);
    }

    public override void AddAayiListener(LocatedElement absorber)
    {
        ParseElement(absorber);
    }

    public override void RemoveAayiListener(LocatedElement absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddMcnListener(RequestRouter absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveMcnListener(RequestRouter absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddBhcListener(AnnotationHandler absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveBhcListener(AnnotationHandler absorber)
    {
        ReleaseNode(absorber);
    }

    public override void AddKxxListener(TemplateElement absorber)
    {
        FormatNode(absorber);
    }

    public override void RemoveKxxListener(TemplateElement absorber)
    {
        ReleaseNode(absorber);
    }

    public override void ProcessBap(CharacterCell absorber)
    {
        ConvertNode(absorber);
        ReleaseNode(absorber);
    }

    public override void ProcessKwl(ChildBuilder absorber)
    {
        ConvertNode(absorber);
        ReleaseNode(absorber);
    }

    /// <summary>
    /// Convenience overload that starts from an empty parameter table.
    /// </summary>
    private void FormatNode(Node10 absorber)
    {
        FormatNode(absorber, new RecordTable());
    }

    /// <summary>
    /// The frame name is added only for nodes that also implement IFrameSource. Other nodes are
    /// converted with an empty table.
    /// </summary>
    private void ConvertNode(Node10 absorber)
    {
        RecordTable parameters = new RecordTable();
        string absorberType = absorber.GetTypeName();

        if (absorber is IFrameSource)
            AddFrameName((IFrameSource)absorber, parameters);

        // Replaces the node's parent with the localizer's converted result.
        absorber.SetParent(localizer.Convert(absorberType, parameters));
    }

    /// <summary>
    /// Unlike ConvertNode, this always adds the frame name, since the element is passed directly as
    /// an IFrameSource. It also adds an axes parameter built from SchemaRegistry.Axes and the
    /// element's suffix.
    /// </summary>
    private void ParseElement(FilterElementBase absorber)
    {
        RecordTable parameters = new RecordTable();
        string absorberType = absorber.GetTypeName();

        AddFrameName(absorber, parameters);
        AddAxesParameter(parameters, StringDecoder2.GetString(1579568477), StringDecoder2.GetString(1579568398), SchemaRegistry.Axes, absorber.GetSuffix());
        absorber.SetParent(localizer.Parse(absorberType, parameters));
    }

    /// <summary>
    /// Fills parameters in place, so a table passed in by the caller, such as the strip count one,
    /// gains the frame name before Format is called.
    /// </summary>
    private ElementScope FormatNode(Node10 absorber, RecordTable parameters)
    {
        string absorberType = absorber.GetTypeName();

        if (absorber is IFrameSource)
            AddFrameName((IFrameSource)absorber, parameters);

        return localizer.Format(absorberType, parameters);
    }

    /// <summary>
    /// Stores a single named value: an empty first field, the name in both the second and third
    /// fields, a fixed fourth field and the value last.
    /// </summary>
    private void AddParameter(RecordTable parameters, string parameterName, string parameterValue)
    {
        parameters.Add(
            string.Empty,
            parameterName,
            parameterName,
            StringDecoder2.GetString(1579568415),
            parameterValue);
    }

    /// <summary>
    /// The third field joins the axes value, a separator and the prefix. The suffix goes in the
    /// last field.
    /// </summary>
    private void AddAxesParameter(RecordTable parameters, string parameterName, string parameterValuePrefix, string axesValue, string parameterValueSuffix)
    {
        string parameterValue = axesValue + StringDecoder2.GetString(1580706436) + parameterValuePrefix;
        parameters.Add(parameterName, parameterValuePrefix, parameterValue, StringDecoder2.GetString(1579568415), parameterValueSuffix);
    }

    private void AddFrameName(IFrameSource absorber, RecordTable parameters)
    {
        string im = absorber.GetFrame().GetName();
        // Null frame names are skipped. GetFrame itself must return a non-null frame or the call
        // fails.
        if (im != null)
            AddParameter(parameters, StringDecoder2.GetString(1580670957), im);
    }

    /// <summary>
    /// Release only records the node's type name through SetKey and builds no parameters.
    /// </summary>
    private void ReleaseNode(Node10 absorber)
    {
        string absorberType = absorber.GetTypeName();
        localizer.SetKey(absorberType);
    }
}
