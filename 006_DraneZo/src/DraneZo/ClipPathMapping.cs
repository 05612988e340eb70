/*
 * Exposes two read-only style properties of a clip path, its clip path units and its transform.
 * Each one is turned from a FormInfo into a CSS value through a collection wrapper.
 */
using System;
using System.Text;
using System.Xml.Schema;

namespace DraneZo
{
    internal sealed class ClipPathMapping : StylePropertyGroupBase<ClipPath>
    {
        public override String MappingName
        {
            get
            {
                return ResourceStrings.GetString(990675687);
            }
        }

        public override String TargetName
        {
            get
            {
                return ResourceStrings.GetString(990675499);
            }
        }

        protected override void ConfigureMappings(PropertyCollectionBase<ClipPath>.PropertyRegistrar registrar)
        {
            // Both properties are registered as Read with a null setter, so neither can be changed
            // through this group.
            registrar.AddProperty(ResourceStrings.GetString(990675672), ValueKind.Read, new PropertyGetter<ClipPath, CssValue>(GetClipPathUnits), (PropertySetter<ClipPath, CssValue>)null);
            registrar.AddProperty(ResourceStrings.GetString(990438501), ValueKind.Read, new PropertyGetter<ClipPath, CssValue>(GetTransform), (PropertySetter<ClipPath, CssValue>)null);
        }

        private CssValue GetClipPathUnits(ClipPath clipPath)
        {
            FormInfo info = clipPath.ClipPathUnits;
            // A missing value yields null rather than a wrapper; otherwise a new wrapper bound to
            // the current context is built on each read.
            if (info == null)
            {
                return null;
            }

            return CollectionWrapperFactory.Create(info, GetContext()).ToCssValue();
        }

        private CssValue GetTransform(ClipPath clipPath)
        {
            // Uses the same null handling and wrapping as GetClipPathUnits.
            FormInfo info = clipPath.Transform;
            if (info == null)
            {
                return null;
            }

            return CollectionWrapperFactory.Create(info, GetContext()).ToCssValue();
        }
    }
}
