/*
 * Builds groups once with RegionGrouper, then repeats a merge step and a regroup step, each with a
 * fresh grouper over the latest row, until neither reports a change, and returns the final row.
 */
namespace Project.Extracters.DocumentStructureProvider.dietime
{
    internal sealed partial class GroupingPass
    {
        public static LayoutRow Simplify(LayoutRow row)
        {
            LayoutRow result = null;
            RegionGrouper grouper = new RegionGrouper(row);
            grouper.BuildGroups(false, out result);
            bool changed;
            do
            {
                changed = false;
                grouper = new RegionGrouper(result);
                changed |= grouper.MergeAll(out result);

                grouper = new RegionGrouper(result);
                changed |= grouper.GroupEverything(out result);
            }
            while (changed);
            return result;
        }
    }
}
