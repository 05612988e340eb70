/*
 * Holds the results of inspecting a PDF: arrays of annotations, attachments, bookmarks, form
 * fields and digital signatures, each kept under its own tag name and filled through internal
 * setters. The PdfInspectionHub passed to the constructor is kept so that removal can call back
 * into it. Each Clear method removes one property by name through RemoveProperties, whose override
 * lets the base class do the removal and then calls RunInspectors for every section whose array
 * reads as null. GetAllDescriptors declares the same five tag names with their element types.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Signing;

namespace GalnoRas.Metadata.Formats.Document
{
    public sealed class PdfInspectionPackage : CustomPackage
    {
        /// <summary>
        /// Used only by RemoveProperties to call RunInspectors after properties are removed.
        /// </summary>
        private readonly PdfInspectionHub inspector;

        internal PdfInspectionPackage(PdfInspectionHub visitor)
            : base(MetadataType.Pdf)
        {
            inspector = visitor;
        }

        public PdfAnnotation[] Annotations
        {
            get { return GetValue(StringTable.GetTagName(-510286620)).ToArray<PdfAnnotation>(); }
        }

        internal void SetAnnotations(PdfAnnotation[] annotations)
        {
            SetValue(StringTable.GetTagName(-510286620), (object)annotations);
        }

        public PdfAttachment[] Attachments
        {
            get { return GetValue(StringTable.GetTagName(-510286656)).ToArray<PdfAttachment>(); }
        }

        internal void SetAttachments(PdfAttachment[] attachments)
        {
            SetValue(StringTable.GetTagName(-510286656), (object)attachments);
        }

        public PdfBookmark[] Bookmarks
        {
            get { return GetValue(StringTable.GetTagName(-510286628)).ToArray<PdfBookmark>(); }
        }

        internal void SetBookmarks(PdfBookmark[] bookmarks)
        {
            SetValue(StringTable.GetTagName(-510286628), (object)bookmarks);
        }

        public PdfFormField[] Fields
        {
            get { return GetValue(StringTable.GetTagName(-510286662)).ToArray<PdfFormField>(); }
        }

        internal void SetFields(PdfFormField[] fields)
        {
            SetValue(StringTable.GetTagName(-510286662), (object)fields);
        }

        public DigitalSignature[] DigitalSignatures
        {
            get { return GetValue(StringTable.GetTagName(-510286701)).ToArray<DigitalSignature>(); }
        }

        internal void SetDigitalSignatures(DigitalSignature[] digitalSignatures)
        {
            SetValue(StringTable.GetTagName(-510286701), (object)digitalSignatures);
        }

        /// <inheritdoc/>
        public override int RemoveProperties(Func<MetadataProperty, bool> predicate)
        {
            // Base removal runs first so the null checks below see the state after removal; the
            // returned count is the base result alone, whatever the inspector calls do.
            var result = base.RemoveProperties(predicate);

            // Each section is checked on its own: after ClearAnnotations removes the annotations
            // entry and Annotations reads as null, RunInspectors is called with
            // InspectionSection.Annotations, while sections that still read as non-null are
            // skipped.
            if (Annotations == null)
                inspector.RunInspectors(InspectionSection.Annotations);

            if (Attachments == null)
                inspector.RunInspectors(InspectionSection.Attachments);

            if (Bookmarks == null)
                inspector.RunInspectors(InspectionSection.Bookmarks);

            if (Fields == null)
                inspector.RunInspectors(InspectionSection.FormFields);

            if (DigitalSignatures == null)
                inspector.RunInspectors(InspectionSection.DigitalSignatures);

            return result;
        }

        /// <inheritdoc/>
        public override int Sanitize()
        {
            var result = 0;

            return result;
        }

        /// <summary>
        /// Removes all annotations.
        /// </summary>
        public void ClearAnnotations()
        {
            // The predicate compares names, so only the annotations entry is removed here, though
            // RemoveProperties still re-checks all five sections and may call RunInspectors for
            // any other that already reads as null.
            RemoveProperties(p => p.Name == StringTable.GetTagName(-510286620));
        }

        /// <summary>
        /// Removes all attachments.
        /// </summary>
        public void ClearAttachments()
        {
            RemoveProperties(p => p.Name == StringTable.GetTagName(-510286656));
        }

        /// <summary>
        /// Removes all bookmarks.
        /// </summary>
        public void ClearBookmarks()
        {
            RemoveProperties(p => p.Name == StringTable.GetTagName(-510286628));
        }

        /// <summary>
        /// Removes all form fields.
        /// </summary>
        public void ClearFields()
        {
            RemoveProperties(p => p.Name == StringTable.GetTagName(-510286662));
        }

        /// <summary>
        /// Removes all digital signatures.
        /// </summary>
        public void ClearDigitalSignatures()
        {
            RemoveProperties(p => p.Name == StringTable.GetTagName(-510286701));
        }

        /// <inheritdoc/>
        internal override IEnumerable<PropertyDescriptor> GetAllDescriptors() => new[]
        {
            new PropertyDescriptor(StringTable.GetTagName(-510286620), PropertyType.ArrayOf<PdfAnnotation>()),
            new PropertyDescriptor(StringTable.GetTagName(-510286656), PropertyType.ArrayOf<PdfAttachment>()),
            new PropertyDescriptor(StringTable.GetTagName(-510286628), PropertyType.ArrayOf<PdfBookmark>()),
            new PropertyDescriptor(StringTable.GetTagName(-510286662), PropertyType.ArrayOf<PdfFormField>()),
            new PropertyDescriptor(StringTable.GetTagName(-510286701), PropertyType.ArrayOf<DigitalSignature>()),
        };
    }
}
