/*
 * Override modes: Override 0, then Rename 1, Break 2 and Skip 3.
 */
namespace Galnoras.Common
{
    public enum OverrideMode
    {
        Override = 0,

        Rename,

        Break,

        Skip
    }
}
