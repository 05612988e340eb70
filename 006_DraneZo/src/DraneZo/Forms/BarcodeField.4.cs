/*
 * Reads barcode settings from a dictionary entry in the field's data and turns the field's value
 * into a barcode in the widget appearance. Each property first calls EnsureBarcodeData, which
 * throws FormatException when that entry is absent, and then reads one key, using a default when
 * the key is missing. UpdateAppearance lets the base text-box appearance be built, then removes
 * its ShowText operators and writes the barcode into the same form.
 */
namespace DraneZo.Forms
{
		/// <summary>Represents a BarcodeField.</summary>
		public sealed class BarcodeField : DraneZo.Forms.TextBoxField
		{
			
			/// <summary> 
			/// Check that the barcode settings of the field are available
			/// </summary>
			/// <exception cref="System.FormatException"></exception>
			private void EnsureBarcodeData()
			{
				// Missing field data and a missing barcode entry both lead to the same exception.
				if (this.GetFieldData() == null || !this.GetFieldData().ContainsKey(StringTable.GetString(-320599961)))
				{
					throw new System.FormatException(StringTable.GetString(-320594406));
				}
			}
			
			private PdfDictionary GetBarcodeData()
			{
				// This indexes the entry without checking for it, so callers must run
				// EnsureBarcodeData first.
				PdfDictionary barcodeData = this.GetFieldData()[StringTable.GetString(-320599961)].ToDictionary();
				return barcodeData;
			}
			
			public int Resolution
			{
				get
				{
					this.EnsureBarcodeData();
					// When the key is absent, the resolution is 300.
					return DataEntryReader.ReadInt(this.GetBarcodeData(), StringTable.GetString(-320593973), 300);
				}
			}
			
			public string Caption
			{
				get
				{
					this.EnsureBarcodeData();
					return DataEntryReader.ReadString(this.GetBarcodeData(), StringTable.GetString(-319913379));
				}
			}
			
			public Symbology Symbology
			{
				get
				{
					this.EnsureBarcodeData();
					return SymbologyConverter.FromName(DataEntryReader.ReadName(this.GetBarcodeData(), StringTable.GetString(-320593958)));
				}
			}
			
			public int XSymWidth
			{
				get
				{
					this.EnsureBarcodeData();
					return DataEntryReader.ReadInt(this.GetBarcodeData(), StringTable.GetString(-320593942), 0);
				}
			}
			public int XSymHeight
			{
				get
				{
					this.EnsureBarcodeData();
					// When the height key is absent, the height equals XSymWidth, so a width of 3
					// gives a height of 3.
					return DataEntryReader.ReadInt(this.GetBarcodeData(), StringTable.GetString(-320593926), this.XSymWidth);
				}
			}
			public int ECC
			{
				get
				{
					this.EnsureBarcodeData();
					return DataEntryReader.ReadInt(this.GetBarcodeData(), StringTable.GetString(-320594039), 0);
				}
			}
			
			internal override void UpdateAppearance(DraneZo.Annotations.Annotation a)
			{
				// The base class builds the text appearance first, and the code below edits that
				// result.
				base.UpdateAppearance(a);
				
				// With a null value, the base text appearance stays as it is.
				if (this.Value != null) 
				{
					// replace the text of the appearance with the barcode of the value
					DraneZo.XForm app = a.Appearance[StringTable.GetString(-319926226)];
					DraneZo.Operators.OperatorSelector text = new DraneZo.Operators.OperatorSelector(new DraneZo.Operators.ShowText());
					app.Contents.Accept(text);
					// Removes the ShowText operators the selector collected while visiting the
					// content.
					app.Contents.Delete(text.Selected);
					ValueAppearanceWriter barcode = new ValueAppearanceWriter(this.Value);
					barcode.Write(app);
				}
			}
		}
}
