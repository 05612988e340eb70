/*
 * Ties a data source to a job document by the job and document ids, and Clone returns a shallow
 * copy that keeps the same references.
 */
using System;

namespace Galnoras.Data
{
    public class JobDocumentDataSource : ICloneable
    {
        public decimal DataSourceId { get; set; }
        public decimal JobId { get; set; }
        public decimal DocumentId { get; set; }

        public virtual DataSource DataSource { get; set; }
        public virtual JobDocument JobDocument { get; set; }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
