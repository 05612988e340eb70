using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Represents a vCard.
    /// </summary>
    public sealed class VCardPackage : VCardBasePackage
    {
        /// <summary>
        /// The cards are stored under a single key, and Cards reads them back from it as an array.
        /// </summary>
        internal VCardPackage(VCardCard[] cards)
        {
            SetValue(StringTable.GetTagName(-510287158), (object)cards);
        }

        /// <summary>Gets an array of contained vCards.</summary>
        public VCardCard[] Cards
        {
            get { return GetValue(StringTable.GetTagName(-510287158)).ToArray<VCardCard>(); }
        }
    }
}
