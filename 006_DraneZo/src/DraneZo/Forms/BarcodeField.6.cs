/*
 * Exposes read-only barcode settings stored in a nested dictionary inside this field's own
 * dictionary, and draws the field's value as a barcode. Each property getter first calls
 * EnsureBarcodeDictionary, then reads one entry through ValueReader, falling back to a default
 * when the entry is absent. UpdateAppearance builds the text-box appearance first, then swaps its
 * text drawing for barcode drawing.
 */
using System;
namespace DraneZo.Forms
{
	
	
	
	public sealed class BarcodeField : TextBoxField
	{
		internal BarcodeField(FieldContext field, Document document) : base(field, document)
		{
		}
		
		
		
		public BarcodeField(Page page, Rectangle rect) : base(page, rect)
		{
		}
		
		
		
		
		public BarcodeField(Document doc, Rectangle rect) : base(doc, rect)
		{
		}
		
		private void EnsureBarcodeDictionary()
		{
			// Fails with FormatException when the field dictionary is null or lacks the nested
			// entry, so every getter below throws instead of returning its default.
			if (eiww() == null || !eiww().aata(StringTable.belq(-9106294)))
			{
				throw new System.FormatException(StringTable.belq(-9110807));
			}
		}
		
		private PdfDictionary GetBarcodeDictionary()
		{
			return eiww()[StringTable.belq(-9106294)].aasw();
		}
		
		
		
		
		
		
		public int Resolution
		{
			get
			{
				EnsureBarcodeDictionary();
				// Falls back to 300 when the entry is missing.
				return ValueReader.bgyp(GetBarcodeDictionary(), StringTable.belq(-9110888), 300);
			}
		}
		
		
		
		
		
		
		public string Caption
		{
			get
			{
				EnsureBarcodeDictionary();
				return ValueReader.bgyp(GetBarcodeDictionary(), StringTable.belq(-8416744));
			}
		}
		
		
		
		
		
		public Symbology Symbology
		{
			get
			{
				EnsureBarcodeDictionary();
				return SymbologyConverter.ckxw(ValueReader.bgyq(GetBarcodeDictionary(), StringTable.belq(-9110871)));
			}
		}
		
		
		
		
		
		
		public int XSymWidth
		{
			get
			{
				EnsureBarcodeDictionary();
				return ValueReader.bgyp(GetBarcodeDictionary(), StringTable.belq(-9110855), 0);
			}
		}
		
		
		
		
		
		
		public int XSymHeight
		{
			get
			{
				EnsureBarcodeDictionary();
				// With no height entry this returns XSymWidth, which itself defaults to 0; for
				// example, a width of 4 and no height gives 4.
				return ValueReader.bgyp(GetBarcodeDictionary(), StringTable.belq(-9110967), XSymWidth);
			}
		}
		
		
		
		
		
		
		public int ECC
		{
			get
			{
				EnsureBarcodeDictionary();
				return ValueReader.bgyp(GetBarcodeDictionary(), StringTable.belq(-9110946), 0);
			}
		}
		
		internal override void UpdateAppearance(DraneZo.Annotations.Annotation widget)
		{
			base.UpdateAppearance(widget);
			if (Value != null)
			{
				DraneZo.Forms.XForm xForm = widget.Appearance[StringTable.belq(-8436328)];
				DraneZo.OperatorSelector operatorSelector = new DraneZo.OperatorSelector(new DraneZo.Operators.ShowText());
				// Collects every ShowText operator and deletes them, so the text drawn by the base
				// appearance does not overlap the barcode the renderer then draws into the same
				// form.
				xForm.Contents.Accept(operatorSelector);
				xForm.Contents.Delete(operatorSelector.Selected);
				BarcodeValueRenderer barcodeRenderer = new BarcodeValueRenderer(Value);
				barcodeRenderer.ckdf(xForm);
			}
		}
	}
}
