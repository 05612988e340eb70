/*
 * Join record pairing one document with one questionnaire. IsDefault is nullable, so null, true
 * and false are three distinct states.
 */
using System;

namespace Galnoras.Data
{
    public class DocumentQuestionnaire
    {
        public decimal DocumentId { get; set; }
        public decimal QuestionnaireId { get; set; }
        public Nullable<bool> IsDefault { get; set; }

        public virtual Document Document { get; set; }
        public virtual Questionnaire Questionnaire { get; set; }

    }
}
