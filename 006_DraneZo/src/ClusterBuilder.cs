/// <summary>
/// Splits a band's segments, in the order band.eool holds them, into consecutive groups, and turns
/// each group into a Block that is added with band.AddWave. A segment joins the open group when its
/// vertical range overlaps enough with the range of any one member. Each range runs from Top to
/// Bottom plus HeightFactor times the segment's __n075407b7edde781406566adf value. When no member
/// overlaps enough, the open group is closed and a new one begins. The band's Waves list is
/// replaced first, and the work runs between band.__n8e39cdcc82aa096626478a15 and
/// band.__n5ae209c5efdc1a29f49b5556.
/// </summary>
internal sealed class ClusterBuilder : MemberAccessor
{
    /// <summary>
    /// This is public and static, so a change alters the extended ranges of every later grouping.
    /// </summary>
    public static double HeightFactor;
    static ClusterBuilder() {
        HeightFactor = 0.2;
    }
    public ClusterBuilder()
    {
        ResetState(this);
    }
    protected static void ResetState(ClusterBuilder builder)
    {
    }
    public static void GroupNearbyItems(PriceBand band)
    {
        band.Waves = new ElementList3<object>();

        band.__n8e39cdcc82aa096626478a15();

        ElementList3<object> group = new ElementList3<object>();
        SegmentNode current;
        SegmentNode member;
        bool startNew = false;
        double distance = 0;

        SegmentNode previous = null;

        int index;
        for (index = 0; index < band.eool.eviz; index++)
        {
            current = (SegmentNode)band.eool[index];
            if (previous != null)
            {
                startNew = true;

                for (int memberIndex = 0; memberIndex < group.eviz; memberIndex++)
                {
                    member = (SegmentNode)group[memberIndex];
                    distance = RangeNode3.OverlapPercent(current.Top, current.Bottom + current.__n075407b7edde781406566adf() * HeightFactor, member.Top, member.Bottom + member.__n075407b7edde781406566adf() * HeightFactor);

                    // When one size value is more than 1.3 times the other, an overlap above 17
                    // joins the group; otherwise the overlap must be above 35. Sizes 10 and 14
                    // give 1.4, so the 17 limit applies; sizes 10 and 12 give 1.2, so 35 applies.
                    if (member.__n075407b7edde781406566adf() / current.__n075407b7edde781406566adf() > 1.3 || current.__n075407b7edde781406566adf() / member.__n075407b7edde781406566adf() > 1.3)
                    {
                        if (distance > 17)
                        {
                            startNew = false;
                            break;
                        }
                        else if (current.OverlapPercentY(member) > 90)
                        {
                            // Breaks with startNew still true, so a near-total Y overlap with a
                            // differently sized member forces a new group without checking the
                            // remaining members.
                            break;
                        }
                    }
                    else if (distance > 35)
                    {
                        startNew = false;
                        break;
                    }
                }

                if (startNew)
                {
                    NodeBase3.eoon(group);
                    band.AddWave(new Block(band, group));
                    group = new ElementList3<object>();
                }
            }
            group.Add(current);

            previous = current;
        }
        // Flushes the last open group, which is empty only when the band has no segments.
        if (group.eviz > 0)
        {
            NodeBase3.eoon(group);
            band.AddWave(new Block(band, group));
        }
        band.__n5ae209c5efdc1a29f49b5556();
    }
}
