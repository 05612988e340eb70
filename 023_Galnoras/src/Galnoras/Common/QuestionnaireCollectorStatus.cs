/*
 * Byte-backed collector state: Active 0 or Closed 1.
 */
namespace Galnoras.Common
{
    public enum QuestionnaireCollectorStatus : byte
    {
        Active = 0,

        Closed = 1
    }
}
