/*
 * Form states. Draft is -1, the others run 1 to 3, Scheduled is 99, and 0 is unnamed.
 */
namespace Galnoras.Data.Signature
{
    public enum FormStatus
    {
        Draft = -1,
        Inprogress = 1,
        Completed = 2,
        Archived = 3,
        Scheduled = 99
    }
}
