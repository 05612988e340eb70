namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Base for the XML namespace URIs used inside parts, as distinct from the relationship types
    /// in AbstractRel. Abstract members vary with the naming scheme. Drawing2010Main and
    /// ThreadedComments are fixed for every scheme. ThreadedComments is static, so it is read
    /// through the type name with no instance needed.
    /// </summary>
    abstract class AbstractSchemas
    {
        /// <summary>
        /// Extended (application) properties schema
        /// </summary>
        /// <example>
        /// <code>http://schemas.openxmlformats.org/officeDocument/2006/extended-properties</code>;
        /// </example> 
        abstract internal string ExtendedProperties { get; }

        /// <summary>
        /// VTypes schema in Extended (application) properties
        /// </summary>
        /// <example>
        /// <code>http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes</code>;
        /// </example> 
        abstract internal string DocPropsVTypes { get; }

        /// <summary>
        /// Custom properties schema 
        /// </summary>
        /// <example>
        /// <code>http://schemas.openxmlformats.org/officeDocument/2006/customProperties</code>;
        /// </example> 
        abstract internal string CustomProperties { get; }

        /// <summary>
        /// Relationships schema
        /// </summary>
        /// <example>
        /// <code>http://schemas.openxmlformats.org/package/2006/relationships</code>;
        /// </example> 
        abstract internal string Relationships { get; }

        /// <summary>
        /// Excel main schema
        /// </summary>
        /// <example>
        /// <code>http://schemas.openxmlformats.org/spreadsheetml/2006/main</code>;
        /// </example> 
        abstract internal string SpreadsheetmlMain { get; }

        /// <summary>
        /// Office main schema of DrawingML
        /// </summary>
        /// <example>
        /// <code>http://schemas.openxmlformats.org/drawingml/2006/main</code>;
        /// </example> 
        abstract internal string DrawingmlMain2006 { get; }

        /// <summary>
        /// Office main schema of DrawingML
        /// </summary>
        /// <example>
        /// <code>http://schemas.microsoft.com/office/drawing/2010/main</code>;
        /// </example> 
        internal string Drawing2010Main
        {
            // This getter is not virtual, so no subclass can override it. Every scheme uses this
            // 2010 drawing namespace unchanged, next to its own DrawingmlMain2006.
            get { return "http://schemas.microsoft.com/office/drawing/2010/main"; }
        }

        /// <summary>
        /// Office main schema of SpreadsheetDrawing
        /// </summary>
        /// <example>
        /// <code>http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing</code>;
        /// </example> 
        abstract internal string SpreadsheetDrawing { get; }

        /// <summary>
        /// Office main schema of Chart
        /// </summary>
        /// <example>
        /// <code>http://schemas.openxmlformats.org/drawingml/2006/chart</code>;
        /// </example> 
        abstract internal string Chart2006 { get; }

        /// <summary>
        /// Office main schema of threaded comments
        /// </summary>
        /// <example>
        /// <code>http://schemas.microsoft.com/office/spreadsheetml/2018/threadedcomments</code>;
        /// </example> 
        internal static string ThreadedComments = "http://schemas.microsoft.com/office/spreadsheetml/2018/threadedcomments";

        /// <summary>
        /// Office main schema of custom xml
        /// </summary>
        /// <example>
        /// <code>http://schemas.openxmlformats.org/officeDocument/2006/customXml</code>;
        /// </example> 
        abstract internal string CustomXml { get; }

        /// <summary>
        /// Office main schema of 3D models
        /// </summary>
        abstract internal string Model3D { get; }
    }
}
