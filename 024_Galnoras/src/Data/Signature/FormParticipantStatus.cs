/*
 * Participant states starting at 1, so Failed is 3 and default(0) matches no member.
 */
namespace Galnoras.Data.Signature
{
    public enum FormParticipantStatus
    {
        Scheduled = 1,
        Completed,
        Failed
    }
}
