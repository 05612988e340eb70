using SourceSan;

namespace Aspose.Html.Dom
{
    /// <summary>
    /// Represents ShadowRootMode enumeration.
    /// </summary>
    [JsEnum("ShadowRootMode")]
    [ScriptEnum]
    internal enum ShadowRootMode
    {
        /// <summary>
        /// Open.
        /// </summary>
        Open = 0,

        /// <summary>
        /// Closed.
        /// </summary>
        Closed = 1
    }
}
