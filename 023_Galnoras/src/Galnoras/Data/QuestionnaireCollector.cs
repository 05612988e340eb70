/*
 * Represents one collector belonging to a questionnaire: the questionnaire's id and reference, a
 * required Type byte, an optional Status, a password string and a modification time. Its
 * executions and styles live in sets the constructor creates empty, so they are not null after
 * construction unless reassigned.
 */
namespace Galnoras.Data
{
    using System;
    using System.Collections.Generic;
    
    public class QuestionnaireCollector
    {
        public QuestionnaireCollector()
        {
            this.QuestionnaireExecutions = new HashSet<QuestionnaireExecution>();
            this.QuestionnaireCollectorStyles = new HashSet<QuestionnaireCollectorStyle>();
        }
        public decimal Id { get; set; }
        public decimal QuestionnaireId { get; set; }
        public string Guid { get; set; }
        public byte Type { get; set; }
        public Nullable<byte> Status { get; set; }
        public string Password { get; set; }
        public Nullable<System.DateTime> ModifiedOn { get; set; }
        public virtual ICollection<QuestionnaireExecution> QuestionnaireExecutions { get; set; }
        public virtual Questionnaire Questionnaire { get; set; }
        public virtual ICollection<QuestionnaireCollectorStyle> QuestionnaireCollectorStyles { get; set; }
    }
}
