/*
 * Lists when scaling applies: always, when the icon is bigger, when it is smaller, or never.
 */
namespace DraneZo.Forms
{
    public enum ScalingReason
    {
        Always,
        IconIsBigger,
        IconIsSmaller,
        Never
    }
}
