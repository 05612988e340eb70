using System.Collections.Generic;

using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Riff
{
    /// <summary>
    /// Defines a RIFF INFO metadata package.
    /// </summary>
    public sealed partial class RiffInfoPackage : CustomPackage
    {
        /// <summary>
        /// Gets the Artist attribute of RIFF INFO.
        /// </summary>
        public string Artist => GetValue(StringTable.GetTagName(-510353230)).ToClass<string>();

        /// <summary>
        /// Gets the Comment attribute of RIFF INFO.
        /// </summary>
        public string Comment => GetValue(StringTable.GetTagName(-510353217)).ToClass<string>();

        /// <summary>
        /// Gets the Copyright attribute of RIFF INFO.
        /// </summary>
        public string Copyright => GetValue(StringTable.GetTagName(-510353276)).ToClass<string>();

        /// <summary>
        /// Gets the Creation Date attribute of RIFF INFO.
        /// </summary>
        public string CreationDate => GetValue(StringTable.GetTagName(-510353263)).ToClass<string>();

        /// <summary>
        /// Gets the Engineer attribute of RIFF INFO.
        /// </summary>
        public string Engineer => GetValue(StringTable.GetTagName(-510353250)).ToClass<string>();

        /// <summary>
        /// Gets the Genre attribute of RIFF INFO.
        /// </summary>
        public string Genre => GetValue(StringTable.GetTagName(-510353301)).ToClass<string>();

        /// <summary>
        /// Gets the Keywords attribute of RIFF INFO.
        /// </summary>
        public string Keywords => GetValue(StringTable.GetTagName(-510353296)).ToClass<string>();

        /// <summary>
        /// Gets the Name attribute of RIFF INFO.
        /// </summary>
        public string Name => GetValue(StringTable.GetTagName(-510353283)).ToClass<string>();

        /// <summary>
        /// Gets the Subject attribute of RIFF INFO.
        /// </summary>
        public string Subject => GetValue(StringTable.GetTagName(-510353334)).ToClass<string>();

        /// <summary>
        /// Gets the Software attribute of RIFF INFO.
        /// </summary>
        public string Software => GetValue(StringTable.GetTagName(-510353321)).ToClass<string>();

        /// <summary>
        /// Gets the Source attribute of RIFF INFO.
        /// </summary>
        public string Source => GetValue(StringTable.GetTagName(-510282814)).ToClass<string>();

        /// <summary>
        /// Gets the Technician attribute of RIFF INFO.
        /// </summary>
        public string Technician => GetValue(StringTable.GetTagName(-510353316)).ToClass<string>();

        /// <summary>
        /// Supplies this package's property descriptors. The getters above only read values,
        /// looking each one up by a name taken from StringTable.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> __n9e4696763c2bebe0ffe8493c()
        {
            return new RiffInfoDescriptors(-2);
        }
    }
}
