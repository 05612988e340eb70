using System;
using System.IO;
using System.Xml.Serialization;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Writes the StyleVision 2011 design (.sps) for a destination's XML rendering: a design whose
    /// only schema source is the destination's input schema with its sample as working XML.
    /// </summary>
    public class StyleVision2011Creator
    {
        public string SourceSchema { get; set; }
        public string SourceXml { get; set; }

        /// <summary>
        /// Both paths must be set, or an Exception is thrown before anything is written.
        /// </summary>
        public bool Save(string filePath)
        {
            if (string.IsNullOrEmpty(SourceSchema))
            {
                throw new Exception("Source schema file not defined");
            }
            if (string.IsNullOrEmpty(SourceXml))
            {
                throw new Exception("Source xml file not specified");
            }

            StyleVision2011Design.structure design = new StyleVision2011Design.structure();
            design.version = "12";
            design.xsltversion = "1";
            design.htmlmode = "strict";
            design.relativeto = "*SPS";
            design.schemasources = new StyleVision2011Design.schemasources();
            design.schemasources.xsdschemasource = new StyleVision2011Design.xsdschemasource();
            design.schemasources.xsdschemasource.name = "XML";
            design.schemasources.xsdschemasource.main = "1";
            design.schemasources.xsdschemasource.schemafile = SourceSchema;
            design.schemasources.xsdschemasource.workingxmlfile = SourceXml;

            XmlSerializer serializer = new XmlSerializer(typeof(StyleVision2011Design.structure));
            using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                serializer.Serialize(stream, design);
            }
            return true;
        }
    }
}
