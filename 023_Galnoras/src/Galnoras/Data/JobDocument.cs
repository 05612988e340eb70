/*
 * Links one job to one document with per-link output settings, and holds the data sources attached
 * to that job-document pair.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class JobDocument : ICloneable
    {
        /// <summary>
        /// The data-source set starts empty so it can be filled without a null check.
        /// </summary>
        public JobDocument()
        {
            this.JobDocumentDataSources = new HashSet<JobDocumentDataSource>();
        }

        public decimal JobId { get; set; }
        public decimal DocumentId { get; set; }
        public bool? IsOutput { get; set; }
        public string OutputFormats { get; set; }
        public string OutputPath { get; set; }
        public decimal? OriginalDocumentId { get; set; }

        public virtual Job Job { get; set; }
        public virtual ICollection<JobDocumentDataSource> JobDocumentDataSources { get; set; }
        public virtual Document Document { get; set; }
        public virtual Document Document1 { get; set; }

        /// <summary>
        /// This is a shallow copy, so the clone shares the JobDocumentDataSources set and the Job
        /// and Document references.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        
    }
}
