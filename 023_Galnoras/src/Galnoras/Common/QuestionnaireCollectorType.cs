/*
 * Questionnaire collector kinds: Embedded 0, Email 1, Link 2.
 */
namespace Galnoras.Common
{
    public enum QuestionnaireCollectorType
    {
        Embedded = 0,

        Email = 1,

        Link = 2
    }
}
