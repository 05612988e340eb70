/*
 * Exposes barcode settings that a text box field keeps in a PMD dictionary inside its engine
 * dictionary, and redraws the normal appearance as a barcode when the field changes. Every getter
 * first calls EnsurePmdEntry, then reads one key from PMD. OnChanged lets the base class update
 * the annotation first, then removes the drawn text and has a BarcodeRenderer built from Value
 * write into the same form.
 */
using System;
using System.Collections;
using DraneZo.Text;
namespace DraneZo.InteractiveFeatures.Forms
{
    public sealed class BarcodeField : TextBoxField
    {
        private void EnsurePmdEntry()
        {
            // Throws when the engine dictionary is null or lacks PMD, so later code can index PMD
            // directly.
            if (GetEngineDictionary() == null || !GetEngineDictionary().imethod_47("PMD"))
                throw new FormatException("Barcode field doesn't contain PMD entry.");
        }
        private PdfModel.IPdfDictionary GetPmdDictionary()
        {
            return GetEngineDictionary()["PMD"].imethod_18();
        }
        public int Resolution
        {
            get { EnsurePmdEntry(); return PdfConversion.PdfDictionaryHelper.smethod_6(GetPmdDictionary(), "Resolution", 300); }
        }
        
        public string Caption
        {
            get {EnsurePmdEntry(); return PdfConversion.PdfDictionaryHelper.smethod_0(GetPmdDictionary(), "Caption"); }
        }
        public Symbology Symbology
        {
            get { EnsurePmdEntry(); return PdfConversion.SymbologyConverter.smethod_0(PdfConversion.PdfDictionaryHelper.smethod_1(GetPmdDictionary(), "Symbology")); }
        }
        public int XSymWidth
        {
            get { EnsurePmdEntry(); return PdfConversion.PdfDictionaryHelper.smethod_6(GetPmdDictionary(), "XSymWidth", 0); }
        }
        public int XSymHeight
        {
            // When XSymHeight is absent, the XSymWidth value is passed as its fallback, so reading
            // it runs the PMD check twice.
            get { EnsurePmdEntry(); return PdfConversion.PdfDictionaryHelper.smethod_6(GetPmdDictionary(), "XSymHeight", XSymWidth); }
        }
        public int ECC
        {
            get { EnsurePmdEntry(); return PdfConversion.PdfDictionaryHelper.smethod_6(GetPmdDictionary(), "ECC", 0); }
        }
        
        internal BarcodeField(PdfModel.IAnnotationDictionary ifieldDict, Document pdfDoc)
            : base(ifieldDict, pdfDoc)
        {
        }
        public BarcodeField(Page page, Rectangle rect)
            : base(page, rect)
        {
        }
        internal override void OnChanged(Annotations.Annotation annotation)
        {
            base.OnChanged(annotation);

            // A null Value leaves the appearance exactly as the base class left it.
            if (Value != null)
            {
                Annotations.AppearanceDictionary mAppearance = annotation.Appearance;
                XForm apstate = mAppearance["N"];


                // Every ShowText operator in the N state is collected and deleted before the
                // renderer draws, so no text remains alongside the barcode.
                OperatorSelector osel = new OperatorSelector(new Operator.ShowText());
                apstate.Contents.Accept(osel);
                apstate.Contents.Delete(osel.Selected as ArrayList);

                PdfConversion.BarcodeRenderer pdfencode = new PdfConversion.BarcodeRenderer(Value);
                pdfencode.method_2(apstate);



            }
        }
    }
}
