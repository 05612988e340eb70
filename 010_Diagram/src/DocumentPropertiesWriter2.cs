/*
 * Decodes a fixed-layout byte block into DocProps fields and resolves their unit references.
 * OnReadData reads byte 0 as the output format, three bits of byte 1 as booleans and byte 3 as the
 * preview scope, and it reads preview quality and language ID at offsets 2 and 5. OnEndRead then
 * resolves unit references for all seven properties.
 */
using Aspose.Diagram;

internal sealed class DocumentPropertiesWriter2
    : FormulaRecordReader
{
    private DocProps docProps;
    private byte[] data;

    public DocumentPropertiesWriter2(DocumentContext2 context, DocProps props, BlockSegment segment)
    : base(context,segment.GetData(),props.GetCellTable(),43)
    {
        this.docProps=props;
        this.data=segment.GetData();
    }

    protected override void OnEndRead()
    {
        // The output format's unit reference is also resolved in ReadOutputFormat, so it is
        // resolved twice per read.
        this.ResolveUnitReference(this.docProps.OutputFormat.Ufe,0);
        this.ResolveUnitReference(this.docProps.LockPreview.Ufe,1);
        this.ResolveUnitReference(this.docProps.AddMarkup.Ufe,3);
        this.ResolveUnitReference(this.docProps.ViewMarkup.Ufe,4);
        this.ResolveUnitReference(this.docProps.PreviewQuality.Ufe,9);
        this.ResolveUnitReference(this.docProps.PreviewScope.Ufe,10);
        this.ResolveUnitReference(this.docProps.DocLangID.Ufe,19);
    }

    protected override void OnReadData()
    {
        this.ReadOutputFormat();
        this.ReadLockPreview();
        this.ReadAddMarkup();
        this.ReadViewMarkup();
        this.ReadPreviewQuality();
        this.ReadPreviewScope();
        this.ReadDocLangID();
    }

    private void ReadOutputFormat()
    {
        this.ResolveUnitReference(this.docProps.OutputFormat.Ufe,0);
        this.docProps.OutputFormat.Value=(OutputFormatValue)this.data[0];
    }

    private void ReadLockPreview()
    {
        // A cleared bit means True. Example: byte 1 = 0x05 sets mask bits 1 and 4, so LockPreview
        // and AddMarkup become False, while ViewMarkup (bit 8 clear) becomes True.
        int flags=this.data[1];
        this.docProps.LockPreview.Value=(flags & 1) == 0 ? BOOL.True : BOOL.False;
    }

    private void ReadAddMarkup()
    {
        int flags=this.data[1];
        this.docProps.AddMarkup.Value=(flags & 4) == 0 ? BOOL.True : BOOL.False;
    }

    private void ReadViewMarkup()
    {
        int flags=this.data[1];
        this.docProps.ViewMarkup.Value=(flags & 8) == 0 ? BOOL.True : BOOL.False;
    }

    private void ReadPreviewQuality()
    {
        // Unlike the byte-cast properties, preview quality and language ID go through the base
        // ReadValue with their offsets.
        this.ReadValue(this.docProps.PreviewQuality,2);
    }

    private void ReadPreviewScope()
    {
        this.docProps.PreviewScope.Value=(PreviewScopeValue)this.data[3];
    }

    private void ReadDocLangID()
    {
        this.ReadValue(this.docProps.DocLangID,5);
    }
}
