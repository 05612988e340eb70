/*
 * Joins a data source to a job document through DataSourceId plus the JobId and DocumentId pair.
 * Clone returns a shallow memberwise copy.
 */
using System;

namespace Galnoras.Data
{
    public class JobDocumentDataSource:ICloneable
    {
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public decimal DataSourceId { get; set; }
        public decimal JobId { get; set; }
        public decimal DocumentId { get; set; }

        public virtual DataSource DataSource { get; set; }
        public virtual JobDocument JobDocument { get; set; }
    }
}
