/*
 * Registers six read-only style properties for shape elements. Five getters wrap a plain shape
 * value with CreateValue. The sixth turns the shape's FormInfo into a CSS value through a
 * collection wrapper bound to the current context. Each getter reads the shape when it is called,
 * so the values follow the shape's current state.
 */
using System;
using System.Text;
using System.Xml.Schema;

namespace DraneZo
{
    internal sealed class ItemMapping : StylePropertyGroupBase<ShapeElement>
    {
        public override String MappingName
        {
            get
            {
                return ResourceStrings.GetString(990684631);
            }
        }

        protected override void ConfigureMappings(PropertyCollectionBase<ShapeElement>.PropertyRegistrar registrar)
        {
            // Each property gets a null setter, matching its Read kind, so none of them can be
            // assigned through this group.
            registrar.AddProperty(ResourceStrings.GetString(990684608), ValueKind.Read, new PropertyGetter<ShapeElement, CssValue>(GetFirstValue), (PropertySetter<ShapeElement, CssValue>)null);
            registrar.AddProperty(ResourceStrings.GetString(990684209), ValueKind.Read, new PropertyGetter<ShapeElement, CssValue>(GetSecondValue), (PropertySetter<ShapeElement, CssValue>)null);
            registrar.AddProperty(ResourceStrings.GetString(990684204), ValueKind.Read, new PropertyGetter<ShapeElement, CssValue>(GetThirdValue), (PropertySetter<ShapeElement, CssValue>)null);
            registrar.AddProperty(ResourceStrings.GetString(990684189), ValueKind.Read, new PropertyGetter<ShapeElement, CssValue>(GetFourthValue), (PropertySetter<ShapeElement, CssValue>)null);
            registrar.AddProperty(ResourceStrings.GetString(990684175), ValueKind.Read, new PropertyGetter<ShapeElement, CssValue>(GetFormInfo), (PropertySetter<ShapeElement, CssValue>)null);
            registrar.AddProperty(ResourceStrings.GetString(990684281), ValueKind.Read, new PropertyGetter<ShapeElement, CssValue>(GetSixthValue), (PropertySetter<ShapeElement, CssValue>)null);
        }

        private CssValue GetFirstValue(ShapeElement shape)
        {
            return CreateValue(shape.GetFirstValue());
        }

        private CssValue GetSecondValue(ShapeElement shape)
        {
            return CreateValue(shape.GetSecondValue());
        }

        private CssValue GetThirdValue(ShapeElement shape)
        {
            return CreateValue(shape.GetThirdValue());
        }

        private CssValue GetFourthValue(ShapeElement shape)
        {
            return CreateValue(shape.GetFourthValue());
        }

        /// <summary>
        /// Unlike the other getters, this one wraps a structured FormInfo rather than a plain
        /// value.
        /// </summary>
        private CssValue GetFormInfo(ShapeElement shape)
        {
            FormInfo info = shape.GetFormInfo();
            // A shape with no FormInfo yields a null CSS value instead of an empty wrapper.
            if (info == null)
            {
                return null;
            }

            // A new wrapper is built on every read, bound to GetContext(), and then converted.
            return CollectionWrapperFactory.Create(info, GetContext()).ToCssValue();
        }

        private CssValue GetSixthValue(ShapeElement shape)
        {
            return CreateValue(shape.GetSixthValue());
        }
    }
}
