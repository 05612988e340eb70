/*
 * Fills a PageProps object from the fixed-layout bytes of a page block. The constructor keeps both
 * the properties and the block's byte array, and also hands that array to the FormulaRecordReader
 * base along with 132. __n7fb7938691605ba2e77dbec2 runs the field readers in a set order. Each
 * reader takes a unit and a value from fixed offsets or casts a single byte to an enum. OnEndRead
 * then passes each property's unit to ResolveUnitReference with its own index.
 */
using System;
using Aspose.Diagram;

internal sealed class PageSettingsWriter2 : FormulaRecordReader
{
    private PageProps pageProps;

    private byte[] data;

    public PageSettingsWriter2(DocumentContext2 diagramStream, PageProps view, BlockSegment iPage) : base(diagramStream, iPage.GetData(), view.aerm(), 132)
    {
        pageProps = view;
        data = iPage.GetData();
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override void OnEndRead()
    {
        // The indexes run 0 to 7, then 26, then 34 to 38, in the same order as the reads.
        ResolveUnitReference(pageProps.PageWidth.Ufe, 0);
        ResolveUnitReference(pageProps.PageHeight.Ufe, 1);
        ResolveUnitReference(pageProps.ShdwOffsetX.Ufe, 2);
        ResolveUnitReference(pageProps.ShdwOffsetY.Ufe, 3);
        ResolveUnitReference(pageProps.PageScale.Ufe, 4);
        ResolveUnitReference(pageProps.DrawingScale.Ufe, 5);
        ResolveUnitReference(pageProps.DrawingSizeType.Ufe, 6);
        ResolveUnitReference(pageProps.DrawingScaleType.Ufe, 7);
        ResolveUnitReference(pageProps.InhibitSnap.Ufe, 26);
        ResolveUnitReference(pageProps.UIVisibility.Ufe, 34);
        ResolveUnitReference(pageProps.ShdwType.Ufe, 35);
        ResolveUnitReference(pageProps.ShdwObliqueAngle.Ufe, 36);
        ResolveUnitReference(pageProps.ShdwScaleFactor.Ufe, 37);
        ResolveUnitReference(pageProps.DrawingResizeType.Ufe, 38);
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override void __n7fb7938691605ba2e77dbec2()
    {
        // The first reader that fails ends the sequence and its exception is discarded, so the
        // properties after it keep whatever values they had.
        try
        {
            ReadPageWidth();
            ReadPageHeight();
            ReadShadowOffsetX();
            ReadShadowOffsetY();
            ReadPageScale();
            ReadDrawingScale();
            ReadDrawingSizeType();
            ReadDrawingScaleType();
            ReadInhibitSnap();
            ReadUIVisibility();
            ReadShadowType();
            ReadShadowObliqueAngle();
            ReadShadowScaleFactor();
            ReadDrawingResizeType();
        }
        catch (System.Exception)
        {
        }
    }

    private void ReadPageWidth()
    {

        // Measured values store a unit byte just before the value, and consecutive values sit 9
        // bytes apart: 4/5, 13/14, 22/23, 31/32, 40/41, 49/50.
        ReadValue(pageProps.PageWidth.Ufe, 4);
        ReadValue(pageProps.PageWidth, 5);
    }

    private void ReadPageHeight()
    {
        ReadValue(pageProps.PageHeight.Ufe, 13);
        ReadValue(pageProps.PageHeight, 14);
    }

    private void ReadShadowOffsetX()
    {

        ReadValue(pageProps.ShdwOffsetX.Ufe, 22);
        ReadValue(pageProps.ShdwOffsetX, 23);
    }

    private void ReadShadowOffsetY()
    {
        ReadValue(pageProps.ShdwOffsetY.Ufe, 31);
        ReadValue(pageProps.ShdwOffsetY, 32);
    }

    private void ReadPageScale()
    {
        ReadValue(pageProps.PageScale.Ufe, 40);
        ReadValue(pageProps.PageScale, 41);
    }

    private void ReadDrawingScale()
    {
        ReadValue(pageProps.DrawingScale.Ufe, 49);
        ReadValue(pageProps.DrawingScale, 50);
    }

    private void ReadDrawingSizeType()
    {
        // The raw byte is cast straight to the enum with no range check, so an unknown byte
        // becomes an undeclared enum value.
        pageProps.DrawingSizeType.Value = (DrawingSizeTypeValue)data[58];
    }

    private void ReadDrawingScaleType()
    {
        pageProps.DrawingScaleType.Value = (DrawingScaleTypeValue)data[59];
    }

    private void ReadInhibitSnap()
    {

        // InhibitSnap is read from offset 78 with no unit.
        ReadValue(pageProps.InhibitSnap, 78);
    }

    private void ReadUIVisibility()
    {
        pageProps.UIVisibility.Value = (UIVisibilityValue)data[79];
    }

    private void ReadShadowType()
    {
        pageProps.ShdwType.Value = (ShdwTypeValue)data[80];
    }

    private void ReadShadowObliqueAngle()
    {
        // The oblique angle breaks the 9-byte pattern: its unit is at 81 and its value at 82,
        // right after the single bytes at 78 to 80.
        ReadValue(pageProps.ShdwObliqueAngle.Ufe, 81);
        ReadValue(pageProps.ShdwObliqueAngle, 82);
    }

    private void ReadShadowScaleFactor()
    {
    }

    private void ReadDrawingResizeType()
    {
    }
}
