namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Job ticket properties. Jobs can only be written here and is stored as an unordered array.
    /// </summary>
    public sealed class XmpBasicJobTicketPackage : XmpPackage
    {
        /// <summary>
        /// Sets a job array identifying a job in an external job management system.
        /// </summary>
        /// <remarks>
        /// <para>
        /// A job IDs can be associated with a document as part of a job submission.
        /// The mechanism of identifying a job and associating it with a document may vary based
        /// upon a workflow system or customer requirements.
        /// </para>
        /// </remarks>
        public XmpJob[] Jobs { set { Set(nameof(Jobs), XmpArray.From(value, XmpArrayType.Unordered)); } }

        /// <summary>
        /// Items read back from a Jobs array are built as XmpJob, the same item type the setter
        /// writes. Other names are handled by the base.
        /// </summary>
        internal override XmpComplexType CreateComplexType(string name)
        {
            switch (name)
            {
                case nameof(Jobs):
                    return new XmpJob();
                default:
                    return base.CreateComplexType(name);
            }
        }
    }
}
