/// <summary>
/// Maps a PrintProps object to and from the sheet. OnInitialize binds two invokers to each of
/// fifteen print settings. OnFinish walks the named entries of a PrintProps section and sends each
/// one to that setting's parameterless writer. WriteFooter emits all fifteen settings by name in a
/// fixed order. OnLoad and WriteHeader handle only the Del flag. Each setting has two overloads: a
/// parameterless one, which passes the bare value, and a named one, which passes the setting name
/// first. Print page orientation is the only setting that also takes a value back from the sheet
/// and stores it.
/// </summary>
internal sealed class ColorTableMapper : ElementBase {
    private Aspose.Diagram.PrintProps printProps;

    /// <summary>
    /// printProps.aevy() is evaluated for the base call before anything else, so printProps must
    /// not be null. The same object is kept and changed in place by OnLoad and
    /// WritePrintPageOrientation.
    /// </summary>
    public ColorTableMapper(Aspose.Diagram.PrintProps printProps, DisposableBase2 parent) : base(printProps.aevy(), parent) {
        this.printProps = printProps;
    }

    protected override void OnInitialize() {
        // Each name gets two invokers: one under the bare setting name and one under the name with
        // a U suffix. The fifteen keys are the same strings used in OnFinish's switch and in
        // WriteFooter, so a rename has to be made in all three places.
        GetProperties().Register("PageLeftMargin", new MethodInvoker[2] { new MethodInvoker(this, "PageLeftMargin"), new MethodInvoker(this, "PageLeftMarginU") });
        GetProperties().Register("PageRightMargin", new MethodInvoker[2] { new MethodInvoker(this, "PageRightMargin"), new MethodInvoker(this, "PageRightMarginU") });
        GetProperties().Register("PageTopMargin", new MethodInvoker[2] { new MethodInvoker(this, "PageTopMargin"), new MethodInvoker(this, "PageTopMarginU") });
        GetProperties().Register("PageBottomMargin", new MethodInvoker[2] { new MethodInvoker(this, "PageBottomMargin"), new MethodInvoker(this, "PageBottomMarginU") });
        GetProperties().Register("ScaleX", new MethodInvoker[2] { new MethodInvoker(this, "ScaleX"), new MethodInvoker(this, "ScaleXU") });
        GetProperties().Register("ScaleY", new MethodInvoker[2] { new MethodInvoker(this, "ScaleY"), new MethodInvoker(this, "ScaleYU") });
        GetProperties().Register("PagesX", new MethodInvoker[2] { new MethodInvoker(this, "PagesX"), new MethodInvoker(this, "PagesXU") });
        GetProperties().Register("PagesY", new MethodInvoker[2] { new MethodInvoker(this, "PagesY"), new MethodInvoker(this, "PagesYU") });
        GetProperties().Register("CenterX", new MethodInvoker[2] { new MethodInvoker(this, "CenterX"), new MethodInvoker(this, "CenterXU") });
        GetProperties().Register("CenterY", new MethodInvoker[2] { new MethodInvoker(this, "CenterY"), new MethodInvoker(this, "CenterYU") });
        GetProperties().Register("OnPage", new MethodInvoker[2] { new MethodInvoker(this, "OnPage"), new MethodInvoker(this, "OnPageU") });
        GetProperties().Register("PrintGrid", new MethodInvoker[2] { new MethodInvoker(this, "PrintGrid"), new MethodInvoker(this, "PrintGridU") });
        GetProperties().Register("PrintPageOrientation", new MethodInvoker[2] { new MethodInvoker(this, "PrintPageOrientation"), new MethodInvoker(this, "PrintPageOrientationU") });
        GetProperties().Register("PaperKind", new MethodInvoker[2] { new MethodInvoker(this, "PaperKind"), new MethodInvoker(this, "PaperKindU") });
        GetProperties().Register("PaperSource", new MethodInvoker[2] { new MethodInvoker(this, "PaperSource"), new MethodInvoker(this, "PaperSourceU") });
    }

    protected override void OnFinish() {
        TokenReader reader = new TokenReader();

        // Loops for as long as the sheet yields another entry inside the PrintProps section. The
        // entry's name is read from the reader each time. A name outside the fifteen cases is
        // skipped silently. A repeated name runs its handler again.
        while (GetSheet().eyo(reader, "PrintProps")) {
            string name = reader.ooh();
            switch (name) {
            case "PageLeftMargin":
                WritePageLeftMargin();
                break;
            case "PageRightMargin":
                WritePageRightMargin();
                break;
            case "PageTopMargin":
                WritePageTopMargin();
                break;
            case "PageBottomMargin":
                WritePageBottomMargin();
                break;
            case "ScaleX":
                WriteScaleX();
                break;
            case "ScaleY":
                WriteScaleY();
                break;
            case "PagesX":
                WritePagesX();
                break;
            case "PagesY":
                WritePagesY();
                break;
            case "CenterX":
                WriteCenterX();
                break;
            case "CenterY":
                WriteCenterY();
                break;
            case "OnPage":
                WriteOnPage();
                break;
            case "PrintGrid":
                WritePrintGrid();
                break;
            case "PrintPageOrientation":
                WritePrintPageOrientation();
                break;
            case "PaperKind":
                WritePaperKind();
                break;
            case "PaperSource":
                WritePaperSource();
                break;
            }
        }
    }

    protected override void WriteFooter() {
        // Writes the settings in the same order they are registered in OnInitialize. Reordering
        // these calls changes the output order.
        WritePageLeftMargin("PageLeftMargin");
        WritePageRightMargin("PageRightMargin");
        WritePageTopMargin("PageTopMargin");
        WritePageBottomMargin("PageBottomMargin");
        WriteScaleX("ScaleX");
        WriteScaleY("ScaleY");
        WritePagesX("PagesX");
        WritePagesY("PagesY");
        WriteCenterX("CenterX");
        WriteCenterY("CenterY");
        WriteOnPage("OnPage");
        WritePrintGrid("PrintGrid");
        WritePrintPageOrientation("PrintPageOrientation");
        WritePaperKind("PaperKind");
        WritePaperSource("PaperSource");
    }

    protected override void OnLoad() {
        // The current Del is passed to eyo along with the name, and whatever eyo returns replaces
        // it.
        printProps.Del = GetSheet().eyo("Del", printProps.Del);
    }

    protected override void WriteHeader() {
        // Writes Del through the list under the same name that OnLoad reads.
        GetList().snw("Del", printProps.Del);
    }

    public void WritePageLeftMargin() {
        // The parameterless overloads are the targets of OnFinish's switch. Each passes the
        // current property value to the base Write without a name.
        Write(printProps.PageLeftMargin);
    }

    public void WritePageRightMargin() {
        Write(printProps.PageRightMargin);
    }

    public void WritePageTopMargin() {
        Write(printProps.PageTopMargin);
    }

    public void WritePageBottomMargin() {
        Write(printProps.PageBottomMargin);
    }

    public void WriteScaleX() {
        Write(printProps.ScaleX);
    }

    public void WriteScaleY() {
        Write(printProps.ScaleY);
    }

    public void WritePagesX() {
        Write(printProps.PagesX);
    }

    public void WritePagesY() {
        Write(printProps.PagesY);
    }

    public void WriteCenterX() {
        Write(printProps.CenterX);
    }

    public void WriteCenterY() {
        Write(printProps.CenterY);
    }

    public void WriteOnPage() {
        Write(printProps.OnPage);
    }

    public void WritePrintGrid() {
        Write(printProps.PrintGrid);
    }

    public void WritePrintPageOrientation() {
        // Unlike every other setting, this one writes the Ufe part and then assigns a value back.
        // It takes GetSheet().eyv(), casts it to PrintPageOrientationValue, and hands it to aevg.
        // Calling this method therefore changes printProps as well as writing.
        Write(printProps.PrintPageOrientation.Ufe);
        printProps.PrintPageOrientation.aevg((Aspose.Diagram.PrintPageOrientationValue)GetSheet().eyv());
    }

    public void WritePaperKind() {
        Write(printProps.PaperKind);
    }

    public void WritePaperSource() {
        Write(printProps.PaperSource);
    }

    public void WritePageLeftMargin(string name) {
        // The named overloads are called from WriteFooter and pass the setting name ahead of the
        // value.
        Write(name, printProps.PageLeftMargin);
    }

    public void WritePageRightMargin(string name) {
        Write(name, printProps.PageRightMargin);
    }

    public void WritePageTopMargin(string name) {
        Write(name, printProps.PageTopMargin);
    }

    public void WritePageBottomMargin(string name) {
        Write(name, printProps.PageBottomMargin);
    }

    public void WriteScaleX(string name) {
        Write(name, printProps.ScaleX);
    }

    public void WriteScaleY(string name) {
        Write(name, printProps.ScaleY);
    }

    public void WritePagesX(string name) {
        Write(name, printProps.PagesX);
    }

    public void WritePagesY(string name) {
        Write(name, printProps.PagesY);
    }

    public void WriteCenterX(string name) {
        Write(name, printProps.CenterX);
    }

    public void WriteCenterY(string name) {
        Write(name, printProps.CenterY);
    }

    public void WriteOnPage(string name) {
        Write(name, printProps.OnPage);
    }

    public void WritePrintGrid(string name) {
        Write(name, printProps.PrintGrid);
    }

    public void WritePrintPageOrientation(string name) {
        // This is the only named writer with three arguments: Ufe, followed by the orientation's
        // Value cast to its integer enum number.
        Write(name, printProps.PrintPageOrientation.Ufe, (int)printProps.PrintPageOrientation.Value);
    }

    public void WritePaperKind(string name) {
        Write(name, printProps.PaperKind);
    }

    public void WritePaperSource(string name) {
        Write(name, printProps.PaperSource);
    }
}
