using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents options of VCF document on load. This class cannot be inherited.
    /// </summary>
    [Serializable]
    public sealed partial class VcfLoadOptions : LoadOptions
    {
        /// <summary>
        /// Wraps the options into object the array, for use in presets
        /// </summary>
        [Obsolete("Use WrapMembers extension method instead")]
        public override IEnumerable<object> WrapInObjectArray()
        {
            // Format then Encoding, both inherited, are the whole of the preset for contact cards.
            yield return Format;
            yield return Encoding;
        }
    }
}
