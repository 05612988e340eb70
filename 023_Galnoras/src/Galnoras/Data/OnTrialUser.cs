/*
 * Holds one row of per-user activity figures: a decimal id, a username, sign-up and sign-in times,
 * counts of documents, questionnaires, envelopes, jobs and signature forms, and the space used as
 * a long. It has no behavior and no navigation properties, so it only carries values.
 */
namespace Galnoras.Data
{
    using System;
    
    public class OnTrialUser
    {        
        public decimal id { get; set; }
        public string username { get; set; }
        public Nullable<System.DateTime> signupdate { get; set; }
        public Nullable<System.DateTime> signindate { get; set; }
        /// <summary>
        /// Every count is nullable, so a missing value (null) stays distinct from a real zero.
        /// </summary>
        public Nullable<int> signincount { get; set; }
        public Nullable<int> IsVerified { get; set; }
        public Nullable<int> DocumentCount { get; set; }
        public Nullable<int> DocumentsViewed { get; set; }
        public Nullable<int> EmbeddedDocumentsViewed { get; set; }
        public Nullable<int> DocumentsConverted { get; set; }
        public Nullable<int> DocumentsAssembled { get; set; }
        public Nullable<int> DocumentsPrinted { get; set; }
        public Nullable<int> QuestionnairesCreated { get; set; }
        public Nullable<int> EnvelopesCreated { get; set; }
        public Nullable<int> JobCount { get; set; }
        public Nullable<long> SpaceUsed { get; set; }
        public Nullable<int> SignatureFormsCreated { get; set; }
        public Nullable<int> SignedForms { get; set; }
    }
}
