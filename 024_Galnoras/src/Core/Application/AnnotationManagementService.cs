/*
 * Keeps the collaborator list of an annotation session and each user's reviewer contacts in line
 * with lists supplied by the caller. Emails are resolved to users through the account management
 * service, which also creates an account when no user has that email. SetCollaborators and
 * SetReviewerContacts both read the stored set first, then add what is missing and remove what was
 * not asked for. No state is kept between calls beyond the injected services and repository.
 */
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
        /// <summary>
        /// Services and repository set once by the constructor; collaborator changes go through
        /// _collaboratorSvc, user lookup and creation through _accountMgmtSvc.
        /// </summary>
        private IAccountManagementService _accountMgmtSvc;
        private IAnnotationSessionService _sessionSvc;
        private IAnnotationCollaboratorService _collaboratorSvc;
        private IReviewerContactRepository _reviewerContactRepository;
        private IUserService _userService;

        /// <summary>
        /// <see cref="AnnotationManagementService" /> constructor
        /// </summary>
        public AnnotationManagementService(
            IAccountManagementService     accountMgmtSvc,
            IAnnotationSessionService     sessionSvc,
            IAnnotationCollaboratorService collaboratorSvc,
            IReviewerContactRepository    reviewerContactRepository,
            IUserService                  userService
            )
        {
            _accountMgmtSvc       = accountMgmtSvc;
            _sessionSvc           = sessionSvc;
            _collaboratorSvc      = collaboratorSvc;
            _reviewerContactRepository = reviewerContactRepository;
            _userService          = userService;
        }

        /// <summary>
        /// Sets collaborators list for annotation session
        /// </summary>
        /// <param name="sessionId">Session id</param>
        /// <param name="emails">List of collaborators</param>
        public bool SetCollaborators(long sessionId, string[] emails) 
        {
            bool success = true;

            // A mutable copy of the current collaborators; entries still in it after the loop were
            // not named in emails and are removed at the end.
            var collaborators = new System.Collections.Generic.List<AnnotationCollaborator>(_collaboratorSvc.GetSessionCollaborators(sessionId));
            AnnotationCollaborator collaborator = null;

            foreach (string email in emails) 
            {
                // An unknown email gets a new account with a random 16-character password and a
                // fixed plan name, and the user is then looked up again; if either step fails,
                // that email counts as a failure and is skipped.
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
                else if ( (collaborator = collaborators.FirstOrDefault( c => c.UserId == user.Id ) ) != null )
                {
                    collaborators.Remove( collaborator );
                    continue;
                }
                
                // `&=` does not short-circuit, so every add is still attempted after an earlier
                // failure. For example, with current collaborators A and B and emails [B, C], B is
                // kept, C is added and A is removed.
                success &= _collaboratorSvc.AddAnnotationCollaborator(sessionId, user.Id, AnnotationReviewerRights.AllAccess) != null;
            }

            success &= _collaboratorSvc.RemoveAnnotationCollaborators(collaborators.ToArray());

            return success;
        }

        /// <summary>
        /// Adds the annotation session collaborator by email.
        /// </summary>
        /// <param name="sessionId">The session identifier.</param>
        /// <param name="email">Collaborator's email record value</param>
        /// <param name="firstName">User's first name.</param>
        /// <param name="lastName">User's last name.</param>
        /// <param name="accessRights">The access rights.</param>
        public AnnotationCollaborator AddCollaborator(
            long sessionId, 
            string email, 
            string firstName, 
            string lastName,
            AnnotationReviewerRights? accessRights = null
            ) 
        {

            // Resolves or creates the user as in SetCollaborators, but throws instead of skipping
            // when no user can be obtained.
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

            // The names are overwritten even when null, and the update result is not checked
            // before the collaborator is added.
            user.FirstName = firstName;
            user.LastName  = lastName;
            _userService.UpdateUser(user);

            var collaborator  = _collaboratorSvc.AddAnnotationCollaborator(sessionId, user.Id, accessRights);
            
            return collaborator;
        }

        /// <summary>
        /// Deletes the annotation reviewer.
        /// </summary>
        /// <param name="sessionId">The session identifier.</param>
        /// <param name="reviewerId">Reviewer id.</param>
        public bool DeleteAnnotationReviewer(long sessionId, decimal reviewerId)
        {
            var collaborators = _collaboratorSvc.GetSessionCollaborators( sessionId );
            // `First` throws if the reviewer is not a collaborator of the session, so this method
            // never returns false for a missing reviewer.
            var collaborator  = collaborators.First( ac => ac.UserId == reviewerId );

            bool success = _collaboratorSvc.RemoveAnnotationCollaborator(collaborator);

            return success;
        }

        /// <summary>
        /// Returns annotation session collaborators
        /// </summary>
        /// <param name="sessionId">Session id</param>
        /// <returns>Collaborators collection</returns>
        public User[] GetRenlevextingUsersInfo(long sessionId) 
        {
            AnnotationCollaborator[] collaborators = _collaboratorSvc.GetSessionCollaborators(sessionId);
            // Calls GetUser once for each collaborator, so the result follows collaborator order
            // and has one entry per collaborator.
            return collaborators.Select( c => GetUserInfo( c ) ).ToArray();
        }

        public AnnotationCollaborator[] GetCollaborators(long sessionId) 
        {
            AnnotationCollaborator[] collaborators = _collaboratorSvc.GetSessionCollaborators(sessionId);
            return collaborators.ToArray();
        }

        private User GetUserInfo(AnnotationCollaborator collaborator) 
        {
            return _accountMgmtSvc.GetUser(collaborator.UserId);
        }

        public ReviewerContact[] GetReviewerContacts(long userId) 
        {
            return _reviewerContactRepository.GetReviewerContacts(userId);
        }

        public void SetReviewerContacts(long userId, ReviewerContact[] reviewerContacts) 
        {
            // Contacts are matched on the (UserId, ReviewerId) pair. For example, old
            // {(1,2),(1,3)} and new {(1,3),(1,4)} add (1,4) and remove (1,2).
            ReviewerContact[] oldReviewerContacts = _reviewerContactRepository.GetReviewerContacts(userId);

            #region add new reviewer contacts
            // This query is deferred and runs during the foreach. It compares against the array
            // fetched above, so the adds do not change which old contacts are chosen for removal.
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
            // A deferred query is passed here, so it is evaluated when Remove enumerates it.
            _reviewerContactRepository.Remove( removeReviewerContacts );
            #endregion
        }
    }
}
