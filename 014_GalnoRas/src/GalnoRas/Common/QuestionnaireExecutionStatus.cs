/*
 * Byte-coded execution statuses numbered 0 to 6 in declaration order; Draft is zero, so an unset
 * status reads as Draft.
 */
namespace Galnoras.Common
{
#region QuestionnaireExecutionStatus

    /// <summary>
    /// QuestionnaireExecutionStatus
    /// </summary>
    internal enum QuestionnaireExecutionStatus : byte
    {
        Draft = 0x00,
        Submitted = 0x01,
        Resolved = 0x02,
        Approving = 0x03,
        Approved = 0x04,
        Executed = 0x05,
        Rejected = 0x06
    }

#endregion
}
