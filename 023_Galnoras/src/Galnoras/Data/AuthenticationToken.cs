/*
 * Links a user to a claimed identifier and records when that token was last used, through plain
 * get/set properties. It uses a decimal Id and does not implement IEntity.
 */
using System;

namespace Galnoras.Data
{
    public class AuthenticationToken
    {
        private decimal _id;
        private long _userId;
        private string _claimedIdentifier;
        /// <summary>
        /// Non-nullable, so a token whose use time was never set reads DateTime.MinValue rather
        /// than null.
        /// </summary>
        private DateTime _lastUsed;
        private User _user;

        public AuthenticationToken()
        {
        }

        public decimal Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public long UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public string ClaimedIdentifier
        {
            get { return _claimedIdentifier; }
            set { _claimedIdentifier = value; }
        }

        public DateTime LastUsed
        {
            get { return _lastUsed; }
            set { _lastUsed = value; }
        }

        public virtual User User
        {
            get { return _user; }
            set { _user = value; }
        }
    }
}
