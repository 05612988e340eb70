/*
 * Data source record with an XML path and content, an optional owning user and questionnaire, and
 * the job and questionnaire-execution sets that refer to it.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class DataSource : ICloneable
    {
        public DataSource()
        {
            this.JobDataSource = new HashSet<JobDocumentDataSource>();
            this.QuestionnaireExecutions = new HashSet<QuestionnaireExecution>();
        }

        /// <summary>
        /// Shallow copy via MemberwiseClone: the clone shares the original's collection and
        /// navigation objects, so adding to one's set changes both.
        /// </summary>
        public object Clone()
        {
           return this.MemberwiseClone();
        }

        public decimal Id { get; set; }
        public string XmlPath { get; set; }
        public string Name { get; set; }
        public string XmlContent { get; set; }
        public Nullable<long> UserId { get; set; }
        public Nullable<decimal> QuestionnaireId { get; set; }

        public virtual ICollection<JobDocumentDataSource> JobDataSource { get; set; }
        public virtual User User { get; set; }
        public virtual ICollection<QuestionnaireExecution> QuestionnaireExecutions { get; set; }
        public virtual Questionnaire Questionnaire { get; set; }
    }
}
