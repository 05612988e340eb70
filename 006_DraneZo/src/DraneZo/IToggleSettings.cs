/*
 * Reports visibility, enabled state and a float opacity value.
 */
namespace DraneZo
{
    internal interface IToggleSettings
    {
        bool IsVisible();
        bool IsEnabled();
        float GetOpacity();
    }
}
