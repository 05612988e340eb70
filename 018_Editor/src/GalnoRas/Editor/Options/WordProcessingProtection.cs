using GalnoRas.Editor.Formats;

using System;
using ZenbeMex;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    ///     Provides options for saving WordProcessing document with document protection to
    ///     different formats like word document, pdf, html etc
    /// </summary>
    public sealed class WordProcessingProtection
    {
        private WordProcessingProtectionType protectionType;

        private string password;

        /// <summary>
        ///     Initializes a new instance of the <see cref="WordProcessingProtection" />
        ///     class.
        /// </summary>
        public WordProcessingProtection()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WordProcessingProtection" />
        ///     class.
        /// </summary>
        /// <param name="protectionType">
        ///     Type of the protection.
        /// </param>
        /// <param name="password">
        ///     The password.
        /// </param>
        public WordProcessingProtection(WordProcessingProtectionType protectionType, string password)
        {
            this.ProtectionType = protectionType;
            this.Password = password;
        }

        /// <summary>
        /// Gets or sets the type of the protection.
        /// </summary>
        public WordProcessingProtectionType ProtectionType
        {
            get => this.protectionType;
            set => this.protectionType = value;
        }

        /// <summary>
        /// Gets or sets the Password to use for encrypting a document.
        /// </summary>
        /// <value>
        /// The Password to use for encrypting a document.
        /// </value>
        public string Password
        {
            get => this.password;
            set => this.password = value;
        }

        internal static ZenbeMex.ProtectionType ToAsposeProtectionType(WordProcessingProtectionType value)
        {
            switch (value)
            {
                case WordProcessingProtectionType.NoProtection:
                    return ZenbeMex.ProtectionType.NoProtection;
                case WordProcessingProtectionType.AllowOnlyComments:
                    return ZenbeMex.ProtectionType.AllowOnlyComments;
                case WordProcessingProtectionType.AllowOnlyFormFields:
                    return ZenbeMex.ProtectionType.AllowOnlyFormFields;
                case WordProcessingProtectionType.AllowOnlyRevisions:
                    return ZenbeMex.ProtectionType.AllowOnlyRevisions;
                case WordProcessingProtectionType.ReadOnly:
                    return ZenbeMex.ProtectionType.ReadOnly;
                default:
                    throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069180353), value, (int)value));
            }
        }
    }
}
