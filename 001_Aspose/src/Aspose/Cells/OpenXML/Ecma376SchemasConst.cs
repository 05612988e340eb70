/*
 * Collects XML namespace URIs for spreadsheet, drawing, chart, revision, markup-compatibility,
 * custom XML and VML markup in one holder with no methods. Most members are const, but
 * Relationships and the Main2006, Main200605, Main200909, Main201011 and Main201411 members are
 * static fields, read at run time rather than copied into the code that uses them. Ecma376Schemas
 * reads Relationships, Main2006 and Main200605 from here, and repeats several of the other values
 * as its own literals.
 */
namespace Aspose.Cells.OpenXML
{
    class Ecma376SchemasConst
    {
        /// <summary>
        /// Richdata2 differs from Xlrd only by the trailing 2, so a prefix test on Xlrd would also
        /// accept it; the six values here carry their own years, 2017, 2020 or 2022.
        /// </summary>
        internal const string Xlrd = "http://schemas.microsoft.com/office/spreadsheetml/2017/richdata";             // richData — core rich data
        internal const string Xda = "http://schemas.microsoft.com/office/spreadsheetml/2017/dynamicarray";           // dynamicArray — dynamic array
        internal const string Richdata2 = "http://schemas.microsoft.com/office/spreadsheetml/2017/richdata2";         // richData2 — rich data 2 (newer)
        internal const string Richvaluerel = "http://schemas.microsoft.com/office/spreadsheetml/2022/richvaluerel";    // richValueRel — rich value relationships
        internal const string Richdatawebimage = "http://schemas.microsoft.com/office/spreadsheetml/2020/richdatawebimage"; // richDataWebImage — web images
        internal const string FeaturePropertyBag = "http://schemas.microsoft.com/office/spreadsheetml/2022/featurepropertybag"; // FeaturePropertyBag

        /// <summary>
        /// These three document-property namespaces have the same text as the ExtendedProperties,
        /// DocPropsVTypes and CustomProperties overrides in Ecma376Schemas.
        /// </summary>
        internal const string ExtendedProperties = "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties";
        internal const string DocPropsVTypes = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
        internal const string CustomProperties = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";

        internal const string DrawingmlMain2006 = "http://schemas.openxmlformats.org/drawingml/2006/main";
        internal const string SpreadsheetDrawing = "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing";
        /// <summary>
        /// Diagram is in the standard drawingml tree, while Dsp is a 2008 extension namespace whose
        /// path also ends in diagram.
        /// </summary>
        internal const string Diagram = "http://schemas.openxmlformats.org/drawingml/2006/diagram";
        internal const string Dsp = "http://schemas.microsoft.com/office/drawing/2008/diagram";

        /// <summary>
        /// The ac and revision namespaces after MarkupCompatibility2006 each carry a different
        /// year, and Revision2015 and Revision2016 end in revision2 and revision3 rather than in
        /// their year.
        /// </summary>
        internal const string MarkupCompatibility2006 = "http://schemas.openxmlformats.org/markup-compatibility/2006";
        internal const string AcX14 = "http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac";
        internal const string AC201011 = "http://schemas.microsoft.com/office/spreadsheetml/2010/11/ac";
        internal const string Revision2014 = "http://schemas.microsoft.com/office/spreadsheetml/2014/revision";
        internal const string Revision2015 = "http://schemas.microsoft.com/office/spreadsheetml/2015/revision2";
        internal const string Revision2016 = "http://schemas.microsoft.com/office/spreadsheetml/2016/revision3";
        internal const string DrawingCompatibility = "http://schemas.microsoft.com/office/drawing/2010/compatibility";

        /// <summary>
        /// Chart2006 is the standard chart namespace and equals the literal returned by
        /// Ecma376Schemas.Chart2006; Chart2007, Chart2012 and ChartEx2014 are extension namespaces
        /// with their own paths.
        /// </summary>
        internal const string Chart2007 = "http://schemas.microsoft.com/office/drawing/2007/8/2/chart";
        internal const string Chart2006 = "http://schemas.openxmlformats.org/drawingml/2006/chart";
        internal const string Chart2012 = "http://schemas.microsoft.com/office/drawing/2012/chart";
        internal const string ChartEx2014 = "http://schemas.microsoft.com/office/drawing/2014/chartex";
        
        //----Main----//
        internal static string Relationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        /// <summary>
        /// Main2006 and Main200605 differ only by the /5 segment; Ecma376Schemas.SpreadsheetmlMain
        /// picks between them from OpenXMLUtil.USE_ssmlMain2006_Flag.
        /// </summary>
        internal static string Main2006 = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        internal static string Main200605 = "http://schemas.openxmlformats.org/spreadsheetml/2006/5/main";

        internal const string ExcelMain2006 = "http://schemas.microsoft.com/office/excel/2006/main";
        internal const string WebExtension = "http://schemas.microsoft.com/office/webextensions/webextension/2010/11";
        /// <summary>
        /// Main200909, Main201011 and Main201411 are static like Main2006, while ExcelMain2006 just
        /// above them is const and uses an office/excel path.
        /// </summary>
        internal static string Main200909 = "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main";
        internal static string Main201011 = "http://schemas.microsoft.com/office/spreadsheetml/2010/11/main";
        internal static string Main201411 = "http://schemas.microsoft.com/office/spreadsheetml/2014/11/main";
        internal const string ChartDrawing = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing";
        internal const string Revision16 = "http://schemas.microsoft.com/office/spreadsheetml/2017/revision16";
        internal const string PivotDefaultLayout2016 = "http://schemas.microsoft.com/office/spreadsheetml/2016/pivotdefaultlayout";

        //vml
        internal const string Vml = "urn:schemas-microsoft-com:vml";          //v=
        /// <summary>
        /// The three VML namespaces are URNs rather than http URIs; VmlOffice and VmlExcel share
        /// the office: stem and differ only in the last segment.
        /// </summary>
        internal const string VmlOffice = "urn:schemas-microsoft-com:office:office";
        internal const string VmlExcel = "urn:schemas-microsoft-com:office:excel";
        /// <summary>
        /// Same text as Ecma376Schemas.CustomXml, and Model3D below likewise equals
        /// Ecma376Schemas.Model3D.
        /// </summary>
        internal const string CustomXml = "http://schemas.openxmlformats.org/officeDocument/2006/customXml";     // ds
        //model3d
        internal const string Model3D = "http://schemas.microsoft.com/office/drawing/2017/model3d";  //am3d
    }
}
