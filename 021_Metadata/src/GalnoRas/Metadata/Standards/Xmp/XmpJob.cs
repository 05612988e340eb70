using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Represents a structure used to reference a job, such as print job, from metadata. 
    /// </summary>
    public sealed partial class XmpJob : XmpComplexType
    {
        /// <summary>
        /// Gets or sets the job ID.
        /// </summary>
        public string ID
        {
            // All three job fields are plain text; no format check is made on the ID or the URL.
            get { return this.GetValue2(StringTable.GetTagName(-510156521)); }
            set
            {
                this.SetText(StringTable.GetTagName(-510156521), value);
            }
        }

        /// <summary>
        /// Gets or sets the job name.
        /// </summary>
        public string Name
        {
            get { return this.GetValue2(StringTable.GetTagName(-510156576)); }
            set
            {
                this.SetText(StringTable.GetTagName(-510156576), value);
            }
        }

        /// <summary>
        /// Gets or sets the URL reference for job.
        /// </summary>
        public string Url
        {
            get { return this.GetValue2(StringTable.GetTagName(-510156553)); }
            set
            {
                this.SetText(StringTable.GetTagName(-510156553), value);
            }
        }

        internal override System.Collections.Generic.IEnumerable<PropertyDescriptor> GetDescriptors()
        {
            // A fresh descriptor set is returned on each call.
            return new XmpJob.JobDescriptors(-2);
        }
    }
}
