using DraneZo.Annotations;
using DraneZo.Forms;
using System;
using DraneZo.Operators;

namespace DraneZo.Forms
{
	/// <summary>
	/// Represents a barcode form field.
	/// </summary>
	public sealed class BarcodeField : TextBoxField
	{
		internal BarcodeField(FieldDictionary dictionary, Document document) : base(dictionary, document) {
		}

		/// <summary>
		/// Creates a new instance of the <see cref="BarcodeField" />class. 
		/// </summary>
		/// <param name="page">The page object, to which the field will be added. </param>
		/// <param name="rect">The field rectangle.</param>
		public BarcodeField(Page page, Rectangle rect) : base(page, rect) {
		}

		/// <summary>
		/// Creates new instance of the <see cref="BarcodeField" />class. 
		/// </summary>
		/// <param name="doc">The document object, to which the field will be added. </param>
		/// <param name="rect">The field rectangle.</param>
		public BarcodeField(Document doc, Rectangle rect) : base(doc, rect) {
		}

		
		/// <summary>
		/// Every barcode getter throws FormatException when the field dictionary or its barcode
		/// entry is absent.
		/// </summary>
		private void assertBarcode()
		{
			if (GetDictionary() == null || !GetDictionary().ContainsKey(Literals.Get(2023079508)))
				throw new FormatException("Field dictionary does not contain definition for the form field.");
		}

		private PdfDictionary2 getBarcodeLevelDict()
		{
			return GetDictionary()[Literals.Get(2023079508)].ToDictionary();
		}

		/// <summary>	
		/// Gets the resolution in DPI used for intermediary bitmap generation. 
		/// </summary>
		public int Resolution
		{
			get
			{
				assertBarcode();
				// Defaults to 300 when the entry is missing.
				return DictionaryHelper.GetInt(getBarcodeLevelDict(), Literals.Get(2022983750), 300);
			}
		}

		/// <summary>	
		/// Gets the value of string caption 
		/// </summary>
		public string Caption
		{
			get {
				assertBarcode();
				return DictionaryHelper.GetString(getBarcodeLevelDict(), Literals.Get(2023694534));
			}
		}

		/// <summary>	
		/// Gets the value of enum BarcodeType symbology 
		/// </summary>
		public Symbology Symbology
		{
			get
			{
				assertBarcode();
				return SymbologyConverter.ToSymbology(DictionaryHelper.GetName(getBarcodeLevelDict(), Literals.Get(2022983799)));
			}
		}

		/// <summary>	
		/// Gets the value of X symbol width 
		/// </summary>
		public int XSymWidth
		{
			get
			{
				assertBarcode();
				return DictionaryHelper.GetInt(getBarcodeLevelDict(), Literals.Get(2022983783), 0);
			}
		}

		/// <summary>	
		/// Gets the value of X symbol height 
		/// </summary>
		public int XSymHeight
		{
			get
			{
				assertBarcode();
				// A missing height reuses the width, and the width itself defaults to 0.
				return DictionaryHelper.GetInt(getBarcodeLevelDict(), Literals.Get(2022983831), XSymWidth);
			}
		}

		/// <summary>	
		/// Gets the value of Error Correction Level 
		/// </summary>
		public int ECC
		{
			get
			{
				assertBarcode();
				return DictionaryHelper.GetInt(getBarcodeLevelDict(), Literals.Get(2022983808), 0);
			}
		}

		internal override void ApplyAppearance(Annotation annotation)
		{
			base.ApplyAppearance(annotation);

			// Only a non-null value replaces the text that the base appearance drew.
			if (Value != null)
			{
				// Relies on base.ApplyAppearance having left a normal ("N") appearance on the
				// annotation.
				XForm appearance = annotation.Appearance["N"];
				OperatorSelector s = new OperatorSelector(new ShowText());
				// Remove the text of such field (as there may be only one text string)
				appearance.Contents.Accept(s);
				appearance.Contents.Delete(s.Selected);
				// Draw the value
				var bw = new ValueAppearanceWriter(Value);
				bw.Draw(appearance);
			}
		}
	}
}
