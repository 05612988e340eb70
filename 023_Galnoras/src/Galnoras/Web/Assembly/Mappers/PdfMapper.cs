/*
 * Registers AutoMapper maps that move PDF form fields and their styles between the assembly's
 * concrete field classes and the flat TemplateEditorField and TemplateEditorFieldStyle shapes. The
 * style maps flatten a nested Font into FontName, FontSize and Color going out, and rebuild the
 * Font for text styles coming back. The field maps stamp each concrete field class with a fixed
 * FieldType tag. The reverse direction uses a custom converter that switches on that tag to pick
 * which concrete field to construct. Field maps that copy a Style member rely on the style maps
 * registered here to convert it.
 */
namespace Galnoras.Web.Assembly.Mappers
{
    using System.Drawing;

    using AutoMapper;

    using Galnoras.Assembly;
    using Galnoras.Assembly.Data;
    using Galnoras.Assembly.Pdf;
    using Galnoras.Assembly.Styles;
    using Galnoras.Assembly.Styles.Pdf;

    using Font = Galnoras.Assembly.Styles.Font;
    using TextAlignment = Galnoras.Assembly.TextAlignment;

    /// <summary>
    /// Holds no state of its own; everything it does is registering maps on the static AutoMapper
    /// Mapper.
    /// </summary>
    internal class PdfMapper : MapperBase
    {
        #region Methods

        /// <summary>
        /// Registers the style maps first, then the field maps whose Style members are converted
        /// through them.
        /// </summary>
        protected override void CreateMaps()
        {
            this.StyleMapper();
            this.TemplateEditorMapper();
        }

        /// <summary>
        /// Registers style maps in both directions: from the read-only style interfaces to the flat
        /// editor style, and from the flat editor style back to concrete style classes.
        /// </summary>
        private void StyleMapper()
        {
            // Templates

            Mapper.CreateMap<ITextFieldStyle, TemplateEditorFieldStyle>()
                .ForMember(
                    m => m.BackgroundColor, 
                    opts => opts.MapFrom(p => p.BackgroundColor))
                .ForMember(
                    m => m.BorderColor, opts => opts.MapFrom(p => p.BorderColor))
                .ForMember(
                    m => m.BorderWidth, opts => opts.MapFrom(p => p.BorderWidth))
                .ForMember(m => m.Color, opts => opts.MapFrom(p => p.Font.Color))
                .ForMember(m => m.FontName, opts => opts.MapFrom(p => p.Font.FontName))
                .ForMember(m => m.FontSize, opts => opts.MapFrom(p => p.Font.FontSize))
                .ForMember(
                    m => m.TextAlignment, opts => opts.MapFrom(p => p.TextAlignment));

            // Image styles have no font or alignment, so those editor members are ignored and keep
            // their default values.
            Mapper.CreateMap<IImageStyle, TemplateEditorFieldStyle>().ForMember(
                m => m.BackgroundColor, opts => opts.MapFrom(p => p.BackgroundColor))
                .ForMember(
                    m => m.BorderColor, opts => opts.MapFrom(p => p.BorderColor))
                .ForMember(
                    m => m.BorderWidth, opts => opts.MapFrom(p => p.BorderWidth))
                .ForMember(m => m.Color, opts => opts.Ignore())
                .ForMember(m => m.FontName, opts => opts.Ignore())
                .ForMember(m => m.FontSize, opts => opts.Ignore())
                .ForMember(m => m.TextAlignment, opts => opts.Ignore());

            // Checkbox styles are mapped like image styles: only background, border colour and
            // border width are carried over.
            Mapper.CreateMap<ICheckBoxStyle, TemplateEditorFieldStyle>().ForMember(
                m => m.BackgroundColor, opts => opts.MapFrom(p => p.BackgroundColor))
                .ForMember(
                    m => m.BorderColor, opts => opts.MapFrom(p => p.BorderColor))
                .ForMember(
                    m => m.BorderWidth, opts => opts.MapFrom(p => p.BorderWidth))
                .ForMember(m => m.Color, opts => opts.Ignore())
                .ForMember(m => m.FontName, opts => opts.Ignore())
                .ForMember(m => m.FontSize, opts => opts.Ignore())
                .ForMember(m => m.TextAlignment, opts => opts.Ignore());

            // Styles
            Mapper.CreateMap<TemplateEditorFieldStyle, Font>()
                .ForMember(
                    m => m.Color, opts => opts.MapFrom(p => p.Color))
                .ForMember(
                    m => m.FontName, opts => opts.MapFrom(p => p.FontName))
                .ForMember(
                    m => m.FontSize, opts => opts.MapFrom(p => p.FontSize));

            // Going back, only the three shared box members are copied, so any font values on the
            // editor style are dropped for checkboxes.
            Mapper.CreateMap<TemplateEditorFieldStyle, CheckBoxStyle>()
                .ForMember(
                    m => m.BackgroundColor, 
                    opts => opts.MapFrom(p => p.BackgroundColor))
                .ForMember(
                    m => m.BorderColor, 
                    opts => opts.MapFrom(p => p.BorderColor))
                .ForMember(
                    m => m.BorderWidth, opts => opts.MapFrom(p => p.BorderWidth));

            // Same three members as the checkbox map; font and alignment values on the editor
            // style are not carried into an image style.
            Mapper.CreateMap<TemplateEditorFieldStyle, ImageStyle>().ForMember(
                m => m.BackgroundColor, 
                opts => opts.MapFrom(p => p.BackgroundColor))
                .ForMember(
                    m => m.BorderColor, 
                    opts => opts.MapFrom(p => p.BorderColor))
                .ForMember(
                    m => m.BorderWidth, opts => opts.MapFrom(p => p.BorderWidth));

            // Font is mapped from the whole editor style through the
            // TemplateEditorFieldStyle-to-Font map above, and the AfterMap then writes the three
            // font members again.
            Mapper.CreateMap<TemplateEditorFieldStyle, TextFieldStyle>().ForMember(
                m => m.BackgroundColor, 
                opts => opts.MapFrom(p => p.BackgroundColor))
                .ForMember(
                    m => m.BorderColor, 
                    opts => opts.MapFrom(p => p.BorderColor))
                .ForMember(
                    m => m.BorderWidth, opts => opts.MapFrom(p => p.BorderWidth))
                .ForMember(
                    m => m.TextAlignment, 
                    opts => opts.MapFrom(p => p.TextAlignment))
                .ForMember(m => m.Font, opts => opts.MapFrom(p => p))
                .AfterMap(
                    (source, destination) =>
                        {
                            // AfterMap runs after member mapping, so destination.Font has already
                            // been assigned by the Font member map before these writes.
                            destination.Font.FontName = Mapper.Map<string>(source.FontName);
                            destination.Font.FontSize = Mapper.Map<int?>(source.FontSize);
                            // Color here is System.Drawing.Color, brought in by the using at the
                            // top.
                            destination.Font.Color = Mapper.Map<Color>(source.Color);
                        });
        }

        /// <summary>
        /// Registers the forward maps from each concrete field class to TemplateEditorField, and
        /// one reverse map from TemplateEditorField back to PdfFieldBase.
        /// </summary>
        private void TemplateEditorMapper()
        {
            // The Include list lets a map call typed as PdfFieldBase use the map for the runtime
            // subclass. This is what gives each field its own FieldType and Style.
            Mapper.CreateMap<PdfFieldBase, TemplateEditorField>()
                .Include<PdfFieldBase, TemplateEditorField>()
                .Include<TextField, TemplateEditorField>()
                .Include<ImageField, TemplateEditorField>()
                .Include<CheckBoxField, TemplateEditorField>()
                .Include<ComboBoxField, TemplateEditorField>()
                .Include<ListBoxField, TemplateEditorField>()
                .Include<RadioButtonField, TemplateEditorField>();

            // Members that only some field kinds fill (Value, Style, Options, table and selection
            // data) are ignored here; the subclass maps below supply the ones they own.
            Mapper.CreateMap<PdfFieldBase, TemplateEditorField>()
                .ForMember(m => m.IsTableMarker, opts => opts.Ignore())
                .ForMember(m => m.Options, opts => opts.Ignore())
                .ForMember(m => m.SelectionLength, opts => opts.Ignore())
                .ForMember(m => m.SelectionPosition, opts => opts.Ignore())
                .ForMember(
                    m => m.TableCellNumber, opts => opts.Ignore())
                .ForMember(
                    m => m.TableColumnNumber, opts => opts.Ignore())
                .ForMember(m => m.TableNumber, opts => opts.Ignore())
                .ForMember(m => m.TableRowNumber, opts => opts.Ignore())
                .ForMember(m => m.Value, opts => opts.Ignore())
                .ForMember(m => m.Style, opts => opts.Ignore())
                .ForMember(m => m.Rect, opts => opts.MapFrom(o => o.Rect))
                .ForMember(
                    m => m.PageNumber, opts => opts.MapFrom(o => o.PageNumber));

            // The PdfFieldBase-to-TemplateEditorField pair is configured again here to add Name
            // and to leave AcceptableValues and FieldType to the subclass maps.
            Mapper.CreateMap<PdfFieldBase, TemplateEditorField>()
                .ForMember(m => m.Name, opts => opts.MapFrom(o => o.Name))
                .ForMember(m => m.Rect, opts => opts.MapFrom(o => o.Rect))
                .ForMember(
                    m => m.PageNumber, opts => opts.MapFrom(o => o.PageNumber))
                .ForMember(m => m.AcceptableValues, opts => opts.Ignore())
                .ForMember(m => m.FieldType, opts => opts.Ignore());

            // Text fields are the only kind that carries a Value. Example: a TextField becomes a
            // TemplateEditorField with FieldType TextBox, its Value, and a Style flattened through
            // the ITextFieldStyle map.
            Mapper.CreateMap<TextField, TemplateEditorField>()
                .ForMember(m => m.Value, opts => opts.MapFrom(p => p.Value))
                .ForMember(m => m.Style, opts => opts.MapFrom(p => p.Style))
                .ForMember(
                    m => m.FieldType, 
                    opts => opts.UseValue(TemplateEditorFieldType.TextBox));

            // Image fields get the Image tag and a style with font members left unset.
            Mapper.CreateMap<ImageField, TemplateEditorField>()
                .ForMember(m => m.Style, opts => opts.MapFrom(p => p.Style))
                .ForMember(
                    m => m.FieldType, 
                    opts => opts.UseValue(TemplateEditorFieldType.Image));

            // Checkbox fields get the CheckBox tag; no Value is copied.
            Mapper.CreateMap<CheckBoxField, TemplateEditorField>()
                .ForMember(m => m.Style, opts => opts.MapFrom(p => p.Style))
                .ForMember(
                    m => m.FieldType, 
                    opts => opts.UseValue(TemplateEditorFieldType.CheckBox));

            // The field's Options become AcceptableValues, and the editor's own Options member
            // stays empty. The same holds for list boxes and radio buttons below.
            Mapper.CreateMap<ComboBoxField, TemplateEditorField>()
                .ForMember(m => m.AcceptableValues, opts => opts.MapFrom(p => p.Options))
                .ForMember(m => m.Options, opts => opts.Ignore())
                .ForMember(
                    m => m.FieldType, 
                    opts => opts.UseValue(TemplateEditorFieldType.ComboBox));

            Mapper.CreateMap<ListBoxField, TemplateEditorField>()
                .ForMember(m => m.AcceptableValues, opts => opts.MapFrom(p => p.Options))
                .ForMember(m => m.Options, opts => opts.Ignore())
                .ForMember(
                    m => m.FieldType, 
                    opts => opts.UseValue(TemplateEditorFieldType.ListBox));

            Mapper.CreateMap<RadioButtonField, TemplateEditorField>()
                .ForMember(m => m.AcceptableValues, opts => opts.MapFrom(p => p.Options))
                .ForMember(m => m.Options, opts => opts.Ignore())
                .ForMember(
                    m => m.FieldType, 
                    opts => opts.UseValue(
                        TemplateEditorFieldType.RadioButton));

            // reverse
            Mapper.CreateMap<TemplateEditorField, PdfFieldBase>()
                .ConvertUsing<PdfFieldConverter>();
        }

        #endregion

        /// <summary>
        /// Rebuilds a concrete PdfFieldBase from an editor field; registered through ConvertUsing,
        /// so mapping a TemplateEditorField to PdfFieldBase goes through ConvertCore.
        /// </summary>
        public class PdfFieldConverter : TypeConverter<TemplateEditorField, PdfFieldBase>
        {
            #region Methods

            /// <summary>
            /// Chooses the concrete class from source.FieldType, converts the style where that
            /// class takes one, then copies Name, PageNumber and Rect.
            /// </summary>
            protected override PdfFieldBase ConvertCore(TemplateEditorField source)
            {
                // Stays null when FieldType matches none of the cases below, and then null is
                // returned.
                PdfFieldBase result = null;
                switch (source.FieldType)
                {
                    // The only branch that copies Value.
                    case TemplateEditorFieldType.TextBox:
                        {
                            // Goes through the TemplateEditorFieldStyle-to-TextFieldStyle map, so
                            // the Font is rebuilt from FontName, FontSize and Color.
                            var style = Mapper.Map<TextFieldStyle>(source.Style);
                            result = new TextField(style);
                            ((TextField)result).Value = source.Value;
                            break;
                        }

                    // Only background, border colour and border width survive this style
                    // conversion.
                    case TemplateEditorFieldType.CheckBox:
                        {
                            var style =
                                Mapper.Map<CheckBoxStyle>(source.Style);
                            result = new CheckBoxField(style);
                            break;
                        }

                    // Choice fields are built from AcceptableValues alone, with no style. Example:
                    // a ComboBox field with two acceptable values becomes a ComboBoxField built
                    // from those two values.
                    case TemplateEditorFieldType.ComboBox:
                        {
                            result = new ComboBoxField(source.AcceptableValues);
                            break;
                        }

                    case TemplateEditorFieldType.Image:
                        {
                            var style = Mapper.Map<ImageStyle>(source.Style);
                            result = new ImageField(style);
                            break;
                        }

                    case TemplateEditorFieldType.ListBox:
                        {
                            result = new ListBoxField(source.AcceptableValues);
                            break;
                        }

                    case TemplateEditorFieldType.RadioButton:
                        {
                            result = new RadioButtonField(source.AcceptableValues);
                            break;
                        }
                }

                // The shared members are set only on a constructed field; for an unmatched
                // FieldType nothing is copied.
                if (result != null)
                {
                    result.Name = source.Name;
                    result.PageNumber = source.PageNumber;
                    // Rect is converted through AutoMapper to System.Drawing.RectangleF.
                    result.Rect = Mapper.Map<RectangleF>(source.Rect);
                }

                // Callers get null for any FieldType that has no case above.
                return result;
            }

            #endregion
        }
    }
}
