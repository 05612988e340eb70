/*
 * Chooses proportional (0) or anamorphic (1) scaling.
 */
namespace DraneZo.Forms
{
    public enum ScalingMode
    {
        Proportional,
        Anamorphic
    }
}
