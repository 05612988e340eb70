/*
 * Describes a questionnaire owned by a user, optionally tied to one document, with its own data
 * sources, document links and collectors. The constructor fills the three collections with empty
 * sets, so callers can add to them at once without null checks, while the single Document and User
 * references start null.
 */
namespace Galnoras.Data
{
    using System;
    using System.Collections.Generic;
    
    public class Questionnaire
    {
        public Questionnaire()
        {
            this.DataSources = new HashSet<DataSource>();
            this.DocumentQuestionnaires = new HashSet<DocumentQuestionnaire>();
            this.QuestionnaireCollectors = new HashSet<QuestionnaireCollector>();
        }
        public decimal Id { get; set; }
        public long UserId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// DocumentId is nullable, so a questionnaire can exist without any document id set.
        /// </summary>
        public Nullable<decimal> DocumentId { get; set; }
        public string Guid { get; set; }
        public string Password { get; set; }
        public Nullable<int> AssignedQuestions { get; set; }
        public Nullable<int> TotalQuestions { get; set; }
        public Nullable<byte> Status { get; set; }
        public Nullable<System.DateTime> ModifiedOn { get; set; }
        public Nullable<System.DateTime> ExpiresOn { get; set; }
        public string Emails { get; set; }
        public string Folder { get; set; }
        public string OutputFormat { get; set; }
        /// <summary>
        /// OpenOnCompletion is a plain bool, so unlike most fields here it is never null and
        /// defaults to false.
        /// </summary>
        public bool OpenOnCompletion { get; set; }
        public Nullable<int> AllowedOperations { get; set; }
        public virtual ICollection<DataSource> DataSources { get; set; }
        public virtual ICollection<DocumentQuestionnaire> DocumentQuestionnaires { get; set; }
        public virtual Document Document { get; set; }
        public virtual ICollection<QuestionnaireCollector> QuestionnaireCollectors { get; set; }
        public virtual User User { get; set; }
    }
}
