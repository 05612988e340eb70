/*
 * Preview scope choices 0 to 2, FirstPage first, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum PreviewScopeValue {
        FirstPage,
        NoPreview,
        AllPages,
        Undefined = int.MinValue,
    }
}
