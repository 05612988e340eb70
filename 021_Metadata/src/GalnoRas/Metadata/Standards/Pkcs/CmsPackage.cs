using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Font;
using System;

namespace GalnoRas.Metadata.Standards.Pkcs
{
    /// <summary>
    /// Contains set of digital signatures.
    /// </summary>
    public sealed class CmsPackage : CustomPackage
    {
        /// <summary>
        /// Flags is stored as a nullable int that holds the enum's ushort value. The getter casts
        /// that int back to the enum, and null means the font carries no flags.
        /// </summary>
        internal CmsPackage(Cms[] signatures, OpenTypeDigitalSignatureFlags? flags) : base(MetadataType.DigitalSignature)
        {
            SetValue("Signatures", (object)signatures);
            int? value;
            if (flags.HasValue)
                value = (ushort)flags.GetValueOrDefault();
            else
                value = null;
            SetValue("Flags", (object)value);
        }

        /// <summary>
        /// Gets set of the digital signatures.
        /// </summary>
        public Cms[] Signatures { get { return GetValue(nameof(Signatures)).ToArray<Cms>(); } }

        /// <summary>
        /// Gets the <see cref="OpenTypeDigitalSignatureFlags"/> which signifies additional information about the signature.
        /// </summary>
        public OpenTypeDigitalSignatureFlags? Flags { get { return GetValue(nameof(Flags)).ToStruct<int>() is var value && value.HasValue ? (OpenTypeDigitalSignatureFlags?)value.Value : null; } }
    }
}
