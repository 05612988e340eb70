/*
 * Registers AutoMapper maps between the assembly's cell and field types and the web template
 * editor's types. CreateMaps runs StyleMapper, which is empty, and then TemplateEditorMapper.
 * Fields go from CellFieldBase to TemplateEditorField through a shared base map and a TextField
 * map. The reverse direction goes through CellFieldConverter, which picks the concrete field type
 * from FieldType.
 */
using System.Collections.Generic;

using AutoMapper;

using Galnoras.Assembly;
using Galnoras.Assembly.Cells;
using Galnoras.Assembly.Data;

namespace Galnoras.Web.Assembly.Mappers
{
    class CellsMapper : MapperBase
    {
        protected override void CreateMaps()
        {
            // Not support yet
            StyleMapper();

            TemplateEditorMapper();
        }

        void StyleMapper()
        {

        }

        void TemplateEditorMapper()
        {
            // Each of the seven members is copied from the same-named member on DocumentCell.
            Mapper.CreateMap <DocumentCell, Cell>()
                .ForMember(x => x.Column, opts => opts.MapFrom(y => y.Column))
                .ForMember(x => x.Height, opts => opts.MapFrom(y => y.Height))
                .ForMember(x => x.Name, opts => opts.MapFrom(y => y.Name))
                .ForMember(x => x.Row, opts => opts.MapFrom(y => y.Row))
                .ForMember(x => x.SheetNumber, opts => opts.MapFrom(y => y.SheetNumber))
                .ForMember(x => x.Value, opts => opts.MapFrom(y => y.Value))
                .ForMember(x => x.Width, opts => opts.MapFrom(y => y.Width));

            Mapper.CreateMap<IEnumerable<Cell>, IEnumerable<DocumentCell>>();

            // The base map renames the position members, so SheetNumber becomes PageNumber and
            // ColumnNumber becomes TableColumnNumber. Members with no source are ignored and keep
            // their default values. Including TextField makes a TextField passed as CellFieldBase
            // use the TextField map, and that map inherits these settings.
            Mapper.CreateMap<CellFieldBase, TemplateEditorField>()
                    .Include<CellFieldBase, TemplateEditorField>()
                    .Include<TextField, TemplateEditorField>()
                    .ForMember(x => x.Name, opts => opts.MapFrom(y => y.Name))
                    .ForMember(x => x.PageNumber, opts => opts.MapFrom(y => y.SheetNumber))
                    .ForMember(x => x.TableColumnNumber, opts => opts.MapFrom(y => y.ColumnNumber))
                    .ForMember(x => x.TableRowNumber, opts => opts.MapFrom(y => y.RowNumber))
                    .ForMember(x => x.Rect, opts => opts.Ignore())
                    .ForMember(x => x.AcceptableValues, opts => opts.Ignore())
                    .ForMember(x => x.FieldType, opts => opts.Ignore())
                    .ForMember(x => x.IsTableMarker, opts => opts.Ignore())
                    .ForMember(x => x.Options, opts => opts.Ignore())
                    .ForMember(x => x.SelectionLength, opts => opts.Ignore())
                    .ForMember(x => x.SelectionPosition, opts => opts.Ignore())
                    .ForMember(x => x.Style, opts => opts.Ignore())
                    .ForMember(x => x.TableCellNumber, opts => opts.Ignore())
                    .ForMember(x => x.TableNumber, opts => opts.Ignore())
                    .ForMember(x => x.Value, opts => opts.Ignore());

            // FieldType is always set to TextBox, and Value is copied, overriding the Ignore on
            // Value in the base map.
            Mapper.CreateMap<TextField, TemplateEditorField>()
                .ForMember(x => x.FieldType, opts => opts.UseValue(TemplateEditorFieldType.TextBox))
                .ForMember(x => x.Value, opts => opts.MapFrom(y => y.Value));

            // A custom converter is used here because the class to create depends on the source's
            // FieldType, not on its declared type.
            Mapper.CreateMap<TemplateEditorField, CellFieldBase>()
                .ConvertUsing<CellFieldConverter>();
        }

        public class CellFieldConverter : TypeConverter<TemplateEditorField, CellFieldBase>
        {
            protected override CellFieldBase ConvertCore(TemplateEditorField source)
            {
                CellFieldBase newField = null;

                // Only TextBox creates a field. Any other FieldType leaves newField null, so the
                // conversion returns null.
                switch (source.FieldType)
                {
                    case TemplateEditorFieldType.TextBox:
                        newField = new TextField();
                        ((TextField)newField).Value = source.Value;
                        break;
                    default:
                        break;
                }

                // The shared members are copied back with the base map's renames reversed, so a
                // PageNumber of 2 becomes a SheetNumber of 2.
                if (newField != null)
                {
                    newField.Name = source.Name;
                    newField.SheetNumber = source.PageNumber;
                    newField.ColumnNumber = source.TableColumnNumber;
                    newField.RowNumber = source.TableRowNumber;
                }
                
                return newField;
            }
        }
    }
}
