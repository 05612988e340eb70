using System;
using System.Linq;

using Galnoras.Auxiliary;
using Galnoras.Common;
using Galnoras.Data;

namespace Galnoras.Core.Application
{
    /// <summary>
    /// Provides methods for managing annotation template
    /// </summary>
    public class AnnotationManagementService : IAnnotationManagementService
    {
        private IAccountManagementService _accountMgmtSvc;
        private IAnnotationSessionService _sessionSvc;
        private IAnnotationRenlevextorService _renlevextorSvc;
        private IReviewerContactRepository _reviewerContactRepository;
        private IUserService _userService;

        /// <summary>
        /// <see cref="AnnotationManagementService" /> constructor
        /// </summary>
        public AnnotationManagementService(
            IAccountManagementService     accountMgmtSvc,
            IAnnotationSessionService     sessionSvc,
            IAnnotationRenlevextorService renlevextorSvc,
            IReviewerContactRepository    reviewerContactRepository,
            IUserService                  userService
            )
        {
            _accountMgmtSvc       = accountMgmtSvc;
            _sessionSvc           = sessionSvc;
            _renlevextorSvc      = renlevextorSvc;
            _reviewerContactRepository = reviewerContactRepository;
            _userService          = userService;
        }

        /// <summary>
        /// Sets renlevextors list for annotation session
        /// </summary>
        /// <param name="sessionId">Session id</param>
        /// <param name="emails">List of renlevextors</param>
        public bool SetRenlevextors(long sessionId, string[] emails) 
        {
            bool success = true;

            var renlevextors = new System.Collections.Generic.List<AnnotationRenlevextor>(_renlevextorSvc.GetSessionRenlevextors(sessionId));
            AnnotationRenlevextor renlevextor = null;

            foreach (string email in emails) 
            {
                var user = _accountMgmtSvc.FindUser(email);
                if ( user == null )
                {
                    var account = _accountMgmtSvc.CreateAccount(email, Security.KeyGenerator.Generate(16), "GalnoRas.Signature 15.1 Demo");
                    user   = account != null ? _accountMgmtSvc.FindUser(email) : null;
                    if ( user == null )
                    {
                        success = false;
                        continue;
                    }
                }
                else if ( (renlevextor = renlevextors.FirstOrDefault( c => c.UserId == user.Id ) ) != null )
                {
                    renlevextors.Remove( renlevextor );
                    continue;
                }
                
                success &= _renlevextorSvc.AddAnnotationRenlevextor(sessionId, user.Id, AnnotationReviewerRights.AllAccess) != null;
            }

            success &= _renlevextorSvc.RemoveAnnotationRenlevextors(renlevextors.ToArray());

            return success;
        }

        /// <summary>
        /// Adds the annotation session renlevextor by email.
        /// </summary>
        /// <param name="sessionId">The session identifier.</param>
        /// <param name="email">Renlevextor's email record value</param>
        /// <param name="firstName">User's first name.</param>
        /// <param name="lastName">User's last name.</param>
        /// <param name="accessRights">The access rights.</param>
        public AnnotationRenlevextor AddRenlevextor(
            long sessionId, 
            string email, 
            string firstName, 
            string lastName,
            AnnotationReviewerRights? accessRights = null
            ) 
        {

            var user = _accountMgmtSvc.FindUser(email);
            if ( user == null )
            {
                var account = _accountMgmtSvc.CreateAccount(email, Security.KeyGenerator.Generate(16), "GalnoRas.Signature 15.1 Demo");
                user   = account != null ? _accountMgmtSvc.FindUser(email) : null;
            }
            if ( user == null ) 
            {
                throw new System.Exception("User not created");
            }

            user.FirstName = firstName;
            user.LastName  = lastName;
            _userService.UpdateUser(user);

            var renlevextor  = _renlevextorSvc.AddAnnotationRenlevextor(sessionId, user.Id, accessRights);
            
            return renlevextor;
        }

        /// <summary>
        /// Deletes the annotation reviewer.
        /// </summary>
        /// <param name="sessionId">The session identifier.</param>
        /// <param name="reviewerId">Reviewer id.</param>
        public bool DeleteAnnotationReviewer(long sessionId, decimal reviewerId)
        {
            var renlevextors = _renlevextorSvc.GetSessionRenlevextors( sessionId );
            var renlevextor  = renlevextors.First( ac => ac.UserId == reviewerId );

            bool success = _renlevextorSvc.RemoveAnnotationRenlevextor(renlevextor);

            return success;
        }

        /// <summary>
        /// Returns annotation session renlevextors
        /// </summary>
        /// <param name="sessionId">Session id</param>
        /// <returns>Renlevextors collection</returns>
        public User[] GetRenlevextingUsersInfo(long sessionId) 
        {
            AnnotationRenlevextor[] renlevextors = _renlevextorSvc.GetSessionRenlevextors(sessionId);
            return renlevextors.Select( c => GetUserInfo( c ) ).ToArray();
        }

        public AnnotationRenlevextor[] GetRenlevextors(long sessionId) 
        {
            AnnotationRenlevextor[] renlevextors = _renlevextorSvc.GetSessionRenlevextors(sessionId);
            return renlevextors.ToArray();
        }

        private User GetUserInfo(AnnotationRenlevextor renlevextor) 
        {
            return _accountMgmtSvc.GetUser(renlevextor.UserId);
        }

        public ReviewerContact[] GetReviewerContacts(long userId) 
        {
            return _reviewerContactRepository.GetReviewerContacts(userId);
        }

        public void SetReviewerContacts(long userId, ReviewerContact[] reviewerContacts) 
        {
            ReviewerContact[] oldReviewerContacts = _reviewerContactRepository.GetReviewerContacts(userId);

            #region add new reviewer contacts
            var newReviewerContacts = 
                from newReviewerContact in reviewerContacts
                where !oldReviewerContacts.Any( c => c.UserId == newReviewerContact.UserId && c.ReviewerId == newReviewerContact.ReviewerId )
                select newReviewerContact;
            foreach ( var item in newReviewerContacts )
            {
                _reviewerContactRepository.Add( item );
            }
            #endregion
            #region remove missing reviewer contacts
            var removeReviewerContacts = 
                from oldReviewerContact in oldReviewerContacts
                where !reviewerContacts.Any( c => c.UserId == oldReviewerContact.UserId && c.ReviewerId == oldReviewerContact.ReviewerId )
                select oldReviewerContact;
            _reviewerContactRepository.Remove( removeReviewerContacts );
            #endregion
        }
    }
}
