/*
 * Lists property flags, numbered 0 to 3, with InvalidFlag last.
 */
namespace DraneZo.Facades
{
    public enum PropertyFlag
    {
        ReadOnly,
        Required,
        NoExport,
        InvalidFlag
    }
}
