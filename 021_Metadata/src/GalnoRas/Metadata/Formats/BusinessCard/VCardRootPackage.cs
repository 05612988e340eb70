/*
 * Exposes a vCard file as a root metadata package with a single registered property that yields a
 * VCardPackage. The constructor registers CreateVCardPackage as the factory for that property, and
 * the factory reads the cards from the content stream and wraps them.
 */
using System.IO;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Represents a vCard binary file.
    /// </summary>
    public class VCardRootPackage : RootMetadataPackage
    {
        internal VCardRootPackage(Stream stream)
            : base(stream)
        {
            this.RegisterProperty(StringTable.GetTagName(-510287174), delegate { return this.CreateVCardPackage(); }, true);
        }

        /// <summary>Gets the package containing vCards.</summary>
        public VCardPackage VCardPackage
        {
            get { return GetValue(StringTable.GetTagName(-510287174)).ToClass<VCardPackage>(); }
        }

        internal override FileTypePackage SupportsWriting()
        {
            return new FileTypePackage(FileFormat.VCard, StringTable.GetTagName(-510287226), GetFileExtension());
        }

        private VCardPackage CreateVCardPackage()
        {
            VCardReader2 vCardDocument = new VCardReader2(GetContentStream());
            VCardCard[] cards = vCardDocument.ReadVCards();
            // When IsLoaded() returns false, only the first parsed card is kept.
            if (!IsLoaded())
            {
                cards = new VCardCard[] { cards[0] };
            }

            return new VCardPackage(cards);
        }
    }
}
