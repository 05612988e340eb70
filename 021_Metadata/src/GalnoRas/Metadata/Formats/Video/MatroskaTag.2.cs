using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents a package containing metadata for Matroska, an open standard free container format, a flexible 
    /// open standard multimedia container format. This kind of data also known as EBML__Matroska_MKV_Tag.
    /// </summary>
    public class MatroskaTag : MatroskaBasePackage
    {
        /// <summary>
        /// Gets metadata properties located in this package.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Properties
        {
            get
            {
                // The value is a Long matched against MatroskaTargetTypeValue in ExactMatch mode.
                // The ASF and AVI flag fields use the default mode instead.
                yield return new PropertyDescriptor("ExtendedTargetType", MetadataPropertyType.Long, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(MatroskaTargetTypeValue), EnumValueInterpreter4.EnumParseMode.ExactMatch));
            }
        }
    }
}
