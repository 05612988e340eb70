/*
 * Fluent builder that collects a disabled flag and two renderers, then creates a RangeContext over
 * either a data source or a raw byte array. Both public Build overloads wrap their input as a
 * ByteSource and share one private path that settles which renderers to use.
 */
namespace Aspose.Cells
{
    internal sealed class ConverterBuilder
    {
        private bool disabled;

        private ITemplateRenderer primaryRenderer;

        private ITemplateRenderer secondaryRenderer;

        public ConverterBuilder SetDisabled(bool value)
        {
            disabled = value;
            return this;
        }

        public ConverterBuilder WithPrimaryRenderer(ITemplateRenderer renderer)
        {
            primaryRenderer = renderer;
            return this;
        }

        public ConverterBuilder WithSecondaryRenderer(ITemplateRenderer renderer)
        {
            secondaryRenderer = renderer;
            return this;
        }

        public RangeContext Build(IValueReader reader, DataSource source)
        {
            ByteSource bytes = ConversionHelpers.WrapAzx(source);
            return Build(reader, bytes, source);
        }


        public RangeContext Build(IValueReader reader, byte[] data)
        {
            ByteSource bytes = ConversionHelpers.WrapBytes(data);
            // The byte-array path has no DataSource, so the context receives null for it.
            return Build(reader, bytes, null);
        }

        private RangeContext Build(IValueReader reader, ByteSource bytes, DataSource source)
        {
            ITemplateRenderer primary = primaryRenderer;
            ITemplateRenderer secondary = secondaryRenderer;
            // disabled overrides any renderer set on the builder and clears both. Otherwise only
            // the primary renderer gets a default, a new AttributeMap, and the secondary may stay
            // null.
            if (disabled)
            {
                primary = null;
                secondary = null;
            }
            else if (primary == null)
            {
                primary = new AttributeMap();
            }
            return new RangeContext(bytes, reader, primary, secondary, source);
        }
    }
}
