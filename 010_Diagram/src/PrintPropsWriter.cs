/// <summary>
/// Fills a PrintProps object from a fixed-layout byte block taken from the segment, and the read
/// routine walks the fields in order at fixed offsets. Each margin has a unit byte followed by its
/// value, 9 bytes from the next margin. The scales sit at 36 and 44, and page counts, paper kind
/// and paper source are read as sized values. One byte at 56 holds four boolean bits, and the byte
/// at 57 is the orientation. OnEndRead then resolves each property's unit reference by its slot
/// number.
/// </summary>
internal sealed class PrintPropsWriter : FormulaRecordReader {
    private Aspose.Diagram.PrintProps printProps;
    private byte[] data;

    public PrintPropsWriter(DocumentContext2 context, Aspose.Diagram.PrintProps props, BlockSegment segment) : base(context, segment.GetData(), props.aevy(), 72) {
        printProps = props;
        data = segment.GetData();
    }

    protected override void OnEndRead() {
        // Slots run from 0 to 11 and then from 16 to 18; slots 12 to 15 are not used here.
        ResolveUnitReference(printProps.PageLeftMargin.Ufe, 0);
        ResolveUnitReference(printProps.PageRightMargin.Ufe, 1);
        ResolveUnitReference(printProps.PageTopMargin.Ufe, 2);
        ResolveUnitReference(printProps.PageBottomMargin.Ufe, 3);
        ResolveUnitReference(printProps.ScaleX.Ufe, 4);
        ResolveUnitReference(printProps.ScaleY.Ufe, 5);
        ResolveUnitReference(printProps.PagesX.Ufe, 6);
        ResolveUnitReference(printProps.PagesY.Ufe, 7);
        ResolveUnitReference(printProps.CenterX.Ufe, 8);
        ResolveUnitReference(printProps.CenterY.Ufe, 9);
        ResolveUnitReference(printProps.OnPage.Ufe, 10);
        ResolveUnitReference(printProps.PrintGrid.Ufe, 11);
        ResolveUnitReference(printProps.PrintPageOrientation.Ufe, 16);
        ResolveUnitReference(printProps.PaperKind.Ufe, 17);
        ResolveUnitReference(printProps.PaperSource.Ufe, 18);
    }

    protected override void __n7fb7938691605ba2e77dbec2() {
        ReadPageLeftMargin();
        ReadPageRightMargin();
        ReadPageTopMargin();
        ReadPageBottomMargin();
        ReadScaleX();
        ReadScaleY();
        ReadPagesX();
        ReadPagesY();
        ReadCenterX();
        ReadCenterY();
        ReadOnPage();
        ReadPrintGrid();
        ReadOrientation();
        ReadPaperKind();
        ReadPaperSource();
    }

    private void ReadPageLeftMargin() {
        // The unit byte at offset 0 comes before the value at offset 1. The other margins repeat
        // this pair at 9, 18 and 27.
        ReadValue(printProps.PageLeftMargin.Ufe, 0);
        ReadValue(printProps.PageLeftMargin, 1);
    }

    private void ReadPageRightMargin() {
        ReadValue(printProps.PageRightMargin.Ufe, 9);
        ReadValue(printProps.PageRightMargin, 10);
    }

    private void ReadPageTopMargin() {
        ReadValue(printProps.PageTopMargin.Ufe, 18);
        ReadValue(printProps.PageTopMargin, 19);
    }

    private void ReadPageBottomMargin() {
        ReadValue(printProps.PageBottomMargin.Ufe, 27);
        ReadValue(printProps.PageBottomMargin, 28);
    }

    private void ReadScaleX() {
        ReadValue(printProps.ScaleX, 36);
    }

    private void ReadScaleY() {
        ReadValue(printProps.ScaleY, 44);
    }

    private void ReadPagesX() {
        ReadSizedValue(printProps.PagesX, 52);
    }

    private void ReadPagesY() {
        ReadSizedValue(printProps.PagesY, 54);
    }

    private void ReadCenterX() {
        int flags = data[56];
        // Byte 56 uses bit 1 for CenterX, 2 for CenterY, 4 for OnPage and 8 for PrintGrid. A clear
        // bit gives BOOL 1 and a set bit gives 2. Example: 0x05 gives CenterX 2, CenterY 1, OnPage
        // 2 and PrintGrid 1.
        printProps.CenterX.Value = (Aspose.Diagram.BOOL)((flags & 1) == 0 ? 1 : 2);
    }

    private void ReadCenterY() {
        int flags = data[56];
        printProps.CenterY.Value = (Aspose.Diagram.BOOL)((flags & 2) == 0 ? 1 : 2);
    }

    private void ReadOnPage() {
        int flags = data[56];
        printProps.OnPage.Value = (Aspose.Diagram.BOOL)((flags & 4) == 0 ? 1 : 2);
    }

    private void ReadPrintGrid() {
        int flags = data[56];
        printProps.PrintGrid.Value = (Aspose.Diagram.BOOL)((flags & 8) == 0 ? 1 : 2);
    }

    private void ReadOrientation() {
        // The raw byte is cast straight to PrintPageOrientationValue and passed to aevg.
        printProps.PrintPageOrientation.aevg((Aspose.Diagram.PrintPageOrientationValue)data[57]);
    }

    private void ReadPaperKind() {
        ReadSizedValue(printProps.PaperKind, 58);
    }

    private void ReadPaperSource() {
        ReadSizedValue(printProps.PaperSource, 60);
    }
}
