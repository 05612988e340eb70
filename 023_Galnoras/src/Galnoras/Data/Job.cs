/*
 * Holds one job record: its scalar columns plus references to its user and user email, and child
 * collections of job documents, reporting jobs, errors and questionnaire executions.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    /// <summary>
    /// Represents job entity
    /// </summary>
    public class Job : ICloneable
    {
        /// <summary>
        /// The four collections start as empty sets, so callers can add children to a new job
        /// without null checks.
        /// </summary>
        public Job()
        {
            this.JobDocuments = new HashSet<JobDocument>();
            this.ReportingJobs = new HashSet<ReportingJob>();
            this.JobErrors = new HashSet<JobError>();
            this.QuestionnaireExecutions = new HashSet<QuestionnaireExecution>();
        }

        public decimal Id { get; set; }
        public string Guid { get; set; }
        public string Name { get; set; }
        public long UserId { get; set; }
        public decimal? UserEmailId { get; set; }
        public int ActionsMask { get; set; }
        public int? Priority { get; set; }
        public int? Status { get; set; }
        public string OutputFormats { get; set; }
        public string EmailPath { get; set; }
        public DateTime? RequestedTime { get; set; }
        public DateTime? ScheduledTime { get; set; }
        public bool? IsUrlOnly { get; set; }
        public int? Source { get; set; }
        public bool? EmailResults { get; set; }
        public string CallbackUrl { get; set; }
        public decimal? Progress { get; set; }
        public string EmailTo { get; set; }
        public string OutputPath { get; set; }
        public byte? Type { get; set; }
        public virtual ICollection<JobDocument> JobDocuments { get; set; }
        public virtual UserEmail UserEmail { get; set; }
        public virtual ICollection<ReportingJob> ReportingJobs { get; set; }
        public virtual User User { get; set; }
        public virtual ICollection<JobError> JobErrors { get; set; }
        public virtual ICollection<QuestionnaireExecution> QuestionnaireExecutions { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The clone shares the same collection instances and
        /// the same User and UserEmail objects as the original, so adding a job document through
        /// the clone also changes the original's JobDocuments.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

    }
}
