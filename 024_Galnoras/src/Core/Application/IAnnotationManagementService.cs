/*
 * Declares collaboration operations on an annotation session, keyed by its long session id:
 * setting or adding collaborators, deleting a reviewer, and listing users and collaborators;
 * reviewer contacts are read and set per user id instead.
 */
using Galnoras.Data;

namespace Galnoras.Core.Application
{
    public interface IAnnotationManagementService
    {
        bool SetCollaborators(long sessionId, string[] emails);

        AnnotationCollaborator AddCollaborator(long sessionId, string  email, string firstName, string lastName, Common.AnnotationReviewerRights? accessRights = null);
        
        bool DeleteAnnotationReviewer(long sessionId, decimal reviewerId);

        User[] GetRenlevextingUsersInfo(long sessionId);

        AnnotationCollaborator[] GetCollaborators(long sessionId);

        ReviewerContact[] GetReviewerContacts(long userId);

        void SetReviewerContacts(long userId, ReviewerContact[] reviewerContacts);
    }
}
