/*
 * Per-user activity summary holding a username, signup and signin dates, a verification value and
 * counts of documents viewed, converted, assembled and printed, plus other created items and space
 * used. Every value except id and username is nullable, and there are no navigation references.
 */
using System;
namespace Galnoras.Data
{
    public class HotUser
    {
        public decimal id { get; set; }

        public string username { get; set; }

        public Nullable<System.DateTime> signupdate { get; set; }

        /// <summary>
        /// Stored as a nullable int rather than a bool, so readers compare numbers.
        /// </summary>
        public Nullable<int> IsVerified { get; set; }

        public Nullable<int> DocumentCount { get; set; }

        public Nullable<int> DocumentsViewed { get; set; }

        public Nullable<int> DocumentsConverted { get; set; }

        public Nullable<int> DocumentsAssembled { get; set; }

        public Nullable<int> DocumentsPrinted { get; set; }

        public Nullable<int> QuestionnairesCreated { get; set; }

        public Nullable<int> EnvelopesCreated { get; set; }

        public Nullable<int> JobCount { get; set; }

        /// <summary>
        /// A long, unlike the int counts, so larger totals fit.
        /// </summary>
        public Nullable<long> SpaceUsed { get; set; }

        public Nullable<System.DateTime> signindate { get; set; }

        public Nullable<int> signincount { get; set; }

        public Nullable<int> EmbeddedDocumentsViewed { get; set; }

        public Nullable<int> SignatureFormsCreated { get; set; }

        public Nullable<int> SignedForms { get; set; }
    }
}
