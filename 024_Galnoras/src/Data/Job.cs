/*
 * Holds one job record: its scalar fields plus links to its documents, reporting jobs, errors,
 * questionnaire executions, user email and user. The constructor sets all four collections to
 * empty HashSets, so callers can add to them straight away without a null check. Clone returns a
 * shallow copy of the record.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class Job:ICloneable
    {
        public Job()
        {
            this.JobDocuments = new HashSet<JobDocument>();
            this.ReportingJobs = new HashSet<ReportingJob>();
            this.JobErrors = new HashSet<JobError>();
            this.QuestionnaireExecutions = new HashSet<QuestionnaireExecution>();
        }

        /// <summary>
        /// MemberwiseClone copies field values only, so a clone shares the same collection
        /// instances and navigation objects as the original, and adding a JobDocument through the
        /// clone also adds it to the original's set.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public decimal Id { get; set; }
        public string Guid { get; set; }
        public string Name { get; set; }
        public long UserId { get; set; }
        public Nullable<decimal> UserEmailId { get; set; }
        public int ActionsMask { get; set; }
        public Nullable<int> Priority { get; set; }
        public Nullable<int> Status { get; set; }
        public string OutputFormats { get; set; }
        public string EmailPath { get; set; }
        public Nullable<System.DateTime> RequestedTime { get; set; }
        public Nullable<System.DateTime> ScheduledTime { get; set; }
        public Nullable<bool> IsUrlOnly { get; set; }
        public Nullable<int> Source { get; set; }
        public Nullable<bool> EmailResults { get; set; }
        public string CallbackUrl { get; set; }
        public Nullable<decimal> Progress { get; set; }
        public string EmailTo { get; set; }
        public string OutputPath { get; set; }
        public Nullable<byte> Type { get; set; }
    
        public virtual ICollection<JobDocument> JobDocuments { get; set; }
        public virtual UserEmail UserEmail { get; set; }
        public virtual ICollection<ReportingJob> ReportingJobs { get; set; }
        public virtual User User { get; set; }
        public virtual ICollection<JobError> JobErrors { get; set; }
        public virtual ICollection<QuestionnaireExecution> QuestionnaireExecutions { get; set; }
    }
}
