/*
 * Flat record of one subscription's account and usage data: trial and verification flags, sign-up
 * and sign-in dates, counts of documents and actions, space used and billing details. It has no
 * navigation properties. Apart from Id, IsOnTrial and the strings, every member is nullable, so
 * readers must handle missing values.
 */
using System;

namespace Galnoras.Data
{
    public class Subscription
    {
        public Subscription()
        {
        }
    
        public long Id { get; set; }
        public bool IsOnTrial { get; set; }
        public string UserName { get; set; }
        public string Description { get; set; }
        public Nullable<int> MaxUsers { get; set; }
        /// <summary>
        /// These three names are lowercase, unlike the others, so any mapping or query that refers
        /// to them by name must use this casing.
        /// </summary>
        public Nullable<System.DateTime> signupdate { get; set; }
        public Nullable<System.DateTime> signindate { get; set; }
        public Nullable<int> signincount { get; set; }
        /// <summary>
        /// IsVerified is a nullable int rather than a bool, so it can hold null and values other
        /// than 0 and 1.
        /// </summary>
        public Nullable<int> IsVerified { get; set; }
        public Nullable<int> DocumentTokensUsed { get; set; }
        public Nullable<int> DocumentCount { get; set; }
        public Nullable<int> DocumentsViewed { get; set; }
        public Nullable<int> EmbeddedDocumentsViewed { get; set; }
        public Nullable<int> DocumentsConverted { get; set; }
        public Nullable<int> DocumentsAssembled { get; set; }
        public Nullable<int> DocumentsPrinted { get; set; }
        public Nullable<int> QuestionnairesCreated { get; set; }
        public Nullable<int> EnvelopesCreated { get; set; }
        public Nullable<int> JobCount { get; set; }
        /// <summary>
        /// SpaceUsed is a long, so it can go past the int range used by the counts.
        /// </summary>
        public Nullable<long> SpaceUsed { get; set; }
        public Nullable<System.DateTime> SubscribedOn { get; set; }
        public Nullable<System.DateTime> BilledOn { get; set; }
        public Nullable<double> BilledAmount { get; set; }
        public Nullable<int> SignatureFormsCreated { get; set; }
    }
}
