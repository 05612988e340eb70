/*
 * Load filters as single bits; All, int.MaxValue, contains every one of them.
 */
namespace Aspose.Diagram {
    public enum LoadDataFilterOptions {
        All = int.MaxValue,
        DocumentProperties = 1,
        VBA = 2,
        SolutionXML = 4,
        Font = 8,
        ForegroundPage = 16,
    }
}
