/*
 * Wraps an existing Signature and, at construction, attaches signature data that records the
 * chosen DocMDP access permissions. SetPermissions always builds one entry carrying those
 * permissions. It adds a second, field-related entry only for the two form-filling permission
 * levels, then hands the whole list to the wrapped signature.
 */
using System.Collections.Generic;

namespace DraneZo.Forms
{
    /// <summary>
    ///     An alternate signature handler that allows you to determine which actions you want to permit after signing the document.
    /// </summary>
    public sealed class DocMDPSignature
    {
        private readonly Signature _realSignature;
        private DocMDPAccessPermissions _accessPermissions;

        /// <summary>
        /// SetPermissions calls the wrapped signature at once, so a null signature fails here
        /// rather than later.
        /// </summary>
        public DocMDPSignature(Signature signature, DocMDPAccessPermissions accessPermissions)
        {
            _realSignature = signature;
            _accessPermissions = accessPermissions;
            SetPermissions(accessPermissions);
        }

        internal Signature GetSignature() => _realSignature;

        public DocMDPAccessPermissions AccessPermissions => _accessPermissions;

        private void SetPermissions(DocMDPAccessPermissions permissions)
        {
            IList<SignatureInfo2> infos = new List<SignatureInfo2>();
            // The first entry always carries the permission value itself, whatever that value is.
            LayoutConverter dataParams = new DocMdpSignatureInfo(StringTable5.Lookup(-844355923), permissions, string.Empty);
            var transformObject =
                new SignatureInfo2(StringTable5.Lookup(-844296920), StringKeys.FirstKey, dataParams, LookupStrings.FirstLookupName);
            infos.Add(transformObject);
            switch (permissions)
            {
                // Only these two levels add a second entry, keyed by FieldKey with
                // ValueKeywords.All; every other level ends with the single entry.
                case DocMDPAccessPermissions.FormFilling:
                case DocMDPAccessPermissions.CommentingFormFilling:
                    LayoutConverter dataParams2 =
                        new ImageStyle(StringTable5.Lookup(-844355923), ValueKeywords.All, string.Empty);
                    var transformObject2 =
                        new SignatureInfo2(StringTable5.Lookup(-844296920), StringKeys.FieldKey, dataParams2, LookupStrings.FirstLookupName);
                    infos.Add(transformObject2);
                    break;
            }

            // The list is passed once, at construction; AccessPermissions only reports the stored
            // value and never calls this again.
            _realSignature.SetCertificateList(infos);
        }
    }
}
