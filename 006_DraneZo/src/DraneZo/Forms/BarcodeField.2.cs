/*
 * Exposes barcode settings stored in a nested dictionary under one key of the field's hctu()
 * object, and moves them to and from ExportedField data. Each public getter calls
 * ValidateBarcodeField before reading through GetBarcodeDictionary, so a missing entry surfaces as
 * a FormatException. SerializeField builds an snp from the entries present, and DeserializeField
 * writes an snp back, creating the nested dictionary when needed, so present entries survive an
 * export followed by an import. RefreshAppearance redraws the field's appearance after the base
 * text-box appearance is built.
 */
using System;
using System.Runtime.CompilerServices;
using DraneZo.Annotations;
using DraneZo.Forms.Layer;
using DraneZo.Implementation.Helpers;
using DraneZo.Implementation.Serialization;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo.Forms
{
	public sealed class BarcodeField : TextBoxField
	{
		/// <summary>
		/// Throws FormatException when hctu() returns null or fails the key test for the barcode
		/// key; GetBarcodeDictionary indexes that key without checking, so every getter calls this
		/// first.
		/// </summary>
		private void ValidateBarcodeField()
		{
			if (hctu() == null || !hctu().__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500113063)))
			{
				throw new FormatException(StringTable2.GetString2(-1499988216));
			}
		}

		private IObjectDictionary GetBarcodeDictionary()
		{
			return hctu()[StringTable2.GetString2(-1500113063)].GetCollection();
		}

		public int Resolution
		{
			get
			{
				ValidateBarcodeField();
				// Passes 300 to bfct along with the dictionary and key.
				return DoubleComparer.bfct(GetBarcodeDictionary(), StringTable2.GetString2(-1499988263), 300);
			}
		}

		public string Caption
		{
			get
			{
				ValidateBarcodeField();
				return DoubleComparer.bfcn(GetBarcodeDictionary(), StringTable2.GetString2(-1499685217));
			}
		}

		/// <summary>
		/// Gets type of the barcode.
		/// </summary>
		public Symbology Symbology
		{
			get
			{
				ValidateBarcodeField();
				return enw.bkub(DoubleComparer.bfco(GetBarcodeDictionary(), StringTable2.GetString2(-1499988280)));
			}
		}

		public int XSymWidth
		{
			get
			{
				ValidateBarcodeField();
				return DoubleComparer.bfct(GetBarcodeDictionary(), StringTable2.GetString2(-1499988232), 0);
			}
		}

		public int XSymHeight
		{
			get
			{
				ValidateBarcodeField();
				// Passes XSymWidth as bfct's third argument; that getter validates again and reads
				// the dictionary a second time.
				return DoubleComparer.bfct(GetBarcodeDictionary(), StringTable2.GetString2(-1499988248), XSymWidth);
			}
		}

		public int ECC
		{
			get
			{
				ValidateBarcodeField();
				return DoubleComparer.bfct(GetBarcodeDictionary(), StringTable2.GetString2(-1499988325), 0);
			}
		}

		/// <summary>
		/// The base call runs first so its appearance exists to be edited; when Value is null the
		/// base appearance is left as it is.
		/// </summary>
		internal override void RefreshAppearance(Annotation annotation)
		{
			base.RefreshAppearance(annotation);
			if (Value != null)
			{
				XForm appearance = annotation.Appearance[StringTable2.GetString2(-1499532291)];
				OperatorSelector selector = new OperatorSelector(new ShowText());
				// Collects every operator matching ShowText, then deletes them before utg draws
				// from Value, so the earlier text is not left under the new drawing.
				appearance.Contents.Accept(selector);
				appearance.Contents.Delete(selector.Selected);
				utg renderer = new utg(Value);
				renderer.fpgw(appearance);
			}
		}

		internal override ExportedField SerializeField(out FieldSerializationResult result, ExportFieldsOptions options)
		{
			// The base call fills result first, so warnings added by CreateBarcodeData land in the
			// same result object.
			ExportedField field = base.SerializeField(out result, options);
			field.FieldType = FieldKind.Barcode;
			field.BarcodeData = CreateBarcodeData(result);
			return field;
		}

		private snp CreateBarcodeData(FieldSerializationResult result)
		{
			// Unlike the getters, this returns null instead of throwing when the key is absent; a
			// null BarcodeData later makes ApplyBarcodeData return without changes.
			if (!hctu().__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500113063)))
			{
				return null;
			}
			IObjectDictionary dictionary = GetBarcodeDictionary();
			if (dictionary == null)
			{
				return null;
			}
			// Each property is copied only when its key passes the test, leaving the rest unset on
			// snp, so getter fallbacks such as the 300 passed for Resolution never reach the
			// export.
			snp data = new snp();
			if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499988263)))
			{
				data.Resolution = Resolution;
			}
			if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499685217)))
			{
				data.Caption = Caption;
			}
			if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499988280)))
			{
				// A failure while reading Symbology becomes a warning when result is not null, and
				// the remaining keys are still copied.
				try
				{
					data.Symbology = Symbology;
				}
				catch
				{
					if (result != null)
					{
						result.AddMessage(FieldSerializationStatus.Warning, StringTable2.GetString2(-1499988331));
					}
				}
			}
			if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499988232)))
			{
				data.XSymWidth = XSymWidth;
			}
			// Guarded by the height key, so the XSymWidth value XSymHeight passes to bfct is not
			// exported when only the width key is present.
			if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499988248)))
			{
				data.XSymHeight = XSymHeight;
			}
			if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499988325)))
			{
				data.ECC = ECC;
			}
			// These entries have no getters and are read straight from the dictionary; when the
			// conversion returns null, the matching property stays unset.
			if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499684611)))
			{
				IntegerValue2 height = dictionary[StringTable2.GetString2(-1499684611)].__nd499ca1fdf4ddedc001debff();
				if (height != null)
				{
					data.Height = height.__na3203aad24dea82351963274();
				}
			}
			if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499676771)))
			{
				IntegerValue2 width = dictionary[StringTable2.GetString2(-1499676771)].__nd499ca1fdf4ddedc001debff();
				if (width != null)
				{
					data.Width = width.__na3203aad24dea82351963274();
				}
			}
			if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499676679)))
			{
				INamedValue barcodeType = dictionary[StringTable2.GetString2(-1499676679)].GetChildren2();
				if (barcodeType != null)
				{
					data.BarcodeType = barcodeType.__n9cab0507b7cbfa02de89d429();
				}
			}
			if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500185469)))
			{
				IntegerValue2 version = dictionary[StringTable2.GetString2(-1500185469)].__nd499ca1fdf4ddedc001debff();
				if (version != null)
				{
					data.Version = version.__na3203aad24dea82351963274();
				}
			}
			if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499988319)))
			{
				IntegerValue2 columns = dictionary[StringTable2.GetString2(-1499988319)].__nd499ca1fdf4ddedc001debff();
				if (columns != null)
				{
					data.NCodeWordCol = columns.__na3203aad24dea82351963274();
				}
			}
			if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499988398)))
			{
				IntegerValue2 rows = dictionary[StringTable2.GetString2(-1499988398)].__nd499ca1fdf4ddedc001debff();
				if (rows != null)
				{
					data.NCodeWordRow = rows.__na3203aad24dea82351963274();
				}
			}
			return data;
		}

		internal override FieldSerializationResult DeserializeField(ExportedField field, FieldValueMap values)
		{
			// Base deserialization runs first, and its result also collects the Symbology warning
			// added below.
			FieldSerializationResult result = base.DeserializeField(field, values);
			ApplyBarcodeData(field.BarcodeData, result);
			return result;
		}

		private void ApplyBarcodeData(snp data, FieldSerializationResult result)
		{
			if (data == null)
			{
				return;
			}
			// Creates and stores a new dictionary when the key is missing or its collection is
			// null, then fetches it again so the writes below go into the stored object.
			if (!hctu().__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500113063)) || GetBarcodeDictionary() == null)
			{
				IObjectDictionary created = PdfObjectFactory.cujh((IDocumentNode)hctu(), null);
				hctu().__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1500113063), (IDocumentNode2)created);
			}
			IObjectDictionary dictionary = GetBarcodeDictionary();
			// Only values that are set are written; entries for unset values keep whatever the
			// dictionary already held.
			if (data.Resolution.HasValue)
			{
				dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499988263), (IDocumentNode2)new PdfNumberObject((double)data.Resolution.Value));
			}
			if (data.Caption != null)
			{
				// Caption is wrapped in an AlternateTextObject tied to hctu() rather than stored
				// as a number or name like the other entries.
				dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499685217), (IDocumentNode2)new AlternateTextObject((IDocumentNode)hctu(), data.Caption));
			}
			if (data.Symbology.HasValue)
			{
				// A Symbology that enw.bkua cannot convert adds a warning when result is not null,
				// and the remaining values are still written.
				try
				{
					dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499988280), (IDocumentNode2)new PdfName(enw.bkua(data.Symbology.Value)));
				}
				catch
				{
					if (result != null)
					{
						result.AddMessage(FieldSerializationStatus.Warning, StringTable2.GetString2(-1499988331));
					}
				}
			}
			if (data.XSymWidth.HasValue)
			{
				dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499988232), (IDocumentNode2)new PdfNumberObject((double)data.XSymWidth.Value));
			}
			if (data.XSymHeight.HasValue)
			{
				dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499988248), (IDocumentNode2)new PdfNumberObject((double)data.XSymHeight.Value));
			}
			if (data.ECC.HasValue)
			{
				dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499988325), (IDocumentNode2)new PdfNumberObject((double)data.ECC.Value));
			}
			// These values go to PdfNumberObject without the double cast used for the entries
			// above.
			if (data.Height.HasValue)
			{
				dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499684611), (IDocumentNode2)new PdfNumberObject(data.Height.Value));
			}
			if (data.Width.HasValue)
			{
				dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499676771), (IDocumentNode2)new PdfNumberObject(data.Width.Value));
			}
			if (data.BarcodeType != null)
			{
				dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499676679), (IDocumentNode2)new PdfName(data.BarcodeType));
			}
			if (data.Version.HasValue)
			{
				dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1500185469), (IDocumentNode2)new PdfNumberObject(data.Version.Value));
			}
			if (data.NCodeWordCol.HasValue)
			{
				dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499988319), (IDocumentNode2)new PdfNumberObject(data.NCodeWordCol.Value));
			}
			if (data.NCodeWordRow.HasValue)
			{
				dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499988398), (IDocumentNode2)new PdfNumberObject(data.NCodeWordRow.Value));
			}
		}
	}
}
