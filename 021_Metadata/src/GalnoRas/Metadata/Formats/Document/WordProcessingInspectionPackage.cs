using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Signing;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents document inspection package.
    /// </summary>
    public sealed partial class WordProcessingInspectionPackage : CustomPackage
    {
        private readonly InspectionLog inspectionLog;
        /// <summary>
        /// Accepting or rejecting revisions acts on this document directly, not only on the stored
        /// properties.
        /// </summary>
        private readonly RevisionManager document;

        internal WordProcessingInspectionPackage(InspectionLog inspectionLog, RevisionManager document)
            : base(MetadataType.WordProcessing)
        {
            this.inspectionLog = inspectionLog;
            this.document = document;

            // Only revisions are filled at construction. Comments, fields, hidden text and
            // signatures stay unset until their internal setters are called.
            SetRevisions(document.GetRevisions());
        }

        /// <summary>
        /// Array of found comments.
        /// </summary>
        public WordProcessingComment[] Comments
        {
            get { return GetValue(StringTable.GetTagName(-510291330)).ToArray<WordProcessingComment>(); }
        }

        internal void SetComments(WordProcessingComment[] comments)
        {
            SetValue(StringTable.GetTagName(-510291330), (object)comments);
        }

        /// <summary>
        /// Array of found fields.
        /// </summary>
        public WordProcessingField[] Fields
        {
            get { return GetValue(StringTable.GetTagName(-510286662)).ToArray<WordProcessingField>(); }
        }

        internal void SetFields(WordProcessingField[] fields)
        {
            SetValue(StringTable.GetTagName(-510286662), (object)fields);
        }

        /// <summary>
        /// Array of found hidden text.
        /// </summary>
        public string[] HiddenText
        {
            get { return GetValue(StringTable.GetTagName(-510290334)).ToArray<string>(); }
        }

        internal void SetHiddenText(string[] hiddenText)
        {
            SetValue(StringTable.GetTagName(-510290334), (object)hiddenText);
        }

        /// <summary>
        /// Array of found digital signatures.
        /// </summary>
        public DigitalSignature[] DigitalSignatures
        {
            get { return GetValue(StringTable.GetTagName(-510286701)).ToArray<DigitalSignature>(); }
        }

        internal void SetDigitalSignatures(DigitalSignature[] signatures)
        {
            SetValue(StringTable.GetTagName(-510286701), (object)signatures);
        }

        /// <summary>
        /// Array of found revisions.
        /// </summary>
        public WordProcessingRevision[] Revisions
        {
            get { return GetValue(StringTable.GetTagName(-510290305)).ToArray<WordProcessingRevision>(); }
        }

        internal void SetRevisions(WordProcessingRevision[] revisions)
        {
            SetValue(StringTable.GetTagName(-510290305), (object)revisions);
        }

        /// <summary>
        /// Removes property values.
        /// </summary>
        /// <param name="predicate">The predicate that retrieves a value indicating whether the property should be removed or not.</param>
        /// <returns>Count of removed properties.</returns>
        public override int RemoveProperties(Func<MetadataProperty, bool> predicate)
        {
            // The base removal runs first, so the checks below see the values that remain
            // afterwards.
            var count = base.RemoveProperties(predicate);

            // A kind is logged when its array reads as null after removal, whether or not this
            // call removed it.
            if (Comments == null)
            {
                inspectionLog.AddIssue(InspectionIssue.Comments);
            }

            if (Fields == null)
            {
                inspectionLog.AddIssue(InspectionIssue.Fields);
            }

            if (HiddenText == null)
            {
                inspectionLog.AddIssue(InspectionIssue.HiddenText);
            }

            return count;
        }

        /// <summary>
        /// Removes all comments.
        /// </summary>
        public void ClearComments()
        {
            // Clearing goes through RemoveProperties so that the cleared kind is recorded in the
            // inspection log. Properties are matched by tag name.
            RemoveProperties(it => it.Name == StringTable.GetTagName(-510291330));
        }

        /// <summary>
        /// Removes all fields.
        /// </summary>
        public void ClearFields()
        {
            RemoveProperties(it => it.Name == StringTable.GetTagName(-510286662));
        }

        /// <summary>
        /// Removes all hidden text.
        /// </summary>
        public void ClearHiddenText()
        {
            RemoveProperties(it => it.Name == StringTable.GetTagName(-510290334));
        }

        /// <summary>
        /// Accepts all revisions.
        /// </summary>
        public void AcceptAllRevisions()
        {
            // The document is changed first. If this call throws, the stored revision list is left
            // as it was.
            document.AcceptAllRevisions();
            // The stored list no longer matches the document once every revision is resolved, so
            // it is dropped.
            SetRevisions(null);
        }

        /// <summary>
        /// Rejects all revisions.
        /// </summary>
        public void RejectAllRevisions()
        {
            document.RejectAllRevisions();
            SetRevisions(null);
        }

        /// <summary>
        /// Removes nothing from this package.
        /// </summary>
        /// <returns>Always zero.</returns>
        public override int Sanitize()
        {
            var count = 0;

            return count;
        }
    }
}
