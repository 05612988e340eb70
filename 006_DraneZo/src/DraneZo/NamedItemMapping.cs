/*
 * Names a style property group and its target for named items, with both names taken from the
 * resource string table.
 */
using System;
using System.Xml.Schema;

namespace DraneZo
{
    internal sealed class NamedItemMapping : StylePropertyGroupBase<NamedItem>
    {
        public override String MappingName
        {
            get
            {
                return ResourceStrings.GetString(990706865);
            }
        }

        public override String TargetName
        {
            get
            {
                return ResourceStrings.GetString(990707116);
            }
        }

        /// <summary>
        /// No properties are registered, so the group is empty.
        /// </summary>
        protected override void ConfigureMappings(PropertyCollectionBase<NamedItem>.PropertyRegistrar registrar)
        {
        }
    }
}
