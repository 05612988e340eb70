/*
 * Byte-backed questionnaire states; Undefined sits at 255, apart from Draft, Ready and Expired.
 */
namespace Galnoras.Common
{
    public enum QuestionnaireStatus : byte
    {
        Draft = 0,

        Ready = 1,

        Expired = 2,

        Undefined = 255
    }
}
