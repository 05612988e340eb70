/*
 * Records one execution under a questionnaire collector: a required ExecutiveId and collector id,
 * optional approver, data source and job ids, a status byte and a modification time.
 */
namespace Galnoras.Data
{
    using System;
    
    public class QuestionnaireExecution
    {
        public decimal Id { get; set; }
        public long ExecutiveId { get; set; }
        public Nullable<long> ApproverId { get; set; }
        public Nullable<decimal> DatasourceId { get; set; }
        public Nullable<byte> Status { get; set; }
        public decimal QuestionnaireCollectorId { get; set; }
        public Nullable<System.DateTime> ModifiedOn { get; set; }
        public string Guid { get; set; }
        public Nullable<decimal> JobId { get; set; }
        public virtual DataSource DataSource { get; set; }
        public virtual Job Job { get; set; }
        public virtual QuestionnaireCollector QuestionnaireCollector { get; set; }
        /// <summary>
        /// Two User references exist, and nothing here ties either one to ExecutiveId or
        /// ApproverId.
        /// </summary>
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
    }
}
