/// <summary>
/// Maps one page between its object model and a sheet of named values. OnLoad copies page
/// attributes from the sheet, falling back to the page's current values. OnFinish loops over named
/// child entries and hands page sheet, shape and connect entries to their mappers, adding the
/// results to the page's collections. For output, WriteHeader puts the attributes into the list,
/// and WriteFooter validates the page sheet and then the shape and connect lists. Each list is
/// wrapped in its own section only when its collection is not default. Back and associated pages
/// are stored as page IDs and resolved through the diagram's page collection.
/// </summary>
internal sealed class PageWriter3 : DocumentProcessorBase
{
    private Aspose.Diagram.Page page;
    private DisposableBase2 context;
    private Aspose.Diagram.MapperXMLFactory factory;
    private Aspose.Diagram.Diagram diagram;
    public PageWriter3(Aspose.Diagram.Diagram diagram, Aspose.Diagram.Page page, DisposableBase2 context, Aspose.Diagram.MapperXMLFactory factory)
        : base(page.aenz(), context)
    {
        this.diagram = diagram;
        this.page = page;
        this.context = context;
        this.factory = factory;
    }

    protected override void OnFinish()
    {
        TokenReader reader = new TokenReader();
        // Reads child names until eyo returns false; a name that matches none of the compared keys
        // is skipped without error.
        while (this.GetSheet().eyo(reader, StringTable.GetString2(-231434739)))
        {
            string name = reader.ooh();
            if (name == StringTable.GetString2(-231364675))
            {
                this.ProcessPageSheet();
            }
            else if (name == StringTable.GetString2(-231364913))
            {
                this.ProcessPlaceholder();
            }
            else if (name == StringTable.GetString2(-231364930))
            {
                this.ProcessShape();
            }
            else if (name == StringTable.GetString2(-231413076))
            {
                this.ProcessEmptyRecord();
            }
            else if (name == StringTable.GetString2(-231413026))
            {
                this.ProcessConnect();
            }
        }
    }
    protected override void WriteFooter()
    {
        this.WritePageSheet(StringTable.GetString2(-231364675));
        this.WriteShapes(StringTable.GetString2(-231364913));
        this.WriteConnects(StringTable.GetString2(-231413076));
    }
    protected override void OnLoad()
    {
        this.page.ID = this.GetSheet().eyo(StringTable.GetString2(-231419230), this.page.ID);
        this.page.Name = this.GetSheet().eyo(StringTable.GetString2(-231419173), this.page.Name);
        this.page.NameU = this.GetSheet().eyo(StringTable.GetString2(-231419218), this.page.NameU);
        this.page.Background = this.GetSheet().eyo(StringTable.GetString2(-231431116), this.page.Background);
        // The same key is read twice: once as a raw ID passed to aeon and once resolved to a Page
        // through the diagram, with -1 passed as the fallback both times.
        this.page.aeon(this.GetSheet().eyo(StringTable.GetString2(-231388767), -1));
        this.page.BackPage = this.diagram.Pages.GetPage(this.GetSheet().eyo(StringTable.GetString2(-231388767), -1));
        this.page.ViewScale = this.GetSheet().eyo(StringTable.GetString2(-231388752), this.page.ViewScale);
        this.page.ViewCenterX = this.GetSheet().eyo(StringTable.GetString2(-231388800), this.page.ViewCenterX);
        this.page.ViewCenterY = this.GetSheet().eyo(StringTable.GetString2(-231388782), this.page.ViewCenterY);
        this.page.ReviewerID = this.GetSheet().eyo(StringTable.GetString2(-231420355), this.page.ReviewerID);
        this.page.AssociatedPage = this.diagram.Pages.GetPage(this.GetSheet().eyo(StringTable.GetString2(-231389060), -1));
    }
    protected override void WriteHeader()
    {
        this.GetList().snw(StringTable.GetString2(-231419230), this.page.ID);
        this.GetList().snw(StringTable.GetString2(-231419173), this.page.Name);
        this.GetList().snw(StringTable.GetString2(-231419218), this.page.NameU);
        this.GetList().snw(StringTable.GetString2(-231431116), this.page.Background);
        // Back and associated page references are written by ID only when set, so a missing
        // reference leaves no entry; -1 is passed to snw with these IDs and with ReviewerID.
        if (this.page.BackPage != null)
        {
            this.GetList().snw(StringTable.GetString2(-231388767), this.page.BackPage.ID, -1);
        }
        this.GetList().snw(StringTable.GetString2(-231388752), this.page.ViewScale);
        this.GetList().snw(StringTable.GetString2(-231388800), this.page.ViewCenterX);
        this.GetList().snw(StringTable.GetString2(-231388782), this.page.ViewCenterY);
        this.GetList().snw(StringTable.GetString2(-231420355), this.page.ReviewerID, -1);
        if (this.page.AssociatedPage != null)
        {
            this.GetList().snw(StringTable.GetString2(-231389060), this.page.AssociatedPage.ID, -1);
        }
    }

    public void ProcessPageSheet()
    {
        new PageSheetMapper(this.diagram, this.page.PageSheet, this.context, this.factory).Execute();
        // After mapping, a fill style whose ID is 0 is replaced through aesq with the result of
        // its afwh, but only when PrintProps.aewa returns true.
        if (this.page.PageSheet.PrintProps.aewa() && this.page.PageSheet.FillStyle != null)
        {
            if (this.page.PageSheet.FillStyle.ID == 0)
            {
                this.page.PageSheet.aesq(this.page.PageSheet.FillStyle.afwh());
            }
        }
    }
    public void ProcessPlaceholder()
    {
    }
    public void FixShapePins(Aspose.Diagram.Shape e)
    {
        ShapeAttributeCollector collector = new ShapeAttributeCollector(e);
        FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
        // Pins are evaluated from their formulas only when both stored values are 0 and agcl is
        // false for both formulas, so a shape pinned at (0, 2) keeps its values; TxtWidth is
        // checked on its own in the same way.
        if (e.XForm.PinX.Value == 0 && e.XForm.PinY.Value == 0 &&
            !e.XForm.PinX.Ufe.agcl() && !e.XForm.PinY.Ufe.agcl())
        {
            e.XForm.PinX.Value = evaluator.ResolveNumber(e.XForm.PinX.Ufe, e.XForm.PinX.Value);
            e.XForm.PinY.Value = evaluator.ResolveNumber(e.XForm.PinY.Ufe, e.XForm.PinY.Value);
        }
        if (e.TextXForm.TxtWidth.Value == 0 && !e.TextXForm.TxtWidth.Ufe.agcl())
        {
            e.TextXForm.TxtWidth.Value = evaluator.ResolveNumber(e.TextXForm.TxtWidth.Ufe, e.TextXForm.TxtWidth.Value);
        }
    }
    public void ProcessShape()
    {
        // The new shape takes the value from afqg before ShapeMapper reads its content into it.
        Aspose.Diagram.Shape shape = new Aspose.Diagram.Shape(this.page.Shapes.afqg());
        new ShapeMapper(this.diagram, shape, this.context, this.factory).Execute();
        // When neither the shape nor its master shape has paragraphs, the paragraph that
        // InheritPara returns for index 0 is added, if there is one.
        if (shape.MasterShape != null && shape.MasterShape.Paras.Count == 0 && shape.Paras.Count == 0)
        {
            Aspose.Diagram.Para para = new Aspose.Diagram.Para(shape.afny());
            para = Aspose.Diagram.Rendering.InheriteHelper.InheritPara(0, shape);
            if (para != null)
            {
                shape.Paras.Add(para);
            }
        }
        // FixShapePins runs after mapping and after the add, so it works on the formulas
        // ShapeMapper has just read.
        this.page.Shapes.Add(shape);
        this.FixShapePins(shape);
    }
    public void ProcessEmptyRecord()
    {
    }
    public void ProcessConnect()
    {
        // Each connect is read by ConnectSerializer.Execute and added in read order.
        Aspose.Diagram.Connect connect = new Aspose.Diagram.Connect(this.page.Connects.adai());
        new ConnectSerializer(connect, this.context).Execute();
        this.page.Connects.Add(connect);
    }
    public void WritePageSheet(string e)
    {
        new PageSheetMapper(this.diagram, this.page.PageSheet, this.context, this.factory).Validate();
    }
    public void WriteShapes(string e)
    {
        // A default collection writes nothing, not even an empty section; otherwise snv opens the
        // section and the parameterless snw closes it.
        if (!this.page.Shapes.IsDefault)
        {
            this.GetList().snv(e);
            this.WriteShapeList();
            this.GetList().snw();
        }
    }
    public void WriteShapeList()
    {
        int count = this.page.Shapes.Count;
        // When adjp(2, VDX) holds, at most the first 10 shapes are validated (25 shapes give 10),
        // and a text shape from DiagramTemplate is written after them.
        if (this.diagram.adjp(2, Aspose.Diagram.FileFormatType.VDX))
        {
            count = this.page.Shapes.Count > 10 ? 10 : this.page.Shapes.Count;
        }
        for (int i = 0; i < count; i++)
        {
            new ShapeMapper(this.diagram, this.page.Shapes[i], this.context, this.factory).Validate();
        }
        if (this.diagram.adjp(2, Aspose.Diagram.FileFormatType.VDX))
        {
            new ShapeMapper(this.diagram, DiagramTemplate.CreateTextShape(this.page, this.diagram), this.context, this.factory).Validate();
        }
    }
    public void WriteConnects(string e)
    {
        if (!this.page.Connects.IsDefault)
        {
            this.GetList().snv(e);
            this.WriteConnectList();
            this.GetList().snw();
        }
    }
    public void WriteConnectList()
    {
        foreach (Aspose.Diagram.Connect connect in this.page.Connects)
        {
            // Connects whose ToSheet is -1 are left out of the output.
            if (connect.ToSheet != -1L)
            {
                new ConnectSerializer(connect, this.context).Validate();
            }
        }
    }
}
