/// <summary>
/// Sets a cluster's Width2 and lowers its Floor according to its items: ApplyLayout gives one item
/// or none the default width and a drop of a fifth of the height unless the width is fixed, and for
/// several items derives both from the tightest gap between consecutive items.
/// </summary>
internal sealed class ScaleLayout : DynamicMemberBase {
    public ScaleLayout() {
        InitializeLayout(this);
    }

    protected static void InitializeLayout(ScaleLayout layout) {
    }

    public static void LayoutMultipleRuns(Cluster cluster) {
        LabelGroup item;
        double gap, previousBottom;
        double height = cluster.GetFirstItem().Height();
        gap = cluster.Height();
        previousBottom = cluster.GetFirstItem().Bottom;
        int index = 0;
        DynamicArray<object> items = cluster.Items;
        while (index < items.Count) {
            int current;
            LabelGroup next = (LabelGroup)items[index];
            current = index++;
            item = next;
            // Item 0 only seeds previousBottom; item 1 always sets the gap, and later items
            // replace it only when they overlap the previous item by less than the current gap;
            // previousBottom moves to each item's Bottom.
            if (current != 0) {
                if (current == 1) {
                    gap = previousBottom - item.Top;
                    height = item.Height();
                }
                else if (previousBottom - item.Top < gap && previousBottom > item.Top) {
                    gap = previousBottom - item.Top;
                    height = item.Height();
                }

                previousBottom = item.Bottom;
            }
        }

        // For example height 20 and gap 5 give Width2 (20 + 5) * 10 / 20 = 12.5 and lower Floor by
        // 5.
        cluster.Width2 = (height + gap) * 10d / height;
        cluster.Floor -= gap;
    }

    public static void LayoutSingleRun(Cluster cluster) {
        if (!cluster.IsFixedWidth) {
            cluster.Width2 = Cluster.DefaultWidth;
            // For example a cluster of height 50 has its Floor lowered by 10.
            cluster.Floor -= cluster.Height() * 0.2;
        }
    }

    public static void ApplyLayout(Cluster cluster) {
        if (cluster.Items.Count > 1) {
            LayoutMultipleRuns(cluster);
            return;
        }
        LayoutSingleRun(cluster);
    }
}
