/*
 * Questionnaire collector kinds coded 0 to 2; Embedded is zero and therefore the default.
 */
namespace Galnoras.Common
{
#region QuestionnaireCollectorType

    /// <summary>
    /// QuestionnaireCollector type
    /// </summary>
    internal enum QuestionnaireCollectorType
    {
        Embedded = 0x00,
        Email = 0x01,
        Link = 0x02
    }

#endregion
}
