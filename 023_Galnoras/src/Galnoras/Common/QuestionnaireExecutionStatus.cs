/*
 * Byte-backed execution states numbered 0 to 6, from Draft to Rejected.
 */
namespace Galnoras.Common
{
    public enum QuestionnaireExecutionStatus : byte
    {
        Draft = 0,

        Submitted = 1,

        Resolved = 2,

        Approving = 3,

        Approved = 4,

        Executed = 5,

        Rejected = 6
    }
}
