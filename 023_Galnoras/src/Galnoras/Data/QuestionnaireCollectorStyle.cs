/*
 * Holds one Style string for a collector, keyed by CollectorId and linked back through the
 * QuestionnaireCollector reference.
 */
namespace Galnoras.Data
{
    using System;
    
    public class QuestionnaireCollectorStyle
    {
        public decimal Id { get; set; }
        public decimal CollectorId { get; set; }
        public string Guid { get; set; }
        public string Style { get; set; }
        public Nullable<System.DateTime> ModifiedOn { get; set; }
        public virtual QuestionnaireCollector QuestionnaireCollector { get; set; }
    }
}
