using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
	/// <summary>
	/// Represents the Xmp Rights Management package.
	/// </summary>
    public sealed partial class XmpRightsManagementPackage : XmpPackage
    {
        /// <summary>
        /// Gets the descriptors.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            get
            {
                yield return Array<XmpText>("xmpRights:Owner", XmpArrayType.Unordered, PropertyAccessLevels.Full, Tags.Legal.Owner);
                // UsageTerms is a language alternative, holding one text per language.
                yield return LangAlt("xmpRights:UsageTerms", PropertyAccessLevels.Full, Tags.Legal.UsageTerms);
                yield return Simple<XmpText>("xmpRights:WebStatement", PropertyAccessLevels.Full, Tags.Legal.Copyright, Tags.PropertyType.Link);
            }
        }
    }
}
