/*
 * Carries one row of per-user activity figures: sign-up and sign-in dates, a sign-in count, a
 * verification value, document, form and job counts, and storage used. Every property is a plain
 * pass-through to a private field, with no validation, no references to other types and no IEntity
 * implementation. Several public names are lowercase (id, username, signupdate, signindate,
 * signincount) while the rest are PascalCase, so anything that binds by name must use them exactly
 * as spelled.
 */
using System;

namespace Galnoras.Data
{
    public class AccountsStatistic
    {
        private decimal _id;
        private string _userName;
        private DateTime? _signupDate;
        private DateTime? _signinDate;
        private int? _signinCount;
        /// <summary>
        /// Held as int? rather than bool, so any integer or null can be stored; this class gives no
        /// meaning to particular values.
        /// </summary>
        private int? _isVerified;
        /// <summary>
        /// In every counter, null means no value was set, which is distinct from zero.
        /// </summary>
        private int? _documentCount;
        private int? _documentsViewed;
        private int? _embeddedDocumentsViewed;
        private int? _documentsConverted;
        private int? _documentsAssembled;
        private int? _documentsPrinted;
        private int? _questionnairesCreated;
        private int? _envelopesCreated;
        private int? _signatureFormsCreated;
        private int? _signedForms;
        private int? _jobCount;
        /// <summary>
        /// This is the only counter widened to long?, which gives room beyond int's 2,147,483,647
        /// limit; every other count is int?.
        /// </summary>
        private long? _spaceUsed;

        public AccountsStatistic()
        {
        }

        /// <summary>
        /// Exposes _id under the lowercase name id; the field and the property differ only in case.
        /// </summary>
        public decimal id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string username
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public DateTime? signupdate
        {
            get { return _signupDate; }
            set { _signupDate = value; }
        }

        public DateTime? signindate
        {
            get { return _signinDate; }
            set { _signinDate = value; }
        }

        public int? signincount
        {
            get { return _signinCount; }
            set { _signinCount = value; }
        }

        public int? IsVerified
        {
            get { return _isVerified; }
            set { _isVerified = value; }
        }

        public int? DocumentCount
        {
            get { return _documentCount; }
            set { _documentCount = value; }
        }

        public int? DocumentsViewed
        {
            get { return _documentsViewed; }
            set { _documentsViewed = value; }
        }

        public int? EmbeddedDocumentsViewed
        {
            get { return _embeddedDocumentsViewed; }
            set { _embeddedDocumentsViewed = value; }
        }

        public int? DocumentsConverted
        {
            get { return _documentsConverted; }
            set { _documentsConverted = value; }
        }

        public int? DocumentsAssembled
        {
            get { return _documentsAssembled; }
            set { _documentsAssembled = value; }
        }

        public int? DocumentsPrinted
        {
            get { return _documentsPrinted; }
            set { _documentsPrinted = value; }
        }

        public int? QuestionnairesCreated
        {
            get { return _questionnairesCreated; }
            set { _questionnairesCreated = value; }
        }

        public int? EnvelopesCreated
        {
            get { return _envelopesCreated; }
            set { _envelopesCreated = value; }
        }

        public int? SignatureFormsCreated
        {
            get { return _signatureFormsCreated; }
            set { _signatureFormsCreated = value; }
        }

        public int? SignedForms
        {
            get { return _signedForms; }
            set { _signedForms = value; }
        }

        public int? JobCount
        {
            get { return _jobCount; }
            set { _jobCount = value; }
        }

        public long? SpaceUsed
        {
            get { return _spaceUsed; }
            set { _spaceUsed = value; }
        }
    }
}
