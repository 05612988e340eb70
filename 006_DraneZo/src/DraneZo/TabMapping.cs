/*
 * Names a style property group and its target for text runs, with both names taken from the
 * resource string table.
 */
using System;
using System.Xml.Schema;

namespace DraneZo
{
    internal sealed class TabMapping : StylePropertyGroupBase<TextRun>
    {
        public override String MappingName
        {
            get
            {
                return ResourceStrings.GetString(990676024);
            }
        }

        public override String TargetName
        {
            get
            {
                return ResourceStrings.GetString(990675984);
            }
        }

        /// <summary>
        /// Left empty, so the group exposes no properties for a text run.
        /// </summary>
        protected override void ConfigureMappings(PropertyCollectionBase<TextRun>.PropertyRegistrar registrar)
        {
        }
    }
}
