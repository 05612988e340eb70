/*
 * Byte-sized collector status; Active is zero, so an unset status reads as Active.
 */
namespace Galnoras.Common
{
#region QuestionnaireCollectorStatus

    /// <summary>
    /// QuestionnaireCollector status
    /// </summary>
    internal enum QuestionnaireCollectorStatus : byte
    {
        Active = 0x00,
        Closed = 0x01
    }

#endregion
}
