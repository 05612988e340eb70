/*
 * Exposes a barcode form field's settings, read from the "BC" dictionary held in MC, and carries
 * them through appearance updates, export and import. Each typed property getter first runs
 * CheckMC, then reads one entry of that dictionary, falling back to a default when the entry is
 * absent. Export copies only the entries actually present into a BarcodeInfo, and import writes
 * back only its non-null values, so a field exported and then imported keeps the same set of
 * entries. Both paths run the base TextBoxField logic first and share one FieldSerializationResult
 * for warnings.
 */
using System;
using DraneZo.Annotations;
using DraneZo.Facades.Form;
using DraneZo.Internal.Utils;
using DraneZo.Operators;
using DraneZo.Engine.Data;
using DraneZo.Engine.IO.ConvertStrategies.ConvertHelpers;

namespace DraneZo.Forms
{
    public sealed class BarcodeField : TextBoxField
    {
        /// <summary>
        /// Guard for every property getter, which throws FormatException if MC is null or has no
        /// "BC" entry.
        /// </summary>
        private void CheckMC()
        {
            if (MC == null || !MC.ContainsKey("BC"))
            {
                throw new FormatException("BC (Barcode Information Dictionary) required");
            }
        }

        private IPdfDictionary2 GetBarcodeDictionary()
        {
            IPdfDictionary2 barcodeDict = MC["BC"].CastTo<IPdfDictionary2>();
            return barcodeDict;
        }

        public int Resolution
        {
            get
            {
                CheckMC();
                // An absent "R" yields 300.
                return DictionaryValueReader.GetValueOrDefault(GetBarcodeDictionary(), "R", 300);
            }
        }

        public string Caption
        {
            get
            {
                CheckMC();
                return DictionaryValueReader.GetText(GetBarcodeDictionary(), "CA");
            }
        }

        public Symbology Symbology
        {
            get
            {
                CheckMC();
                return SymbologyConverter.ToPublic(DictionaryValueReader.GetName(GetBarcodeDictionary(), "S"));
            }
        }

        public int XSymWidth
        {
            get
            {
                CheckMC();
                // An absent "X" yields 0.
                return DictionaryValueReader.GetValueOrDefault(GetBarcodeDictionary(), "X", 0);
            }
        }

        public int XSymHeight
        {
            get
            {
                CheckMC();
                // Falls back to the width when "X2" is absent, so with X = 3 and no X2 the height
                // is 3.
                return DictionaryValueReader.GetValueOrDefault(GetBarcodeDictionary(), "X2", XSymWidth);
            }
        }
        public int ECC
        {
            get
            {
                CheckMC();
                return DictionaryValueReader.GetValueOrDefault(GetBarcodeDictionary(), "ECC", 0);
            }
        }

        internal override void UpdateAppearance(Annotation annotation)
        {
            // The base class draws the text appearance first; for a barcode its text-showing
            // operators are then replaced.
            base.UpdateAppearance(annotation);
            if (Value != null)
            {
                XForm normalAp = annotation.Appearance["N"];
                // Collects every ShowText operator in the normal "N" appearance stream so they can
                // be deleted before the barcode is drawn, leaving the printed Value without the
                // text the base drew.
                OperatorSelector selector = new OperatorSelector(new ShowText());
                normalAp.Contents.Accept(selector);
                normalAp.Contents.Delete(selector.Selected);
                AppearanceWriter draw = new AppearanceWriter(Value);
                draw.Draw(normalAp);
            }
        }

        /// <summary>
        /// Options are passed to the base unchanged; only the field type and barcode data are added
        /// to its result.
        /// </summary>
        internal override FieldExportData ExportField(out FieldSerializationResult report, ExportFieldsOptions options)
        {
            ExportFieldsOptions newOptions = options;

            var s = base.ExportField(out report, newOptions);
            s.FieldType = FormFieldType.Barcode;
            s.BarcodeData = SerializeBarcodeData(report);
            return s;
        }

        /// <summary>
        /// Returns null when there is no usable "BC" dictionary, so the export then carries no
        /// barcode data.
        /// </summary>
        private BarcodeInfo SerializeBarcodeData(FieldSerializationResult report)
        {
            if (!MC.ContainsKey("BC"))
            {
                return null;
            }

            var bc = GetBarcodeDictionary();
            if (bc == null)
                return null;

            // Each member is set only when its key exists, so absent entries stay unset rather
            // than taking the getters' defaults; XSymHeight, for example, is not filled from the
            // width here.
            var b = new BarcodeInfo();
            if (bc.ContainsKey("R"))
            {
                b.Resolution = Resolution;
            }
            if (bc.ContainsKey("CA"))
            {
                b.Caption = Caption;
            }
            if (bc.ContainsKey("S"))
            {
                // An unconvertible symbology name is reported as a warning instead of failing the
                // export; Symbology stays unset and the other entries are still copied.
                try
                {
                    b.Symbology = Symbology;
                }
                catch
                {
                    report?.AddReport(FieldSerializationStatus.Warning, "Barcode type not recognized");
                }
            }
            if (bc.ContainsKey("X"))
            {
                b.XSymWidth = XSymWidth;
            }
            if (bc.ContainsKey("X2"))
            {
                b.XSymHeight = XSymHeight;
            }
            if (bc.ContainsKey("ECC"))
            {
                b.ECC = ECC;
            }
            if (bc.ContainsKey("HT"))
            {
                // These numeric entries are read straight from the dictionary, not through a
                // property, and are skipped when GetItems returns null.
                var ph = bc["HT"].GetItems();
                if (ph != null)
                    b.Height = ph.AsDouble();
            }
            if (bc.ContainsKey("W"))
            {
                var pw = bc["W"].GetItems();
                if (pw != null)
                    b.Width = pw.AsDouble();
            }
            if (bc.ContainsKey("T"))
            {
                var pt = bc["T"].GetChildren();
                if (pt != null)
                    b.BarcodeType = pt.GetDisplayText();
            }
            if (bc.ContainsKey("V"))
            {
                var pv = bc["V"].GetItems();
                if (pv != null)
                    b.Version = pv.AsDouble();
            }
            if (bc.ContainsKey("NC_C"))
            {
                var pcol = bc["NC_C"].GetItems();
                if (pcol != null)
                    b.NCodeWordCol = pcol.AsDouble();
            }
            if (bc.ContainsKey("NC_R"))
            {
                var prow = bc["NC_R"].GetItems();
                if (prow != null)
                    b.NCodeWordRow = prow.AsDouble();
            }
            return b;
        }

        internal override FieldSerializationResult ImportField(FieldExportData s, FieldImportOptions options)
        {
            // Base import runs first, and its report collects any barcode warnings as well.
            var report = base.ImportField(s, options);
            ApplyBarcode(s.BarcodeData, report);
            return report;
        }

        private void ApplyBarcode(BarcodeInfo bcs, FieldSerializationResult report)
        {
            // With no barcode data, any existing "BC" dictionary is left as it is.
            if (bcs == null)
                return;
            
            // Creates and stores a new dictionary when "BC" is missing or does not cast to a
            // dictionary, so the writes below always have a target.
            if (!MC.ContainsKey("BC") || GetBarcodeDictionary() == null)
            {
                var d = ObjectFactory.CreateDictionary(MC);
                MC.Set("BC", d);
            }

            var bcd = GetBarcodeDictionary();
            // Only non-null values are written; entries whose value is null keep whatever the
            // existing dictionary already held.
            if (bcs.Resolution != null)
            {
                bcd.Set("R", new PdfNumber(bcs.Resolution.Value));
            }

            if (bcs.Caption != null)
            {
                bcd.Set("CA", new FontNameDecoder(MC, bcs.Caption));
            }

            if (bcs.Symbology != null)
            {
                // A symbology that cannot be mapped to an internal name adds a warning and is
                // skipped; the remaining values are still written.
                try
                {
                    bcd.Set("S", new NameValue(SymbologyConverter.ToInternal(bcs.Symbology.Value)));
                }
                catch
                {
                    report?.AddReport(FieldSerializationStatus.Warning, "Barcode type not recognized");
                }
            }
            if (bcs.XSymWidth != null)
            {
                bcd.Set("X", new PdfNumber(bcs.XSymWidth.Value));
            }
            if (bcs.XSymHeight != null)
            {
                bcd.Set("X2", new PdfNumber(bcs.XSymHeight.Value));
            } 
            if (bcs.ECC != null)
            {
                bcd.Set("ECC", new PdfNumber(bcs.ECC.Value));
            }
            if (bcs.Height != null)
            {
                bcd.Set("HT", new PdfNumber(bcs.Height.Value));
            }
            if (bcs.Width != null)
            {
                bcd.Set("W", new PdfNumber(bcs.Width.Value));
            }
            if (bcs.BarcodeType != null)
            {
                bcd.Set("T", new NameValue(bcs.BarcodeType));
            }
            if (bcs.Version != null)
            {
                bcd.Set("V", new PdfNumber(bcs.Version.Value));
            }
            if (bcs.NCodeWordCol != null) 
            {
                bcd.Set("NC_C", new PdfNumber (bcs.NCodeWordCol.Value));
            }
            if (bcs.NCodeWordRow != null)
            {
                bcd.Set("NC_R", new PdfNumber(bcs.NCodeWordRow.Value));
            }
        }
    }
}
