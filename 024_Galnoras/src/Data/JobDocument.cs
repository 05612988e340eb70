/*
 * Links a job to a document through the JobId and DocumentId pair, with per-document output
 * settings and links to the job, its data sources and two documents. The constructor starts the
 * data-source set empty.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class JobDocument:ICloneable
    {
        public JobDocument()
        {
            this.JobDocumentDataSources = new HashSet<JobDocumentDataSource>();
        }

        /// <summary>
        /// Shallow copy, so the clone and the original share one JobDocumentDataSources set and the
        /// same navigation objects.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public decimal JobId { get; set; }
        public decimal DocumentId { get; set; }
        public Nullable<bool> IsOutput { get; set; }
        public string OutputFormats { get; set; }
        public string OutputPath { get; set; }
        public Nullable<decimal> OriginalDocumentId { get; set; }
    
        public virtual Job Job { get; set; }
        public virtual ICollection<JobDocumentDataSource> JobDocumentDataSources { get; set; }
        public virtual Document Document { get; set; }
        public virtual Document Document1 { get; set; }
    }
}
