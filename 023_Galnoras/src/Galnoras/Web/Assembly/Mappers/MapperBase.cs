/*
 * Defines an abstract AutoMapper profile that registers shared conversions before a subclass adds
 * its own maps. When AutoMapper configures the profile, Configure runs the base setup, then
 * BaseMapping, then the subclass's CreateMaps. BaseMapping registers rectangle, color, alignment
 * and field conversions on the static Mapper rather than on the profile itself.
 */
using AutoMapper;
using System.Drawing;
using Galnoras.Assembly;
using Galnoras.Assembly.Data;
using System.Web;
using WebDrawing = System.Drawing;

namespace Galnoras.Web.Assembly.Mappers
{
    abstract class MapperBase : Profile
    {
        /// <summary>
        /// Subclasses register their own maps here; it runs after BaseMapping within the same
        /// Configure call.
        /// </summary>
        protected abstract void CreateMaps();

        protected MapperBase()
        {
        }

        /// <summary>
        /// Each subclass instance re-runs BaseMapping here, so the shared maps are registered again
        /// for every derived profile that is configured.
        /// </summary>
        protected override void Configure()
        {
            base.Configure();

            BaseMapping();

            CreateMaps();
        }

        private void BaseMapping()
        {
            //Rectangle and RectangleF
            Mapper.CreateMap<RectangleF, Api.Contract.Rectangle>()
                .ForMember(opts => opts.X, opts => opts.MapFrom(r => r.X))
                .ForMember(opts => opts.Y, opts => opts.MapFrom(r => r.Y))
                .ForMember(opts => opts.Width, opts => opts.MapFrom(r => r.Width))
                .ForMember(opts => opts.Height, opts => opts.MapFrom(r => r.Height));
            // The nullable target reuses the non-nullable map above; that map is looked up only
            // when a conversion runs, not at registration.
            Mapper.CreateMap<RectangleF, Api.Contract.Rectangle?>()
                .ConvertUsing(r => Mapper.Map<Api.Contract.Rectangle>(r));

            // Size and Location are ignored because RectangleF derives them from X, Y, Width and
            // Height, which are mapped explicitly.
            Mapper.CreateMap<Api.Contract.Rectangle, RectangleF>()
                .ForMember(opts => opts.X, opts => opts.MapFrom(r => r.X))
                .ForMember(opts => opts.Y, opts => opts.MapFrom(r => r.Y))
                .ForMember(opts => opts.Width, opts => opts.MapFrom(r => r.Width))
                .ForMember(opts => opts.Height, opts => opts.MapFrom(r => r.Height))
                .ForMember(opts => opts.Size, opts => opts.Ignore())
                .ForMember(opts => opts.Location, opts => opts.Ignore());
            // A null source becomes Rectangle.Empty, implicitly widened to a RectangleF whose four
            // values are all zero, so null and a zero-sized rectangle at the origin map to the
            // same result.
            Mapper.CreateMap<Api.Contract.Rectangle?, RectangleF>()
                .ConvertUsing(r => r.HasValue ? Mapper.Map<RectangleF>(r.Value) : System.Drawing.Rectangle.Empty);

            //TemplateEditorFieldOption
            Mapper.CreateMap<string, TemplateEditorFieldOption>()
                .ForAllMembers(x => x.Ignore());

            //TemplateEditorFieldAlignment
            Mapper.CreateMap<TextAlignment, TemplateEditorFieldAlignment>()
                .ConstructUsing(x => AlignmentConverters.ToFieldAlignment(x));

            //Color
            Mapper.CreateMap<string, WebDrawing.Color>().ConvertUsing(str => ColorExtensions.ParseColor(str));
            // Colors travel as strings, using ParseColor one way and FormatColor the other.
            Mapper.CreateMap<WebDrawing.Color, string>().ConvertUsing(col => ColorExtensions.FormatColor(col));

            //If we want to send Field object with API
            Mapper.CreateMap<FieldBase, TemplateEditorField>()
                .ForMember(opts => opts.Name, opts =>  opts.MapFrom(x => x.Name))
                .ForMember(opts => opts.AcceptableValues, opts => opts.Ignore())
                .ForMember(opts => opts.FieldType, opts => opts.Ignore())
                .ForMember(opts => opts.IsTableMarker, opts => opts.Ignore())
                .ForMember(opts => opts.Options, opts => opts.Ignore())
                .ForMember(opts => opts.PageNumber, opts => opts.Ignore())
                .ForMember(opts => opts.Rect, opts => opts.Ignore())
                .ForMember(opts => opts.SelectionLength, opts => opts.Ignore())
                .ForMember(opts => opts.SelectionPosition, opts => opts.Ignore())
                .ForMember(opts => opts.Style, opts => opts.Ignore())
                .ForMember(opts => opts.TableCellNumber, opts => opts.Ignore())
                .ForMember(opts => opts.TableColumnNumber, opts => opts.Ignore())
                .ForMember(opts => opts.TableNumber, opts => opts.Ignore())
                .ForMember(opts => opts.TableRowNumber, opts => opts.Ignore())
                .ForMember(opts => opts.Value, opts => opts.Ignore());

            // Only Name is configured explicitly for the reverse map.
            Mapper.CreateMap<TemplateEditorField, FieldBase>()
                .ForMember(opts => opts.Name, opts => opts.MapFrom(x => x.Name));

        }
    }
}
