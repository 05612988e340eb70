/*
 * Holds a private nested class that bundles the inputs of one comparison: two arrays of cell
 * groups, layout metrics for each side, and the compare options.
 */
using System.Collections.Generic;
using GalnoRas.Comparison.Options;
internal sealed class ComparisonHelpers
{
    private sealed class ComparisonInputs
    {
        public List<List<CellBase>>[] firstGroups;
        public List<List<CellBase>>[] secondGroups;
        public readonly ILayoutMetrics firstSource;
        public readonly ILayoutMetrics secondSource;
        public readonly CompareOptions options;
        /// <summary>
        /// Copies each argument as given. The two group arrays stay writable fields, while the
        /// sources and options are readonly after construction.
        /// </summary>
        public ComparisonInputs(List<List<CellBase>>[] firstGroups, List<List<CellBase>>[] secondGroups, ILayoutMetrics firstSource, ILayoutMetrics secondSource, CompareOptions options)
        {
            this.secondGroups = secondGroups;
            this.firstGroups = firstGroups;
            this.firstSource = firstSource;
            this.secondSource = secondSource;
            this.options = options;
        }
    }
}
