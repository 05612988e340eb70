/*
 * Loads a flat, single-XML ODS document into a workbook by making two passes over the same stream.
 * The first pass reads metadata, font faces, common, automatic and master styles, and the body
 * with the worksheet reader's flag set to false. The second pass reads settings and the body again
 * with that flag set to true. Every reader shares the _impWorkbook import state, so data gathered
 * in the first pass is available in the second. Non-seekable input is first copied into memory so
 * that it can be rewound.
 */
using System;
using System.IO;
using Aspose.Cells.Xml;
using Aspose.Cells.Ods.DataInfo;

namespace Aspose.Cells.Ods
{
    class FlatODSReader
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Workbook _book = null;
        ODSDataImpWorkbook _impWorkbook = null;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Stream _Stream = null;

        internal FlatODSReader (Workbook workbook, LoadOptions options)
        {
            _book = workbook;            
            _impWorkbook = new ODSDataImpWorkbook (workbook, options);
        }

        internal void Read (Stream stream)
        {
            _Stream = stream;
            // The second pass seeks back to the start, so a stream that cannot seek is buffered
            // into a MemoryStream and rewound before parsing.
            if (!stream.CanSeek)
            {
                MemoryStream ms = new MemoryStream();
                Aspose.Cells.Internal.Porting.PalStreamUtil.CopyStream(stream, ms);
                ms.Seek(0, SeekOrigin.Begin);
                _Stream = ms;
            }
            XmlTextReader reader = new XmlTextReader(_Stream);            
            reader.MoveToContent();
            // MoveToContent lands on the root element; this Read steps past its start tag so the
            // loop walks the root's children.
            reader.Read();
            while (PalXmlUtil.MoveToNextElement(reader))
            {
                // Element names are lowercased, so matching ignores the case of the local name.
                switch (reader.LocalName.ToLower())
                {
                    case "meta":
                        ODSMetaReader metaReader = new ODSMetaReader(_impWorkbook);
                        metaReader.ReadOfficeMeta(reader);

                        // Set right after the meta block, from the workbook's built-in
                        // application-name property.
                        _impWorkbook.GeneratorType = ODSHelper.ToODSGeneratorType(_book.BuiltInDocumentProperties.NameOfApplication);
                        break;
                    case "font-face-decls":
                        ODSStyleXmlReader sXmlReader = new ODSStyleXmlReader(_impWorkbook);
                        sXmlReader.ReadFontFaceDecls(reader);
                        break;
                    case "styles":
                        ODSStyleReader sReader = new ODSStyleReader(_impWorkbook, true, _impWorkbook.Numbers);
                        sReader.Read(reader);
                        break;
                    case "automatic-styles":
                        // The automatic-styles subtree is captured as a string because
                        // ReadAutomaticStyles parses it twice.
                        string str = reader.ReadOuterXml();                        
                        ReadAutomaticStyles(str);                        
                        break;
                    case "master-styles":
                        ODSMasterStylesReader maSReader = new ODSMasterStylesReader(_impWorkbook);
                        maSReader.Read(reader);
                        break;
                    case "body":
                        ODSWorksheetsReader wsReader = new ODSWorksheetsReader(_book, _impWorkbook, false);
                        wsReader.ReadBody(reader);
                        break;
                    default:
                        // Skip discards an unhandled element together with its whole subtree.
                        reader.Skip();
                        break;                    
                }
            }


            // Rewinding works because _Stream is either the seekable input or the in-memory copy.
            _Stream.Seek(0, SeekOrigin.Begin);
            reader = new XmlTextReader(_Stream);
            reader.MoveToContent();
            reader.Read();

            while (PalXmlUtil.MoveToNextElement(reader))
            {
                switch (reader.LocalName.ToLower())
                {
                    case "settings":
                        ODSSettingsReader setReader = new ODSSettingsReader(_impWorkbook);
                        setReader.ReadSettings(reader);
                        break;
                    case "body":
                        ODSWorksheetsReader wsReader = new ODSWorksheetsReader(_book, _impWorkbook, true);
                        wsReader.ReadBody(reader);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Parses the same XML string twice, each time with a new reader and a new ODSStyleReader:
        /// ReadPrepare runs first, then ReadInContent.
        /// </summary>
        void ReadAutomaticStyles(string str)
        {
            XmlTextReader reader = new XmlTextReader(str, false);            
            reader.MoveToContent();
            
            ODSStyleReader sReader = new ODSStyleReader(_impWorkbook, false, _impWorkbook.Numbers);
            sReader.ReadPrepare(reader);

            reader = new XmlTextReader(str, false);

            reader.MoveToContent();
            sReader = new ODSStyleReader(_impWorkbook, false, _impWorkbook.Numbers);
            sReader.ReadInContent(reader);
        }
    }
}
