/*
 * Declares a type whose position is adjusted from the given position settings.
 */
namespace DraneZo.Tagged
{
    public interface IAdjustPosition
    {
        void AdjustPosition(PositionSettings positionSettings);
    }
}
