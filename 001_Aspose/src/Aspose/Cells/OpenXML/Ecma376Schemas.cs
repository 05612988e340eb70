/*
 * Supplies ECMA-376 namespace URIs for the AbstractSchemas members it overrides, mostly as fixed
 * literals. Relationships and SpreadsheetmlMain read static fields of Ecma376SchemasConst instead,
 * and SpreadsheetmlMain checks OpenXMLUtil.USE_ssmlMain2006_Flag on every get, so the URI it
 * returns follows the flag at the moment of the call.
 */
namespace Aspose.Cells.OpenXML
{
    class Ecma376Schemas : AbstractSchemas
    {
        internal override string ExtendedProperties { get => "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties"; }
        internal override string DocPropsVTypes { get => "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes"; }
        internal override string CustomProperties { get => "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties"; }
        internal override string Relationships { get => Ecma376SchemasConst.Relationships; }
        /// <summary>
        /// With the flag true the result is the spreadsheetml/2006/main URI; with it false it is
        /// the one with the extra /5 segment.
        /// </summary>
        internal override string SpreadsheetmlMain { get
            {
                if (OpenXMLUtil.USE_ssmlMain2006_Flag)
                {
                    return Ecma376SchemasConst.Main2006;
                }
                else
                {
                    return Ecma376SchemasConst.Main200605;
                }
            }
        }
        /// <summary>
        /// These literals repeat const values of Ecma376SchemasConst, so editing one copy leaves
        /// the other unchanged.
        /// </summary>
        internal override string DrawingmlMain2006 { get => "http://schemas.openxmlformats.org/drawingml/2006/main"; }
        internal override string SpreadsheetDrawing { get => "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing"; }
        internal override string Chart2006 { get => "http://schemas.openxmlformats.org/drawingml/2006/chart"; }
        internal override string CustomXml { get => "http://schemas.openxmlformats.org/officeDocument/2006/customXml"; }

        //new model 3d
        internal override string Model3D { get => "http://schemas.microsoft.com/office/drawing/2017/model3d"; }
    }
}
