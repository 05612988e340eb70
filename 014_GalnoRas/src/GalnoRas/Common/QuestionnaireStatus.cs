/*
 * Byte-sized questionnaire statuses; Undefined takes the top byte value 0xff, apart from the low
 * codes.
 */
namespace Galnoras.Common
{
#region QuestionnaireStatus

    /// <summary>
    /// Questionnaire status
    /// </summary>
    internal enum QuestionnaireStatus : byte
    {
        Draft = 0x00,
        Ready = 0x01,
        Expired = 0x02,
        Undefined = 0xff
    }

#endregion
}
