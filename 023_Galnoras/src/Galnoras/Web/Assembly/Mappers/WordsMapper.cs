/*
 * Registers AutoMapper configurations that convert between word-processing document items and the
 * web-side editor and storage models. Words become DocumentEntity objects, either one at a time or
 * as a list. Field subclasses become TemplateEditorField, with a FieldType constant chosen for
 * each subclass. The reverse direction goes through WordFieldConverter, which picks the field
 * subclass to build from the editor's FieldType. All maps are declared in CreateMaps, so a new
 * field subclass needs a map here and a case in the converter.
 */
using AutoMapper;
using Galnoras.Assembly.Data;
using Galnoras.Assembly.Words;
using System.Collections.Generic;
using System.Linq;

namespace Galnoras.Web.Assembly.Mappers
{
    class WordsMapper : MapperBase
    {
        public WordsMapper()
        {
        }

        protected override void CreateMaps()
        {
            Mapper.CreateMap<DocumentWord, DocumentEntity>()
                .ForMember(opts => opts.Position, opts => opts.MapFrom(src => src.Position))
                .ForMember(opts => opts.Value, opts => opts.MapFrom(src => src.Value));
            // The collection map runs the single-word map on each element and builds a List, so
            // callers get a filled collection rather than a deferred query.
            Mapper.CreateMap<IEnumerable<DocumentWord>, IEnumerable<DocumentEntity>>()
                .ConvertUsing(src => src.Select(w => Mapper.Map<DocumentWord, DocumentEntity>(w)).ToList());

            // Ignored members are left unset by this base map; the subclass maps below fill
            // FieldType, Value and AcceptableValues for the types that carry them.
            Mapper.CreateMap<WordFieldBase, TemplateEditorField>()
                .ForMember(opts => opts.PageNumber, opts => opts.MapFrom(src => src.PageNumber))
                .ForMember(opts => opts.SelectionLength, opts => opts.MapFrom(src => src.Length))
                .ForMember(opts => opts.SelectionPosition, opts => opts.MapFrom(src => src.Position))
                .ForMember(opts => opts.AcceptableValues, opts => opts.Ignore())
                .ForMember(opts => opts.FieldType, opts => opts.Ignore())
                .ForMember(opts => opts.IsTableMarker, opts => opts.Ignore())
                .ForMember(opts => opts.Options, opts => opts.Ignore())
                .ForMember(opts => opts.Rect, opts => opts.Ignore())
                .ForMember(opts => opts.Style, opts => opts.Ignore())
                .ForMember(opts => opts.TableCellNumber, opts => opts.Ignore())
                .ForMember(opts => opts.TableColumnNumber, opts => opts.Ignore())
                .ForMember(opts => opts.TableNumber, opts => opts.Ignore())
                .ForMember(opts => opts.TableRowNumber, opts => opts.Ignore())
                .ForMember(opts => opts.Value, opts => opts.Ignore());
            // The Include calls make AutoMapper choose the derived map from the runtime type, so a
            // TextField passed as WordFieldBase still gets FieldType TextBox and its Value.
            Mapper.CreateMap<WordFieldBase, TemplateEditorField>()
                .Include<WordFieldBase, TemplateEditorField>()
                .Include<TextField, TemplateEditorField>()
                .Include<ImageField, TemplateEditorField>()
                .Include<CheckBoxField, TemplateEditorField>()
                .Include<ComboBoxField, TemplateEditorField>();
            Mapper.CreateMap<WordFieldBase, TemplateEditorField>()
                .ForMember(opts => opts.PageNumber, opts => opts.MapFrom(src => src.PageNumber))
                .ForMember(opts => opts.SelectionLength, opts => opts.MapFrom(src => src.Length))
                .ForMember(opts => opts.SelectionPosition, opts => opts.MapFrom(src => src.Position));
            Mapper.CreateMap<TextField, TemplateEditorField>()
                .ForMember(opts => opts.FieldType, opts => opts.UseValue(TemplateEditorFieldType.TextBox))
                .ForMember(opts => opts.Value, opts => opts.MapFrom(src => src.Value));
            Mapper.CreateMap<ImageField, TemplateEditorField>()
                .ForMember(opts => opts.FieldType, opts => opts.UseValue(TemplateEditorFieldType.Image));
            Mapper.CreateMap<CheckBoxField, TemplateEditorField>()
                .ForMember(opts => opts.FieldType, opts => opts.UseValue(TemplateEditorFieldType.CheckBox));
            // For combo boxes, the field's Options become the editor's AcceptableValues, while the
            // editor's own Options member stays ignored.
            Mapper.CreateMap<ComboBoxField, TemplateEditorField>()
                .ForMember(opts => opts.FieldType, opts => opts.UseValue(TemplateEditorFieldType.ComboBox))
                .ForMember(opts => opts.AcceptableValues, opts => opts.MapFrom(src => src.Options));

            // Mapping back to a field cannot be done member by member, because the target subclass
            // depends on FieldType, so the converter below does it.
            Mapper.CreateMap<TemplateEditorField, WordFieldBase>()
                .ConvertUsing<WordFieldConverter>();
        }

        public class WordFieldConverter : TypeConverter<TemplateEditorField, WordFieldBase>
        {
            public WordFieldConverter()
            {
            }
            /// <summary>
            /// Example: a source with FieldType ComboBox and two AcceptableValues entries yields a
            /// ComboBoxField built from those two entries. Name, page, position and length are then
            /// copied from the source. A FieldType with no matching case leaves result null, and
            /// null is returned.
            /// </summary>
            protected override WordFieldBase ConvertCore(TemplateEditorField source)
            {
                WordFieldBase result = null;
                switch (source.FieldType)
                {
                    case TemplateEditorFieldType.TextBox:
                        result=new TextField();
                        break;
                    case TemplateEditorFieldType.CheckBox:
                        result = new CheckBoxField();
                        break;
                    case TemplateEditorFieldType.ComboBox:
                        result = new ComboBoxField( source.AcceptableValues);
                        break;
                    case TemplateEditorFieldType.Image:
                        result = new ImageField();
                        break;
                }
                // The null check skips the copying for unmatched field types, so the method
                // returns null instead of throwing.
                if (result != null)
                {
                    result.Name = source.Name;
                    result.PageNumber = source.PageNumber;
                    result.Position = source.SelectionPosition;
                    result.Length = source.SelectionLength;
                }
                return result;
            }
        }
    }
}
