using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Spreadsheet;
using GalnoRas.Metadata.Standards.Signing;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents the inspection properties for the spreadsheet file formats.
    /// </summary>
    public sealed class SpreadsheetInspectionPackage : CustomPackage
    {
        /// <summary>
        /// The inspector applies removals to the spreadsheet file itself, not just to the
        /// properties of this package.
        /// </summary>
        private readonly InspectionFactory inspector;

        #region Constructors

        internal SpreadsheetInspectionPackage(InspectionFactory inspector) : base(MetadataType.Spreadsheet)
        {
            this.inspector = inspector;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the comments of spreadsheet file.
        /// </summary>
        public SpreadsheetComment[] Comments
        {
            get { return GetValue(CoreConstants.StrComments).ToArray<SpreadsheetComment>(); }
        }

        /// <summary>
        /// These setters are internal. Callers can read the arrays but change them only through
        /// RemoveProperties or the Clear methods.
        /// </summary>
        internal void SetComments(SpreadsheetComment[] value)
        {
            SetValue(CoreConstants.StrComments, value);
        }

        /// <summary>
        /// Gets the hidden sheets of spreadsheet file.
        /// </summary>
        public SpreadsheetSheet[] HiddenSheets
        {
            get { return GetValue(CoreConstants.StrHiddenSheets).ToArray<SpreadsheetSheet>(); }
        }

        internal void SetHiddenSheets(SpreadsheetSheet[] value)
        {
            SetValue(CoreConstants.StrHiddenSheets, value);
        }

        /// <summary>
        /// Gets the digital signatures of spreadsheet file.
        /// </summary>
        public DigitalSignature[] DigitalSignatures
        {
            get { return GetValue(CoreConstants.StrDigitalSignatures).ToArray<DigitalSignature>(); }
        }

        internal void SetDigitalSignatures(DigitalSignature[] value)
        {
            SetValue(CoreConstants.StrDigitalSignatures, value);
        }
        #endregion

        /// <inheritdoc />
        public override int RemoveProperties(Func<MetadataProperty, bool> predicate)
        {
            // The base removal must run first, because the checks below rely on a removed category
            // now reading null. Each category that reads null is then removed from the file by the
            // inspector. The returned count covers only what the base removal reported.
            var result = base.RemoveProperties(predicate);

            // remove comments from file
            if (Comments == null)
            {
                inspector.Remove(InspectionMode.Comments);
            }

            // remove hidden sheets from file
            if (HiddenSheets == null)
            {
                inspector.Remove(InspectionMode.HiddenSheets);
            }

            // remove digital signatures from file
            if (DigitalSignatures == null)
            {
                inspector.Remove(InspectionMode.DigitalSignatures);
            }

            return result;
        }

        /// <summary>
        /// Removes all comments in spreadsheet package
        /// </summary>
        public void ClearComments()
        {
            // The name is matched exactly and case-sensitively, so only the comments property is
            // removed. The change to the file itself happens in RemoveProperties, and the other
            // two Clear methods work the same way.
            RemoveProperties(p => p.Name == Metadata.Formats.Spreadsheet.CoreConstants.StrComments);
        }

        /// <summary>
        /// Removes all hidden sheets in spreadsheet package
        /// </summary>
        public void ClearHiddenSheets()
        {
            RemoveProperties(p => p.Name == Metadata.Formats.Spreadsheet.CoreConstants.StrHiddenSheets);
        }

        /// <summary>
        /// Removes all digital signatures in spreadsheet package
        /// </summary>
        public void ClearDigitalSignatures()
        {
            RemoveProperties(p => p.Name == Metadata.Formats.Spreadsheet.CoreConstants.StrDigitalSignatures);
        }

        /// <inheritdoc />
        public override int Sanitize() => default;

        /// <inheritdoc/>
        internal override IEnumerable<PropertyDescriptor> EnumerateKnownPropertiesDescriptors() => SpreadsheetProperties.DocumentInspectionProperties;
    }
}
