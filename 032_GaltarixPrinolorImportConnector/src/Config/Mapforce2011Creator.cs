/*
 * Builds a two-component XML mapping design in memory and writes it to a file with XmlSerializer.
 * The constructor calls Initialize to create the root component and its empty children, then adds
 * two blank components. Save then requires all four path properties, fills component 0 from the
 * source schema and XML and component 1 from the target ones, and serializes the whole tree as
 * UTF-8. Both XML files are opened during Save to read their root element names, so they must
 * exist and be well formed at that point.
 */
using System.Xml.Serialization;
using System;
using System.Xml;
using System.Text;
using System.IO;
using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;


namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public class Mapforce2011Creator
    {
        #region Private Data Members

        /// <summary>
        /// Holds the whole design tree from construction onward; Save rewrites the same two child
        /// components each time, so repeated calls overwrite their settings rather than adding new
        /// ones.
        /// </summary>
        Mapforce2011Design.mapping _mapping;
        #endregion


        #region Public properties

        //File paths 
        public string SourceSchema { get; set; }
        public string SourceXml { get; set; }

        public string TargetSchema { get; set; }
        public string TargetXml { get; set; }

        #endregion


        #region Constructor
        public Mapforce2011Creator(string name)
        {
            // Initialize must run first because it creates the structure and children objects that
            // the loop below adds into.
            this.Initialize(name);

            Mapforce2011Design.component[] components = { new Mapforce2011Design.component(), 
                                                          new Mapforce2011Design.component() };
            // The adding order matters: Save treats index 0 as the source and index 1 as the
            // target.
            for (int index = 0; index < 2; index++)
            {
                this._mapping.component.structure.children.componentCollection.Add(components[index]);
            }
        }
        #endregion


        #region Public Methods ---------------------------------------------
        public bool Save(string filePath)
        {
            bool status = true;

            // Each check throws before any XML is loaded or the output file is opened, so an
            // incomplete setup produces no output file.
            if (string.IsNullOrEmpty(SourceSchema))
            {
                throw new Exception("Source schema file not defined");
            }
            if (string.IsNullOrEmpty(SourceXml))
            {
                throw new Exception("Source xml file not specified");
            }
            if (string.IsNullOrEmpty(TargetSchema))
            {
                throw new Exception("Target schema file not defined");
            }
            if (string.IsNullOrEmpty(TargetXml))
            {
                throw new Exception("Target xml file not specified");
            }

            // The root component uses uid 1, and the children use 3 and 4, keeping the three ids
            // distinct.
            this._mapping.component.structure.children.componentCollection[0].uid = 3;
            this._mapping.component.structure.children.componentCollection[0].view =
                new Mapforce2011Design.view();
            // The source and target views share the same lty and rby values and differ only in
            // their x values, giving a fixed layout.
            this._mapping.component.structure.children.componentCollection[0].view.ltx = -17;
            this._mapping.component.structure.children.componentCollection[0].view.lty = 101;
            this._mapping.component.structure.children.componentCollection[0].view.rbx = 83;
            this._mapping.component.structure.children.componentCollection[0].view.rby = 200;
            this._mapping.component.structure.children.componentCollection[0].kind = "14";
            this._mapping.component.structure.children.componentCollection[0].library = "xml";
            this._mapping.component.structure.children.componentCollection[0].data.document =
                new Mapforce2011Design.document();
            this._mapping.component.structure.children.componentCollection[0].data.document.schema = Path.GetFileName(this.SourceSchema);
            this._mapping.component.structure.children.componentCollection[0].data.document.inputinstance = Path.GetFileName(this.SourceXml);
            this._mapping.component.structure.children.componentCollection[0].data.document.outputinstance = Path.GetFileName(this.SourceXml);
            this._mapping.component.structure.children.componentCollection[0].data.document.instanceroot =
                string.Format("{{{0}}}{1}", InputSchema.XmlMappingNameSpace, GetRootElement(this.SourceXml));
            

            this._mapping.component.structure.children.componentCollection[1].uid = 4;
            this._mapping.component.structure.children.componentCollection[1].view =
                new Mapforce2011Design.view();
            this._mapping.component.structure.children.componentCollection[1].view.ltx = 271;
            this._mapping.component.structure.children.componentCollection[1].view.lty = 101;
            this._mapping.component.structure.children.componentCollection[1].view.rbx = 374;
            this._mapping.component.structure.children.componentCollection[1].view.rby = 200;
            this._mapping.component.structure.children.componentCollection[1].kind = "14";
            this._mapping.component.structure.children.componentCollection[1].library = "xml";
            this._mapping.component.structure.children.componentCollection[1].data.document =
                new Mapforce2011Design.document();
            this._mapping.component.structure.children.componentCollection[1].data.document.schema = Path.GetFileName(this.TargetSchema);
            this._mapping.component.structure.children.componentCollection[1].data.document.inputinstance = Path.GetFileName(this.TargetXml);
            this._mapping.component.structure.children.componentCollection[1].data.document.outputinstance = Path.GetFileName(this.TargetXml);
            this._mapping.component.structure.children.componentCollection[1].data.document.instanceroot = GetRootElement(this.TargetXml);

            //Serialize the mapping
            XmlSerializer serializer = new XmlSerializer(this._mapping.GetType());
            // This constructor creates or overwrites the file at filePath; the using block
            // disposes the writer even if serialization throws.
            using (XmlTextWriter writer = new XmlTextWriter(filePath, Encoding.UTF8))
            {
                serializer.Serialize(writer, this._mapping);
                writer.Close();
            }

            var dirPath = Path.GetDirectoryName(filePath);

            // True is returned on success, and failures surface as exceptions.
            return status;
        }
        #endregion

        #region Private Functions
        string GetRootElement(string filename)
        {
            XmlDocument xmldoc = new XmlDocument();
            // Load reads the full path and throws if the file is missing or not well-formed XML;
            // LocalName then drops any prefix from the root element.
            xmldoc.Load(filename);
            return xmldoc.DocumentElement.LocalName;
        }
        private void Initialize(string name)
        {
            this._mapping = new Mapforce2011Design.mapping();
            this._mapping.component = new Mapforce2011Design.component();
            this._mapping.component.blackbox = 0;
            this._mapping.component.editable = 1;
            this._mapping.component.name = name;
            this._mapping.component.uid = 1;
            this._mapping.component.properties = new Mapforce2011Design.properties();
            // Sets the root component's SelectedLanguage property to "xslt".
            this._mapping.component.properties.SelectedLanguage = "xslt";
            this._mapping.component.structure = new Mapforce2011Design.structure();
            this._mapping.component.structure.children = new Mapforce2011Design.children();
        }
        #endregion
    }
}
