/*
 * Reads document-property values from the source token stream into a DocumentSheet: seven single
 * cells of its DocProps, plus its user, property and reviewer sections. OnEnd walks the children
 * of one element and dispatches each by name, either to an Apply method that sets a DocProps cell
 * or to a section reader handed the same source. RegisterHandlers binds the same seven cell names
 * to invokers on this object through the options registry. The language handler also pushes its
 * value up to the owning Diagram.
 */
using Aspose.Diagram;

internal sealed class DocPropsSheetWriter : ProcessorBase
{
    private DocProps docProps;
    private DocumentSheet sheet;
    public DocPropsSheetWriter(DocumentSheet p, DisposableBase doc)
        : base(p.DocProps.GetBinding(), doc)
    {
        sheet = p;
        docProps = p.DocProps;
    }

    /// <summary>
    /// Child names that match none of the ten branches fall through without handling; the loop ends
    /// when NextChild returns false.
    /// </summary>
    protected override void OnEnd()
    {
        TokenReader child = new TokenReader();
        child.SetName(string.Empty);
        while (source.NextChild(child, StringTable.GetString2(-231437005)))
        {
            if (child.GetName() == StringTable.GetString2(-231439216))
            {
                ApplyOutputFormat();
            }
            else if (child.GetName() == StringTable.GetString2(-231439517))
            {
                ApplyLockPreview();
            }
            else if (child.GetName() == StringTable.GetString2(-231439539))
            {
                ApplyAddMarkup();
            }
            else if (child.GetName() == StringTable.GetString2(-231439523))
            {
                ApplyViewMarkup();
            }
            else if (child.GetName() == StringTable.GetString2(-231439570))
            {
                ApplyPreviewQuality();
            }
            else if (child.GetName() == StringTable.GetString2(-231439557))
            {
                ApplyPreviewScope();
            }
            else if (child.GetName() == StringTable.GetString2(-231437296))
            {
                ApplyDocLangId();
            }
            else if (child.GetName() == StringTable.GetString2(-231413214))
            {
                // Each section reader is built on the sheet's context and collection and runs to
                // completion on the shared source before the next NextChild call.
                new UserSectionReader(sheet.GetContext(), sheet.Users, source).Run();
            }
            else if (child.GetName() == StringTable.GetString2(-231439610))
            {
                new PropReader2(sheet.GetContext(), sheet.Props, source).Run();
            }
            else if (child.GetName() == StringTable.GetString2(-231413224))
            {
                new ReviewerSerializer(sheet.GetContext(), sheet.Reviewers, source).Run();
            }
        }
    }

    /// <summary>
    /// GetOptions is called again before every registration; only the seven cell names are
    /// registered, not the three section names.
    /// </summary>
    protected void RegisterHandlers()
    {
        HandlerRegistry registry = GetOptions();
        registry.Register(StringTable.GetString2(-231439216), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439595)) });

        registry = GetOptions();
        registry.Register(StringTable.GetString2(-231439517), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439364)) });

        registry = GetOptions();
        registry.Register(StringTable.GetString2(-231439539), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439414)) });

        registry = GetOptions();
        registry.Register(StringTable.GetString2(-231439523), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439402)) });

        registry = GetOptions();
        registry.Register(StringTable.GetString2(-231439570), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439453)) });

        registry = GetOptions();
        registry.Register(StringTable.GetString2(-231439557), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439484)) });

        registry = GetOptions();
        registry.Register(StringTable.GetString2(-231437296), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439469)) });
    }

    /// <summary>
    /// The formula error state is applied before the value; the attribute is read as an int with
    /// int.MinValue as its default and cast straight to the enum.
    /// </summary>
    public void ApplyOutputFormat()
    {
        ApplyFormulaError(docProps.OutputFormat.Ufe);
        docProps.OutputFormat.Value = (OutputFormatValue)(GetSource().ReadAttribute(StringTable.GetString2(-231423295), int.MinValue));
    }

    /// <summary>
    /// LockPreview, AddMarkup, ViewMarkup and PreviewQuality need no conversion here and go wholly
    /// through the base ApplyValue.
    /// </summary>
    public void ApplyLockPreview()
    {
        ApplyValue(docProps.LockPreview);
    }

    public void ApplyAddMarkup()
    {
        ApplyValue(docProps.AddMarkup);
    }

    public void ApplyViewMarkup()
    {
        ApplyValue(docProps.ViewMarkup);
    }

    public void ApplyPreviewQuality()
    {
        ApplyValue(docProps.PreviewQuality);
    }

    public void ApplyPreviewScope()
    {
        ApplyFormulaError(docProps.PreviewScope.Ufe);
        docProps.PreviewScope.Value = (PreviewScopeValue)(GetSource().ReadAttribute(StringTable.GetString2(-231423295), int.MinValue));
    }

    public void ApplyDocLangId()
    {
        ApplyFormulaError(docProps.DocLangID.Ufe);
        string s = GetSource().ReadAttribute(StringTable.GetString2(-231423295), string.Empty);
        docProps.DocLangID.Value = ValueChecks.ParseLanguageId(s);

        // The holder is two parents above the owner; the explicit cast throws InvalidCastException
        // if that object is of another type.
        Diagram.DiagramHolder holder = (Diagram.DiagramHolder)GetOwner().GetParent().GetParent();
        Diagram diagram = holder.GetDiagram();

        // Only a negative diagram DocLangID is replaced, so a value already set on the diagram is
        // kept.
        if (diagram != null && diagram.DocLangID < 0)
        {
            diagram.DocLangID = docProps.DocLangID.Value;
        }
    }
}
