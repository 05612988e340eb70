/*
 * Field text alignment. The values follow implicitly from Left 0, so Justify is 3.
 */
namespace Galnoras.Data.Signature
{
    public enum FieldAlignmentType
    {
        Left = 0,
        Center,
        Right,
        Justify
    }
}
