/*
 * Wraps a signature together with a fixed permission level. The constructor immediately builds the
 * reference entries for that level and passes them to the signature through SetCertificates. There
 * is always one reference with DocMdpSignature parameters. The FillingInForms and
 * AnnotationModification levels add a second reference with FieldDescriptor5 parameters.
 * AccessPermissions has no setter, so the references are built once and match the reported level.
 */
namespace DraneZo.Forms
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the wrapper of certification signature.
    /// </summary>
    public sealed class DocMDPSignature
    {
        private readonly Signature innerSignature;
        private DocMDPAccessPermissions accessPermissions;

        /// <summary>Initializes a new instance of the <see cref="DocMDPSignature"/> class.</summary>
        /// <param name="signature">The <see cref="Signature"/>.</param>
        /// <param name="accessPermissions">The <see cref="DocMDPAccessPermissions"/>.</param>
        public DocMDPSignature(Signature signature, DocMDPAccessPermissions accessPermissions)
        {
            this.innerSignature = signature;
            this.accessPermissions = accessPermissions;
            this.IntroduceReference(accessPermissions);
        }

        internal Signature GetSignature()
        {
            return innerSignature;
        }

        /// <summary>Gets the <see cref="AccessPermissions"/>.</summary>
        public DocMDPAccessPermissions AccessPermissions
        { 
            get
            {
                return accessPermissions;
            } 
        }

        /// <summary>
        /// The first reference uses LayoutKeys.FirstKey. The optional second one uses
        /// LayoutKeys.SecondKey with KindNames4.Subtract. Both use ConfigKeys.FirstKey. The whole
        /// list is handed over in a single SetCertificates call.
        /// </summary>
        private void IntroduceReference(DocMDPAccessPermissions accessPermissions)
        {
            IList<SignatureDictionary> references = new List<SignatureDictionary>();
            ElementFactory6 transformParams = new DocMdpSignature(MessageLookup.DecodeString(1581116554), accessPermissions, string.Empty);
            var r1 = new SignatureDictionary(MessageLookup.DecodeString(1581026932), LayoutKeys.FirstKey, transformParams, ConfigKeys.FirstKey);
            references.Add(r1);
            if (accessPermissions == DocMDPAccessPermissions.FillingInForms ||
                accessPermissions == DocMDPAccessPermissions.AnnotationModification)
            {
                ElementFactory6 transformParams1 = new FieldDescriptor5(MessageLookup.DecodeString(1581116554), KindNames4.Subtract, string.Empty);
                var r2 = new SignatureDictionary(MessageLookup.DecodeString(1581026932), LayoutKeys.SecondKey, transformParams1, ConfigKeys.FirstKey);
                references.Add(r2);
            }

            innerSignature.SetCertificates(references);
        }
    }
}
