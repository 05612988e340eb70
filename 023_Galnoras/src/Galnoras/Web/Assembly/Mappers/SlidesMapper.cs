/*
 * Registers AutoMapper maps between slide fields and template editor fields in both directions.
 * CreateMaps runs the two registration steps, and the style step registers nothing. Going to the
 * editor, the shared field data is copied, and text fields also set their type and value. Going
 * back, a converter builds a concrete field from the editor's field type and returns null for
 * types it doesn't handle.
 */
using System.Drawing;
using Galnoras.Assembly.Data;
using Galnoras.Assembly.Slides;
using AutoMapper;

namespace Galnoras.Web.Assembly.Mappers
{
    /// <summary>
    /// Slides mapper.
    /// </summary>
    internal class SlidesMapper : MapperBase
    {
        #region Methods

        /// <summary>
        /// Create maps. Initialize AutoMapper.
        /// </summary>
        protected override void CreateMaps()
        {
            StyleMapper();
            TemplateEditorMapper();
        }

        /// <summary>
        /// Style mapper.
        /// </summary>
        private void StyleMapper()
        {
        }

        /// <summary>
        /// Template editor mapper.
        /// </summary>
        private void TemplateEditorMapper()
        {
            // Include makes a map requested for the base type use the TextField map when the
            // source is actually a TextField.
            Mapper.CreateMap<SlideFieldBase, TemplateEditorField>()
                .Include<SlideFieldBase, TemplateEditorField>()
                .Include<TextField, TemplateEditorField>();

            Mapper.CreateMap<SlideFieldBase, TemplateEditorField>()
                .ForMember(x => x.Name, opts => opts.MapFrom(x => x.Name))
                .ForMember(x => x.PageNumber, opts => opts.MapFrom(x => x.SlideNumber))
                .ForMember(x => x.Rect, opts => opts.MapFrom(x => x.Rect))
                // Table fields are not supported due to current limitations. Ignore all.
                .ForMember(x => x.TableColumnNumber, opts => opts.Ignore())
                .ForMember(x => x.TableRowNumber, opts => opts.Ignore()) 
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

            // The editor type is fixed to TextBox because every TextField is shown as a text box,
            // and Value is copied here because the base map ignores it.
            Mapper.CreateMap<TextField, TemplateEditorField>()
                .ForMember(x => x.FieldType, opts => opts.UseValue(TemplateEditorFieldType.TextBox))
                .ForMember(x => x.Value, opts => opts.MapFrom(x => x.Value));

            // The reverse direction can't be a plain member map because the target field type
            // depends on source.FieldType, so a converter chooses it.
            Mapper.CreateMap<TemplateEditorField, SlideFieldBase>()
                .ConvertUsing<SlidesFieldConverter>();

        }

        #endregion

        public class SlidesFieldConverter : TypeConverter<TemplateEditorField, SlideFieldBase>
        {
            protected override SlideFieldBase ConvertCore(TemplateEditorField source)
            {
                SlideFieldBase result = null;

                // Only TextBox builds a field; any other type leaves result null, and null is
                // returned.
                switch (source.FieldType)
                {
                    case TemplateEditorFieldType.TextBox:
                        result = new TextField { Value = source.Value };
                        break;
                    // rest are not yet supported by slides
                }

                if (result != null)
                {
                    result.Name = source.Name;
                    result.SlideNumber = source.PageNumber;
                    // Rect goes through Mapper.Map, so whatever rectangle type the editor holds
                    // becomes a RectangleF.
                    result.Rect = Mapper.Map<System.Drawing.RectangleF>(source.Rect);
                }

                return result;
            }
        }

    }
}
