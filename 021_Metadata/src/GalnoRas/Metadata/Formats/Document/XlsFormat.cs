/*
 * Reads and writes the document properties of Excel workbooks through an Aspose.Cells Workbook
 * built from the inherited stream. The base constructor calls VerifyFormat, which records the
 * workbook's load format in formatInfo, and then calls Initialize, which sets vp to true. Each
 * read or write rewinds the stream and calls LoadWorkbook, which builds a new Workbook whenever
 * none exists or vp is true. Writes save the workbook to a temporary file, replace the stream with
 * the result of fj.ajv on that file, and set vp again so that the next load reads the saved
 * content. Without a license, reads are capped and writes change nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Aspose.Cells;
using Aspose.Cells.Properties;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.MetadataProperties;
using GalnoRas.Metadata.Standards.Xls;
using LoadOptions = Aspose.Cells.LoadOptions;
using SaveOptions = Aspose.Cells.SaveOptions;
using SaveFormat = Aspose.Cells.SaveFormat;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents the Excel Workbook format.
    /// </summary>
    public sealed partial class XlsFormat : DocumentFormat<XlsMetadata, XlsMetadataProperty>
    {
        /// <summary>
        /// Set only in VerifyFormat; its wg() result chooses the load options, the save format, and
        /// whether the Excel97To2003 handling of Category applies.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private XlsFormat.FormatInfo formatInfo;
        /// <summary>
        /// Created lazily by LoadWorkbook, replaced on each reload, and disposed by this instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Workbook workbook;

        /// <summary>
        /// Gets the type of the document format.
        /// </summary>
        /// <value>The type of the document format.</value>
        public override DocumentType Type
        {
            get
            {
                return DocumentType.Xls;
            }
        }

        /// <summary>
        /// Gets the document properties.
        /// </summary>
        /// <value>The document properties.</value>
        public override XlsMetadata DocumentProperties
        {
            get
            {
                return base.DocumentProperties;
            }
        }

        /// <summary>
        /// An unrecognized revision throws InvalidFormatException instead of returning false, so
        /// the base constructor never receives false from this override; otherwise checker.nr() is
        /// stored into a new FormatInfo through wg.
        /// </summary>
        internal override bool VerifyFormat()
        {
            dk checker = new dk();
            if (!checker.np(stream))
                throw new InvalidFormatException("Unsupported MS Excel binary workbook format revision.");
            XlsFormat.FormatInfo info = new XlsFormat.FormatInfo();
            info.wg(checker.nr());
            formatInfo = info;
            return true;
        }

        internal override void Initialize()
        {
            vp = true;
        }

        internal override void Dispose(bool disposing)
        {
            // Base disposal runs first and disposes the streams; the workbook exists only if a
            // load happened, and it is disposed after that.
            base.Dispose(disposing);
            if (workbook != null)
                workbook.Dispose();
        }

        /// <summary>
        /// Gets an array of common metadata objects.
        /// </summary>
        /// <returns>Array of common metadata objects</returns>
        public override Metadata[] GetMetadata()
        {
            // Each call rereads the properties through ReadProperties, which reloads the workbook
            // whenever vp is true.
            return new Metadata[1] { ReadProperties() };
        }

        /// <summary>
        /// Cleans all metadata from the document.
        /// </summary>
        public override void CleanMetadata()
        {
            // Without a license the call returns silently and the document keeps its properties.
            if (!IsLicensed())
                return;
            // Rewinds the stream so the workbook is read from its start, wherever an earlier read
            // or save left the position.
            stream.Seek(0L, SeekOrigin.Begin);
            LoadWorkbook();
            // Both the built-in and the custom collections are emptied before SaveWorkbook writes
            // the workbook back.
            workbook.BuiltInDocumentProperties.Clear();
            workbook.CustomDocumentProperties.Clear();
            SaveWorkbook();
            // Makes the next LoadWorkbook call rebuild the workbook from the stream that
            // SaveWorkbook just replaced.
            vp = true;
        }

        internal override XlsMetadata ReadProperties()
        {
            stream.Seek(0L, SeekOrigin.Begin);
            LoadWorkbook();
            BuiltInDocumentPropertyCollection builtInDocumentProperties = workbook.BuiltInDocumentProperties;
            CustomDocumentPropertyCollection documentProperties = workbook.CustomDocumentProperties;
            // Calls the getter of every public property without index parameters on the built-in
            // collection, discards each value and ignores any exception a getter throws.
            foreach (PropertyInfo property in builtInDocumentProperties.GetType().GetProperties())
            {
                if (property.GetIndexParameters().Length == 0)
                {
                    try
                    {
                        property.GetValue(builtInDocumentProperties, null);
                    }
                    catch
                    {
                    }
                }
            }
            XlsMetadata xlsMetadata = new XlsMetadata();
            int num = 0;
            // For Excel97To2003 workbooks, Category is added first from the collection's Category
            // property, and it counts toward the unlicensed cap.
            if (formatInfo.wg() == LoadFormat.Excel97To2003)
            {
                xlsMetadata.__nfb0397b0edd03e2dce81f69d("Category", builtInDocumentProperties.Category, true);
                ++num;
            }
            for (int index = 0; index < builtInDocumentProperties.Count; ++index)
            {
                DocumentProperty documentProperty = builtInDocumentProperties[index];
                // Unlicensed reads stop once num reaches vo; for example, with vo at 3 on an
                // Excel97To2003 workbook, Category and two built-ins are read, and the custom loop
                // below breaks at once.
                if (!IsLicensed() && num >= DocumentFormat<XlsMetadata, XlsMetadataProperty>.vo)
                    break;
                // Skips a built-in whose name is already present, such as a second Category entry,
                // so Excel97To2003 reads keep one entry per name.
                if (formatInfo.wg() == LoadFormat.Excel97To2003 && xlsMetadata.ContainsKey(documentProperty.Name))
                    continue;
                // Built-in entries pass true as the last argument; custom entries below pass
                // false.
                xlsMetadata.__nfb0397b0edd03e2dce81f69d(documentProperty.Name, documentProperty.Value, true);
                ++num;
            }
            foreach (DocumentProperty documentProperty in documentProperties)
            {
                if (!IsLicensed() && num >= DocumentFormat<XlsMetadata, XlsMetadataProperty>.vo)
                    break;
                xlsMetadata.__nfb0397b0edd03e2dce81f69d(documentProperty.Name, documentProperty.Value, false);
                ++num;
            }
            xlsMetadata.vf();
            return xlsMetadata;
        }

        internal override bool UpdateProperties(XlsMetadata properties)
        {
            if (properties == null)
                throw new ArgumentNullException("properties");
            if (!IsLicensed())
                return false;
            stream.Seek(0L, SeekOrigin.Begin);
            LoadWorkbook();
            BuiltInDocumentPropertyCollection documentProperties = workbook.BuiltInDocumentProperties;
            CustomDocumentPropertyCollection customProperties = workbook.CustomDocumentProperties;
            // All custom properties are cleared first, so any custom property absent from
            // properties is gone after the save.
            customProperties.Clear();
            foreach (KeyValuePair<string, PropertyValue> pair in properties)
            {
                string str = pair.Key;
                // Keys that properties reports as read-only are left untouched.
                if (!properties.IsReadOnly(str))
                {
                    PropertyValue propertyValue = pair.Value;
                    DocumentProperty documentProperty = documentProperties[pair.Key];
                    // A null value is treated as an empty string, so it can only be written to a
                    // String built-in or stored as a string custom property.
                    if (propertyValue == null)
                        propertyValue = new PropertyValue(string.Empty);
                    // All four conversions are computed up front; each is null when the value does
                    // not convert.
                    bool? asBool = propertyValue.ToBool();
                    DateTime? asDateTime = propertyValue.ToDateTime();
                    double? asDouble = propertyValue.ToDouble();
                    int? asInt = propertyValue.ToInt();
                    // A key naming a built-in property is written only when the incoming type
                    // matches the built-in's type and the conversion succeeded; otherwise it is
                    // skipped without error. Built-in types other than these four fall to default
                    // and are never written.
                    if (documentProperty != null)
                    {
                        switch (documentProperty.Type)
                        {
                            case PropertyType.DateTime:
                                if (propertyValue.Type != MetadataPropertyType.DateTime || !asDateTime.HasValue)
                                    continue;
                                documentProperty.Value = asDateTime.Value;
                                continue;
                            case PropertyType.Double:
                                if (propertyValue.Type != MetadataPropertyType.Double || !asDouble.HasValue)
                                    continue;
                                documentProperty.Value = asDouble.Value;
                                continue;
                            case PropertyType.Number:
                                if (propertyValue.Type != MetadataPropertyType.Integer || !asInt.HasValue)
                                    continue;
                                documentProperty.Value = asInt.Value;
                                continue;
                            case PropertyType.String:
                                if (propertyValue.Type != MetadataPropertyType.String)
                                    continue;
                                // In Excel97To2003 workbooks the Category key is written through
                                // the Category property instead of the indexed entry; every other
                                // string goes to the entry's Value.
                                if (formatInfo.wg() == LoadFormat.Excel97To2003)
                                {
                                    if (str == "Category")
                                    {
                                        documentProperties.Category = propertyValue.ToString();
                                        continue;
                                    }
                                    documentProperty.Value = propertyValue.ToString();
                                    continue;
                                }
                                documentProperty.Value = propertyValue.ToString();
                                continue;
                            default:
                                continue;
                        }
                    }
                    else
                    {
                        if (customProperties.Contains(pair.Key))
                            customProperties.Remove(pair.Key);
                        // A new custom property takes the type the incoming value reports.
                        // Boolean, DateTime, Double and Integer values whose conversion fails are
                        // not added, and because the collection was cleared they are missing from
                        // the saved workbook. Any other type is stored in its string form.
                        switch (propertyValue.Type)
                        {
                            case MetadataPropertyType.Boolean:
                                if (asBool.HasValue)
                                {
                                    customProperties.Add(pair.Key, asBool.Value);
                                    continue;
                                }
                                continue;
                            case MetadataPropertyType.DateTime:
                                if (asDateTime.HasValue)
                                {
                                    customProperties.Add(pair.Key, asDateTime.Value);
                                    continue;
                                }
                                continue;
                            case MetadataPropertyType.Double:
                                if (asDouble.HasValue)
                                {
                                    customProperties.Add(pair.Key, asDouble.Value);
                                    continue;
                                }
                                continue;
                            case MetadataPropertyType.Integer:
                                if (asInt.HasValue)
                                {
                                    customProperties.Add(pair.Key, asInt.Value);
                                    continue;
                                }
                                continue;
                            case MetadataPropertyType.String:
                                customProperties.Add(pair.Key, propertyValue.ToString());
                                continue;
                            default:
                                customProperties.Add(pair.Key, propertyValue == null ? (string)null : propertyValue.ToString());
                                continue;
                        }
                    }
                }
            }
            // Keys skipped above do not change the result; the method returns true once the
            // workbook is saved.
            SaveWorkbook();
            vp = true;
            return true;
        }

        private void LoadWorkbook()
        {
            // Keeps the loaded workbook only when one exists and vp is false; vp is not changed
            // here.
            if (!(workbook == null | vp))
                return;
            if (workbook != null)
                workbook.Dispose();
            // The Workbook is built straight from the stream with the recorded load format, which
            // is why every caller rewinds the stream before calling.
            workbook = new Workbook(stream, new LoadOptions(formatInfo.wg()));
        }

        private void SaveWorkbook()
        {
            // The save format is derived from the recorded load format, so the workbook is written
            // back in the format it was read in, with the matching extension.
            SaveFormat saveFormat = FileFormatUtil.LoadFormatToSaveFormat(formatInfo.wg());
            // Builds a unique path in the temp directory made of the temp path, a new GUID, a dot
            // and the extension for the save format.
            string str = string.Format("{0}{1}.{2}", Path.GetTempPath(), Guid.NewGuid(), FileFormatUtil.SaveFormatToExtension(saveFormat));
            try
            {
                // The temporary path is passed to fj.sp before the save, again after the copy
                // back, and also on failure.
                fj.sp(str);
                workbook.Save(str, saveFormat);
                using (FileStream fileStream = File.Open(str, FileMode.Open))
                    stream = fj.ajv(fileStream);
                fj.sp(str);
            }
            catch (Exception ex)
            {
                // Every failure is logged and rethrown as a GalnoRasException, with the original
                // as its inner exception.
                logger.__ncd74370b7ef9d25c28d87381(ex);
                fj.sp(str);
                throw new GalnoRasException("Error while updating Excel wokrbook content.", ex);
            }
        }

        internal sealed partial class FormatInfo
        {
            private LoadFormat loadFormat;
        }
    }
}
