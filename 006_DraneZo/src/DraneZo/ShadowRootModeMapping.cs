/*
 * Names a style property group for shadow root mode values, taking the name from the resource
 * string table, and registers no properties for it.
 */
using System;
using System.Xml.Schema;

namespace DraneZo
{
    internal sealed class ShadowRootModeMapping : StylePropertyGroupBase<Aspose.Html.Dom.ShadowRootMode>
    {
        public override String MappingName
        {
            get
            {
                return ResourceStrings.GetString(990705703);
            }
        }

        protected override void ConfigureMappings(PropertyCollectionBase<Aspose.Html.Dom.ShadowRootMode>.PropertyRegistrar registrar)
        {
        }
    }
}
