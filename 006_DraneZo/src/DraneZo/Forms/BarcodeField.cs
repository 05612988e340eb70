/*
 * Treats a text box field as a barcode by reading and writing a nested barcode dictionary inside
 * the field dictionary. The read-only properties each check that this dictionary exists and then
 * read one typed entry from it, falling back to a default when the entry is absent. Export copies
 * only the entries actually present into a BarcodeOptions object, and import writes the options
 * that have values back into the dictionary, creating it first when needed. Drawing the appearance
 * replaces the inherited text-drawing operators with a rendered barcode.
 */
using System;
using DraneZo.Annotations;
using DraneZo.Operators;

namespace DraneZo.Forms
{
	/// <summary>
	/// Create a barcode field.
	/// </summary>
	public sealed class BarcodeField : TextBoxField
	{
		/// <summary>
		/// Throws FormatException when the field dictionary is null or has no barcode entry, so
		/// every property getter below fails early instead of indexing a missing key in
		/// GetBarcodeDictionary.
		/// </summary>
		private void EnsureBarcodeDictionary()
		{
			if (this.GetFieldDictionary() != null)
			{
				if (this.GetFieldDictionary().ContainsKey(MessageLookup.DecodeString(1581079488)))
				{
					return;
				}
			}
			throw new System.FormatException(MessageLookup.DecodeString(1581036515));
		}

		/// <summary>
		/// Has no existence check of its own, so callers run EnsureBarcodeDictionary or a
		/// ContainsKey test first.
		/// </summary>
		private INamedValueMap GetBarcodeDictionary()
		{
			return this.GetFieldDictionary()[MessageLookup.DecodeString(1581079488)].GetMap();
		}

		/// <summary>
		///  Gets resolution of barcode.
		/// </summary>
		public int Resolution
		{
			get
			{
				EnsureBarcodeDictionary();
				// When the entry is missing, the resolution falls back to 300.
				return CommonHelpers.GetIntEntry(GetBarcodeDictionary(), MessageLookup.DecodeString(1581036432), 300);
			}
		}

		/// <summary>
		///  Gets caption of barcode.
		/// </summary>
		public string Caption
		{
			get
			{
				EnsureBarcodeDictionary();
				return CommonHelpers.GetStringEntry(GetBarcodeDictionary(), MessageLookup.DecodeString(1580717067));
			}
		}

		/// <summary>
		/// Gets the symbology for the bar code.
		/// </summary>
		public Symbology Symbology
		{
			get
			{
				EnsureBarcodeDictionary();
				return SymbologyMapper.ParseSymbology(CommonHelpers.GetTextEntry(GetBarcodeDictionary(), MessageLookup.DecodeString(1581036451)));
			}
		}

		/// <summary>
		/// Gets an extended attribute for symbol width.
		/// </summary>
		public int XSymWidth
		{
			get
			{
				EnsureBarcodeDictionary();
				// When the entry is missing, the width is 0.
				return CommonHelpers.GetIntEntry(GetBarcodeDictionary(), MessageLookup.DecodeString(1581036467), 0);
			}
		}

		/// <summary>
		/// Gets an extended attribute for symbol height.
		/// </summary>
		public int XSymHeight
		{
		get {
			EnsureBarcodeDictionary();
			// A missing height falls back to XSymWidth, which repeats the dictionary check. For
			// example, a width entry of 4 and no height entry gives 4, and if both are missing the
			// result is 0.
			return CommonHelpers.GetIntEntry(GetBarcodeDictionary(), MessageLookup.DecodeString(1581036099), XSymWidth);
		}
		}

		/// <summary>
		///  Gets an extended attribute for error correction. Represented as percentage.
		/// </summary>
		public int ECC
		{
			get
			{
				EnsureBarcodeDictionary();
				return CommonHelpers.GetIntEntry(GetBarcodeDictionary(), MessageLookup.DecodeString(1581036114), 0);
			}
		}

		internal override void ApplyAppearance(Annotation annotation)
		{
			// The base appearance runs first because it supplies the stream whose text operators
			// are removed below; a null Value keeps that plain text appearance.
			base.ApplyAppearance(annotation);
			if (this.Value == null)
			{
				return;
			}
			XForm xForm = annotation.Appearance[MessageLookup.DecodeString(1580565994)];
			OperatorSelector operatorSelector = new OperatorSelector(new ShowText());
			// The selector must visit the whole content stream before Delete, because Selected
			// holds only the ShowText operators it found during that pass.
			xForm.Contents.Accept(operatorSelector);
			xForm.Contents.Delete(operatorSelector.Selected);
			// The barcode is drawn into the same form after the text has been removed, so the
			// widget shows bars instead of the raw value.
			new Code128BarcodeRenderer(this.Value).Render(xForm);
		}

		internal override FieldExportData ExportField(out FieldSerializationResult result, ExportFieldsOptions options)
		{
			FieldExportData data = base.ExportField(out result, options);
			data.FieldType = DraneZo.Forms.FieldType.Barcode;
			// BarcodeData is null when the field has no usable barcode dictionary.
			data.BarcodeData = CreateBarcodeOptions(result);
			return data;
		}

		/// <summary>
		/// Each option is copied only when its key is present, so absent entries stay unset in the
		/// export rather than taking the getters' defaults, such as 300 for resolution. This keeps
		/// an export and a later import of the same data symmetric.
		/// </summary>
		private BarcodeOptions CreateBarcodeOptions(FieldSerializationResult result)
		{
			if (!this.GetFieldDictionary().ContainsKey(MessageLookup.DecodeString(1581079488)))
			{
				return null;
			}
			INamedValueMap dictionary = this.GetBarcodeDictionary();
			if (dictionary == null)
			{
				return null;
			}
			BarcodeOptions options = new BarcodeOptions();
			if (dictionary.ContainsKey(MessageLookup.DecodeString(1581036432)))
			{
				options.Resolution = this.Resolution;
			}
			if (dictionary.ContainsKey(MessageLookup.DecodeString(1580717067)))
			{
				options.Caption = this.Caption;
			}
			if (dictionary.ContainsKey(MessageLookup.DecodeString(1581036451)))
			{
				try
				{
					// A symbology that cannot be parsed is reported as a warning and left unset,
					// and the remaining options are still exported.
					options.Symbology = this.Symbology;
				}
				catch
				{
					// The result may be null, in which case the problem is silently dropped.
					if (result != null)
					{
						result.ReportStatus(FieldSerializationStatus.Warning, MessageLookup.DecodeString(1581036132));
					}
				}
			}
			if (dictionary.ContainsKey(MessageLookup.DecodeString(1581036467)))
			{
				options.XSymWidth = XSymWidth;
			}
			if (dictionary.ContainsKey(MessageLookup.DecodeString(1581036099)))
			{
				options.XSymHeight = XSymHeight;
			}
			if (dictionary.ContainsKey(MessageLookup.DecodeString(1581036114)))
			{
				options.ECC = ECC;
			}
			if (dictionary.ContainsKey(MessageLookup.DecodeString(1580722793)))
			{
				// These raw numeric entries have no property getter; when GetSm yields null the
				// option stays unset.
				INumericValue height = dictionary[MessageLookup.DecodeString(1580722793)].GetSm();
				if (height != null)
				{
					options.Height = height.DoubleValue();
				}
			}
			if (dictionary.ContainsKey(MessageLookup.DecodeString(1580725513)))
			{
				INumericValue width = dictionary[MessageLookup.DecodeString(1580725513)].GetSm();
				if (width != null)
				{
					options.Width = width.DoubleValue();
				}
			}
			if (dictionary.ContainsKey(MessageLookup.DecodeString(1580725613)))
			{
				// The barcode type is exported as the key of the stored name.
				INamedValue barcodeType = dictionary[MessageLookup.DecodeString(1580725613)].GetYuv();
				if (barcodeType != null)
				{
					options.BarcodeType = barcodeType.GetKey();
				}
			}
			if (dictionary.ContainsKey(MessageLookup.DecodeString(1581236023)))
			{
				INumericValue version = dictionary[MessageLookup.DecodeString(1581236023)].GetSm();
				if (version != null)
				{
					options.Version = version.DoubleValue();
				}
			}
			if (dictionary.ContainsKey(MessageLookup.DecodeString(1581036056)))
			{
				INumericValue codeWordColumns = dictionary[MessageLookup.DecodeString(1581036056)].GetSm();
				if (codeWordColumns != null)
				{
					options.NCodeWordCol = codeWordColumns.DoubleValue();
				}
			}
			if (dictionary.ContainsKey(MessageLookup.DecodeString(1581036069)))
			{
				INumericValue codeWordRows = dictionary[MessageLookup.DecodeString(1581036069)].GetSm();
				if (codeWordRows != null)
				{
					options.NCodeWordRow = codeWordRows.DoubleValue();
				}
			}
			return options;
		}

		internal override FieldSerializationResult ImportField(FieldExportData data, ImportFieldsOptions options)
		{
			// The base import runs first and its result is passed on, so barcode warnings are
			// added to the same status object that is returned.
			FieldSerializationResult fieldSerializationResult = base.ImportField(data, options);
			ApplyBarcodeOptions(data.BarcodeData, fieldSerializationResult);
			return fieldSerializationResult;
		}

		private void ApplyBarcodeOptions(BarcodeOptions options, FieldSerializationResult result)
		{
			// A null option set leaves the field dictionary untouched and creates no barcode
			// dictionary.
			if (options == null)
			{
				return;
			}
			INamedValueMap dictionary;
			// A new stream dictionary is created when the key is missing or maps to no dictionary,
			// so the writes below have a target.
			if (!this.GetFieldDictionary().ContainsKey(MessageLookup.DecodeString(1581079488)) || this.GetBarcodeDictionary() == null)
			{
				dictionary = PdfObjectFactory.CreateStreamDictionary(this.GetFieldDictionary(), default(bool?));
				this.GetFieldDictionary().AddChild(MessageLookup.DecodeString(1581079488), dictionary);
			}
			// The dictionary is fetched again so that both paths, existing and newly added, write
			// through the same lookup.
			dictionary = this.GetBarcodeDictionary();
			if (options.Resolution.HasValue)
			{
				// Integer options are stored as NumericValue4 holding a double, for example a
				// resolution of 300 becomes 300.0.
				dictionary.AddChild(MessageLookup.DecodeString(1581036432), new NumericValue4((double)options.Resolution.Value));
			}
			if (options.Caption != null)
			{
				// The caption text is encoded against the field dictionary rather than stored as a
				// bare string.
				dictionary.AddChild(MessageLookup.DecodeString(1580717067), new EncodedText2(this.GetFieldDictionary(), options.Caption));
			}
			if (options.Symbology.HasValue)
			{
				try
				{
					// When the symbology has no name mapping, the failure becomes a warning and
					// the other options are still written.
					dictionary.AddChild(MessageLookup.DecodeString(1581036451), new PathReference(SymbologyMapper.SymbologyName(options.Symbology.Value)));
				}
				catch
				{
					if (result != null)
					{
						result.ReportStatus(FieldSerializationStatus.Warning, MessageLookup.DecodeString(1581036132));
					}
				}
			}
			if (options.XSymWidth.HasValue)
			{
				dictionary.AddChild(MessageLookup.DecodeString(1581036467), new NumericValue4((double)options.XSymWidth.Value));
			}
			if (options.XSymHeight.HasValue)
			{
				dictionary.AddChild(MessageLookup.DecodeString(1581036099), new NumericValue4((double)options.XSymHeight.Value));
			}
			if (options.ECC.HasValue)
			{
				dictionary.AddChild(MessageLookup.DecodeString(1581036114), new NumericValue4((double)options.ECC.Value));
			}
			if (options.Height.HasValue)
			{
				dictionary.AddChild(MessageLookup.DecodeString(1580722793), new NumericValue4(options.Height.Value));
			}
			if (options.Width.HasValue)
			{
				dictionary.AddChild(MessageLookup.DecodeString(1580725513), new NumericValue4(options.Width.Value));
			}
			if (options.BarcodeType != null)
			{
				// BarcodeType is written back as a name, which mirrors how export reads it.
				dictionary.AddChild(MessageLookup.DecodeString(1580725613), new PathReference(options.BarcodeType));
			}
			if (options.Version.HasValue)
			{
				dictionary.AddChild(MessageLookup.DecodeString(1581236023), new NumericValue4(options.Version.Value));
			}
			if (options.NCodeWordCol.HasValue)
			{
				dictionary.AddChild(MessageLookup.DecodeString(1581036056), new NumericValue4(options.NCodeWordCol.Value));
			}
			if (options.NCodeWordRow.HasValue)
			{
				dictionary.AddChild(MessageLookup.DecodeString(1581036069), new NumericValue4(options.NCodeWordRow.Value));
			}
		}
	}
}
