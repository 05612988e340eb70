/*
 * Resolves numeric ids and names for shapes and sends a LayoutMetrics2 value to a shape found
 * through a shared context. The constructor fills ids with one of two numeric ranges, chosen by
 * the version, and always fills namesToIds with names for the newer range. A caller sets the
 * context with SetDocument, turns a name into an id with ContainsName and GetIdByName, then calls
 * ApplyCellValue, whose switch picks an ApplyCell handler from the id's offset. Each handler finds
 * the shape with FindShape, writes a fixed slot number into the metrics' Bottom and passes a clone
 * to one shape collection, while GetCellName and GetLegacyCellName map ids back to names.
 */
using Aspose.Diagram;
using System;
using System.Collections;

/// <summary>
/// Every instance builds its own tables in the constructor, so two binders created with different
/// versions answer ContainsId differently while sharing the same name strings and handlers.
/// </summary>
internal sealed class CellFormulaBinder
{
    /// <summary>
    /// Source of the shape, page or master that FindShape searches. It stays null until SetDocument
    /// is called, and while it is null every ApplyCell handler finds no shape and returns without
    /// touching metrics.
    /// </summary>
    private ConversionContext context;

    /// <summary>
    /// Set of ids accepted for this binder's version. Only the keys matter: every value is
    /// string.Empty, and ContainsId is the only reader in this class.
    /// </summary>
    private Hashtable ids;

    /// <summary>
    /// Name-to-id map filled by AddNames. Keys are the strings StringTable.GetString2 returns, and
    /// values are boxed ints from the newer range that GetIdByName unboxes.
    /// </summary>
    private Hashtable namesToIds;

    private int version;

    /// <summary>
    /// Builds both tables at once, so a binder is ready for lookups as soon as it exists; the
    /// context is not set here and stays null until SetDocument. Version 5 or lower gets the legacy
    /// ids starting at 24576, and anything higher gets the range starting at 1610612736. For
    /// example, i = 5 selects AddLegacyIds and i = 6 selects AddIds.
    /// </summary>
    public CellFormulaBinder(int i)
    {
        ids = new Hashtable();
        namesToIds = new Hashtable();
        version = i;
        if (i <= 5)
        {
            AddLegacyIds();
        }
        else
        {
            AddIds();
        }
        // Runs for every version, so names always map to the newer ids. With a binder built for
        // version 5 or lower, GetIdByName can return an id that ContainsId reports as absent: the
        // first registered name gives 1610612736, while ids holds 24576.
        AddNames();
    }

    /// <summary>
    /// Fills ids with the legacy range. Each id is 24576 plus an offset, and the same offset is the
    /// suffix of the GetName method that GetLegacyCellName calls for it. For example, 24590 = 24576
    /// + 14 pairs with GetName14. Hashtable.Add throws ArgumentException on a key already present,
    /// so adding an id twice here would make the constructor fail.
    /// </summary>
    private void AddLegacyIds()
    {
        ids.Add(24576, string.Empty);
        ids.Add(24577, string.Empty);
        ids.Add(24578, string.Empty);
        ids.Add(24579, string.Empty);
        ids.Add(24580, string.Empty);
        ids.Add(24581, string.Empty);
        ids.Add(24582, string.Empty);
        ids.Add(24583, string.Empty);
        ids.Add(24584, string.Empty);
        ids.Add(24585, string.Empty);
        ids.Add(24586, string.Empty);
        ids.Add(24587, string.Empty);
        ids.Add(24588, string.Empty);
        ids.Add(24589, string.Empty);
        ids.Add(24590, string.Empty);
        ids.Add(24591, string.Empty);
        ids.Add(24592, string.Empty);
        ids.Add(24593, string.Empty);
        ids.Add(24594, string.Empty);
        ids.Add(24595, string.Empty);
        ids.Add(24596, string.Empty);
        ids.Add(24597, string.Empty);
        ids.Add(24598, string.Empty);
        ids.Add(24599, string.Empty);
        ids.Add(24600, string.Empty);
        ids.Add(24601, string.Empty);
        ids.Add(24602, string.Empty);
        ids.Add(24603, string.Empty);
        ids.Add(24604, string.Empty);
        ids.Add(24605, string.Empty);
        ids.Add(24606, string.Empty);
        ids.Add(24607, string.Empty);
        ids.Add(24608, string.Empty);
        ids.Add(24609, string.Empty);
        ids.Add(24610, string.Empty);
        ids.Add(24611, string.Empty);
        // The run jumps from 24611 to 24614 and later from 24617 to 24621, so offsets 36, 37 and
        // 42 to 44 are not in the legacy set.
        ids.Add(24614, string.Empty);
        ids.Add(24615, string.Empty);
        ids.Add(24616, string.Empty);
        ids.Add(24617, string.Empty);
        ids.Add(24621, string.Empty);
        ids.Add(24622, string.Empty);
        ids.Add(24623, string.Empty);
        ids.Add(24624, string.Empty);
        ids.Add(24625, string.Empty);
        ids.Add(24626, string.Empty);
        ids.Add(24627, string.Empty);
        ids.Add(24628, string.Empty);
        ids.Add(24629, string.Empty);
        ids.Add(24630, string.Empty);
        ids.Add(24631, string.Empty);
        ids.Add(24632, string.Empty);
        ids.Add(24633, string.Empty);
        ids.Add(24634, string.Empty);
        ids.Add(24635, string.Empty);
        ids.Add(24636, string.Empty);
        ids.Add(24637, string.Empty);
        ids.Add(24638, string.Empty);
        ids.Add(24639, string.Empty);
        ids.Add(24640, string.Empty);
        ids.Add(24641, string.Empty);
        ids.Add(24642, string.Empty);
        ids.Add(24643, string.Empty);
        ids.Add(24644, string.Empty);
        ids.Add(24645, string.Empty);
        ids.Add(24646, string.Empty);
        ids.Add(24647, string.Empty);
        ids.Add(24648, string.Empty);
        ids.Add(24649, string.Empty);
        ids.Add(24650, string.Empty);
        ids.Add(24651, string.Empty);
        ids.Add(24652, string.Empty);
        ids.Add(24653, string.Empty);
        ids.Add(24654, string.Empty);
        ids.Add(24655, string.Empty);
        // From here the ids are not in ascending order (24659 comes before 24658 and 24657). Order
        // does not matter, because a Hashtable keeps no insertion order and ContainsId only tests
        // membership.
        ids.Add(24659, string.Empty);
        ids.Add(24660, string.Empty);
        ids.Add(24661, string.Empty);
        ids.Add(24662, string.Empty);
        ids.Add(24658, string.Empty);
        ids.Add(24657, string.Empty);
        ids.Add(24669, string.Empty);
        ids.Add(24670, string.Empty);
        ids.Add(24663, string.Empty);
        ids.Add(24664, string.Empty);
        ids.Add(24665, string.Empty);
        ids.Add(24666, string.Empty);
        ids.Add(24667, string.Empty);
        ids.Add(24668, string.Empty);
        ids.Add(24676, string.Empty);
        ids.Add(24675, string.Empty);
        ids.Add(24677, string.Empty);
        ids.Add(24678, string.Empty);
        ids.Add(24679, string.Empty);
        // The last entries are sparse. 24695, 24728 and 24768 are offsets 119, 152 and 192, the
        // same offsets that GetLegacyCellName names through GetName119, GetName152 and GetName192.
        ids.Add(24695, string.Empty);
        ids.Add(24728, string.Empty);
        ids.Add(24768, string.Empty);
        ids.Add(24709, string.Empty);
        ids.Add(24830, string.Empty);
        ids.Add(24791, string.Empty);
        ids.Add(24792, string.Empty);
        ids.Add(24793, string.Empty);
        ids.Add(24821, string.Empty);
    }

    /// <summary>
    /// Fills ids with the newer range; each id is 1610612736 plus an offset. For example,
    /// 1610612750 is offset 14, the same offset as legacy 24590. The list holds the same ids, in
    /// the same order, as the values AddNames registers. As in AddLegacyIds, a duplicate key makes
    /// Hashtable.Add throw and aborts construction.
    /// </summary>
    private void AddIds()
    {
        ids.Add(1610612736, string.Empty);
        ids.Add(1610612737, string.Empty);
        ids.Add(1610612738, string.Empty);
        ids.Add(1610612739, string.Empty);
        ids.Add(1610612740, string.Empty);
        ids.Add(1610612741, string.Empty);
        ids.Add(1610612742, string.Empty);
        ids.Add(1610612743, string.Empty);
        ids.Add(1610612744, string.Empty);
        ids.Add(1610612745, string.Empty);
        // The run skips from 1610612745 to 1610612750; offsets 10 to 13 (1610612746 to 1610612749)
        // are added further down, after 1610612961.
        ids.Add(1610612750, string.Empty);
        ids.Add(1610612751, string.Empty);
        ids.Add(1610612752, string.Empty);
        ids.Add(1610612784, string.Empty);
        ids.Add(1610612783, string.Empty);
        ids.Add(1610612781, string.Empty);
        ids.Add(1610612782, string.Empty);
        ids.Add(1610612834, string.Empty);
        ids.Add(1610612889, string.Empty);
        ids.Add(1610612941, string.Empty);
        ids.Add(1610612753, string.Empty);
        ids.Add(1610612754, string.Empty);
        ids.Add(1610612755, string.Empty);
        ids.Add(1610612756, string.Empty);
        ids.Add(1610612757, string.Empty);
        ids.Add(1610612758, string.Empty);
        ids.Add(1610612942, string.Empty);
        ids.Add(1610612943, string.Empty);
        ids.Add(1610612944, string.Empty);
        ids.Add(1610612945, string.Empty);
        ids.Add(1610612957, string.Empty);
        ids.Add(1610612958, string.Empty);
        ids.Add(1610612959, string.Empty);
        ids.Add(1610612960, string.Empty);
        ids.Add(1610612961, string.Empty);
        // These four ids, offsets 10 to 13, belong to ApplyCell10 to ApplyCell13, which pass their
        // metrics to afpq().agkp.
        ids.Add(1610612746, string.Empty);
        ids.Add(1610612747, string.Empty);
        ids.Add(1610612748, string.Empty);
        ids.Add(1610612749, string.Empty);
        ids.Add(1610612811, string.Empty);
        ids.Add(1610612812, string.Empty);
        ids.Add(1610612813, string.Empty);
        ids.Add(1610612814, string.Empty);
        ids.Add(1610612815, string.Empty);
        ids.Add(1610612991, string.Empty);
        ids.Add(1610612854, string.Empty);
        ids.Add(1610612938, string.Empty);
        ids.Add(1610612939, string.Empty);
        ids.Add(1610612940, string.Empty);
        ids.Add(1610612927, string.Empty);
        ids.Add(1610612774, string.Empty);
        ids.Add(1610612775, string.Empty);
        ids.Add(1610612776, string.Empty);
        ids.Add(1610612777, string.Empty);
        ids.Add(1610612819, string.Empty);
        ids.Add(1610612820, string.Empty);
        ids.Add(1610612821, string.Empty);
        ids.Add(1610612822, string.Empty);
        ids.Add(1610612818, string.Empty);
        ids.Add(1610612817, string.Empty);
        ids.Add(1610612829, string.Empty);
        ids.Add(1610612830, string.Empty);
        ids.Add(1610612868, string.Empty);
        ids.Add(1610612962, string.Empty);
        ids.Add(1610612982, string.Empty);
        ids.Add(1610612983, string.Empty);
        ids.Add(1610612984, string.Empty);
        ids.Add(1610612995, string.Empty);
        ids.Add(1610612788, string.Empty);
        ids.Add(1610612789, string.Empty);
        ids.Add(1610612786, string.Empty);
        ids.Add(1610612787, string.Empty);
        ids.Add(1610612785, string.Empty);
        ids.Add(1610612790, string.Empty);
        ids.Add(1610612890, string.Empty);
        ids.Add(1610612894, string.Empty);
        ids.Add(1610612946, string.Empty);
        ids.Add(1610612765, string.Empty);
        ids.Add(1610612766, string.Empty);
        ids.Add(1610612767, string.Empty);
        ids.Add(1610612768, string.Empty);
        ids.Add(1610612769, string.Empty);
        ids.Add(1610612770, string.Empty);
        ids.Add(1610612771, string.Empty);
        ids.Add(1610612759, string.Empty);
        ids.Add(1610612760, string.Empty);
        ids.Add(1610612761, string.Empty);
        ids.Add(1610612762, string.Empty);
        ids.Add(1610612763, string.Empty);
        ids.Add(1610612764, string.Empty);
        ids.Add(1610612791, string.Empty);
        ids.Add(1610612792, string.Empty);
        ids.Add(1610612793, string.Empty);
        ids.Add(1610612794, string.Empty);
        ids.Add(1610612795, string.Empty);
        ids.Add(1610612796, string.Empty);
        ids.Add(1610612797, string.Empty);
        ids.Add(1610612798, string.Empty);
        ids.Add(1610612799, string.Empty);
        ids.Add(1610612800, string.Empty);
        ids.Add(1610612801, string.Empty);
        ids.Add(1610612802, string.Empty);
        ids.Add(1610612803, string.Empty);
        ids.Add(1610612804, string.Empty);
        ids.Add(1610612805, string.Empty);
        ids.Add(1610612806, string.Empty);
        ids.Add(1610612807, string.Empty);
        ids.Add(1610612808, string.Empty);
        ids.Add(1610612809, string.Empty);
        ids.Add(1610612810, string.Empty);
        ids.Add(1610612852, string.Empty);
        ids.Add(1610612853, string.Empty);
        ids.Add(1610612823, string.Empty);
        ids.Add(1610612824, string.Empty);
        ids.Add(1610612825, string.Empty);
        ids.Add(1610612826, string.Empty);
        ids.Add(1610612827, string.Empty);
        ids.Add(1610612828, string.Empty);
        ids.Add(1610612836, string.Empty);
        ids.Add(1610612835, string.Empty);
        ids.Add(1610612837, string.Empty);
        ids.Add(1610612838, string.Empty);
        ids.Add(1610612839, string.Empty);
        ids.Add(1610612855, string.Empty);
        ids.Add(1610612888, string.Empty);
        ids.Add(1610612928, string.Empty);
        ids.Add(1610612869, string.Empty);
        ids.Add(1610612990, string.Empty);
        ids.Add(1610612951, string.Empty);
        ids.Add(1610612952, string.Empty);
        ids.Add(1610612953, string.Empty);
        ids.Add(1610612981, string.Empty);
        ids.Add(1610612840, string.Empty);
        ids.Add(1610612841, string.Empty);
        ids.Add(1610612844, string.Empty);
        ids.Add(1610612845, string.Empty);
        ids.Add(1610612846, string.Empty);
        ids.Add(1610612847, string.Empty);
        ids.Add(1610612848, string.Empty);
        ids.Add(1610612849, string.Empty);
        ids.Add(1610612850, string.Empty);
        ids.Add(1610612851, string.Empty);
        ids.Add(1610612870, string.Empty);
        ids.Add(1610612934, string.Empty);
        ids.Add(1610612963, string.Empty);
        ids.Add(1610612964, string.Empty);
        ids.Add(1610612871, string.Empty);
        ids.Add(1610612929, string.Empty);
        ids.Add(1610612968, string.Empty);
        ids.Add(1610612872, string.Empty);
        ids.Add(1610612873, string.Empty);
        ids.Add(1610612874, string.Empty);
        ids.Add(1610612875, string.Empty);
        ids.Add(1610612876, string.Empty);
        ids.Add(1610612877, string.Empty);
        ids.Add(1610612878, string.Empty);
        ids.Add(1610612881, string.Empty);
        ids.Add(1610612882, string.Empty);
        ids.Add(1610612883, string.Empty);
        ids.Add(1610612884, string.Empty);
        ids.Add(1610612885, string.Empty);
        ids.Add(1610612935, string.Empty);
        ids.Add(1610612895, string.Empty);
        ids.Add(1610612896, string.Empty);
        ids.Add(1610612897, string.Empty);
        ids.Add(1610612898, string.Empty);
        ids.Add(1610612899, string.Empty);
        ids.Add(1610612900, string.Empty);
        ids.Add(1610612902, string.Empty);
        ids.Add(1610612903, string.Empty);
        ids.Add(1610612904, string.Empty);
        ids.Add(1610612932, string.Empty);
        ids.Add(1610612933, string.Empty);
        ids.Add(1610612949, string.Empty);
        ids.Add(1610612901, string.Empty);
        ids.Add(1610612950, string.Empty);
        ids.Add(1610612955, string.Empty);
        ids.Add(1610612956, string.Empty);
        ids.Add(1610612992, string.Empty);
        ids.Add(1610612993, string.Empty);
        ids.Add(1610612906, string.Empty);
        ids.Add(1610612907, string.Empty);
        ids.Add(1610612908, string.Empty);
        ids.Add(1610612909, string.Empty);
        ids.Add(1610612994, string.Empty);
        ids.Add(1610612910, string.Empty);
        ids.Add(1610612911, string.Empty);
        ids.Add(1610612912, string.Empty);
        ids.Add(1610612913, string.Empty);
        ids.Add(1610612914, string.Empty);
        ids.Add(1610612915, string.Empty);
        ids.Add(1610612930, string.Empty);
        ids.Add(1610612931, string.Empty);
        ids.Add(1610612916, string.Empty);
        ids.Add(1610612917, string.Empty);
        ids.Add(1610612918, string.Empty);
        ids.Add(1610612919, string.Empty);
        ids.Add(1610612920, string.Empty);
        ids.Add(1610612921, string.Empty);
        ids.Add(1610612922, string.Empty);
        ids.Add(1610612923, string.Empty);
        ids.Add(1610612924, string.Empty);
        ids.Add(1610612925, string.Empty);
        ids.Add(1610612936, string.Empty);
        ids.Add(1610612937, string.Empty);
        ids.Add(1610612947, string.Empty);
        ids.Add(1610612948, string.Empty);
        ids.Add(1610612954, string.Empty);
        ids.Add(1610612969, string.Empty);
        ids.Add(1610612970, string.Empty);
        ids.Add(1610612971, string.Empty);
        ids.Add(1610612972, string.Empty);
        ids.Add(1610612973, string.Empty);
        ids.Add(1610612974, string.Empty);
        ids.Add(1610612975, string.Empty);
        ids.Add(1610612976, string.Empty);
        ids.Add(1610612977, string.Empty);
        ids.Add(1610612978, string.Empty);
        ids.Add(1610612979, string.Empty);
        ids.Add(1610612980, string.Empty);
        ids.Add(1610612985, string.Empty);
        ids.Add(1610612986, string.Empty);
        ids.Add(1610612987, string.Empty);
    }

    /// <summary>
    /// Registers one name per newer-range id, entry for entry in the same order as AddIds, so each
    /// registered name resolves to an id that AddIds adds. Each key is fetched with the same
    /// GetString2 argument that the matching GetName method uses: -231455103 is registered under
    /// 1610612736 and is also what GetName0 returns. A repeated name makes Hashtable.Add throw
    /// during construction. Lookups use the default key comparison, which for strings is exact and
    /// case-sensitive.
    /// </summary>
    private void AddNames()
    {
        namesToIds.Add(StringTable.GetString2(-231455103), 1610612736);
        namesToIds.Add(StringTable.GetString2(-231455084), 1610612737);
        namesToIds.Add(StringTable.GetString2(-231455377), 1610612738);
        namesToIds.Add(StringTable.GetString2(-231455389), 1610612739);
        namesToIds.Add(StringTable.GetString2(-231455376), 1610612740);
        namesToIds.Add(StringTable.GetString2(-231455418), 1610612741);
        namesToIds.Add(StringTable.GetString2(-231455404), 1610612742);
        namesToIds.Add(StringTable.GetString2(-231455448), 1610612743);
        namesToIds.Add(StringTable.GetString2(-231455428), 1610612744);
        // -231455440 is registered under 1610612745, offset 9; GetName9 reads the same key.
        namesToIds.Add(StringTable.GetString2(-231455440), 1610612745);
        namesToIds.Add(StringTable.GetString2(-231455487), 1610612750);
        namesToIds.Add(StringTable.GetString2(-231455470), 1610612751);
        namesToIds.Add(StringTable.GetString2(-231455262), 1610612752);
        namesToIds.Add(StringTable.GetString2(-231455284), 1610612784);
        namesToIds.Add(StringTable.GetString2(-231455293), 1610612783);
        namesToIds.Add(StringTable.GetString2(-231455314), 1610612781);
        namesToIds.Add(StringTable.GetString2(-231455297), 1610612782);
        namesToIds.Add(StringTable.GetString2(-231455346), 1610612834);
        namesToIds.Add(StringTable.GetString2(-231455332), 1610612889);
        namesToIds.Add(StringTable.GetString2(-231455639), 1610612941);
        namesToIds.Add(StringTable.GetString2(-231455626), 1610612753);
        namesToIds.Add(StringTable.GetString2(-231455680), 1610612754);
        namesToIds.Add(StringTable.GetString2(-231455664), 1610612755);
        namesToIds.Add(StringTable.GetString2(-231455710), 1610612756);
        namesToIds.Add(StringTable.GetString2(-231455732), 1610612757);
        namesToIds.Add(StringTable.GetString2(-231455716), 1610612758);
        namesToIds.Add(StringTable.GetString2(-231455506), 1610612942);
        namesToIds.Add(StringTable.GetString2(-231455499), 1610612943);
        namesToIds.Add(StringTable.GetString2(-231455550), 1610612944);
        namesToIds.Add(StringTable.GetString2(-231455575), 1610612945);
        namesToIds.Add(StringTable.GetString2(-231455562), 1610612957);
        namesToIds.Add(StringTable.GetString2(-231455614), 1610612958);
        namesToIds.Add(StringTable.GetString2(-231455895), 1610612959);
        namesToIds.Add(StringTable.GetString2(-231455888), 1610612960);
        namesToIds.Add(StringTable.GetString2(-231455916), 1610612961);
        // These four names go to 1610612746 to 1610612749, the ids that AddIds adds after the
        // 1610612961 entry. The order mirrors AddIds at this point as well.
        namesToIds.Add(StringTable.GetString2(-231413438), 1610612746);
        namesToIds.Add(StringTable.GetString2(-231413417), 1610612747);
        namesToIds.Add(StringTable.GetString2(-231413468), 1610612748);
        namesToIds.Add(StringTable.GetString2(-231413441), 1610612749);
        namesToIds.Add(StringTable.GetString2(-231451296), 1610612811);
        namesToIds.Add(StringTable.GetString2(-231451274), 1610612812);
        namesToIds.Add(StringTable.GetString2(-231451324), 1610612813);
        namesToIds.Add(StringTable.GetString2(-231451312), 1610612814);
        namesToIds.Add(StringTable.GetString2(-231451359), 1610612815);
        namesToIds.Add(StringTable.GetString2(-231451343), 1610612991);
        namesToIds.Add(StringTable.GetString2(-231455937), 1610612854);
        namesToIds.Add(StringTable.GetString2(-231455991), 1610612938);
        namesToIds.Add(StringTable.GetString2(-231455977), 1610612939);
        namesToIds.Add(StringTable.GetString2(-231455747), 1610612940);
        namesToIds.Add(StringTable.GetString2(-231455797), 1610612927);
        namesToIds.Add(StringTable.GetString2(-231455786), 1610612774);
        namesToIds.Add(StringTable.GetString2(-231455833), 1610612775);
        namesToIds.Add(StringTable.GetString2(-231455824), 1610612776);
        namesToIds.Add(StringTable.GetString2(-231455865), 1610612777);
        namesToIds.Add(StringTable.GetString2(-231455849), 1610612819);
        namesToIds.Add(StringTable.GetString2(-231456153), 1610612820);
        namesToIds.Add(StringTable.GetString2(-231456144), 1610612821);
        namesToIds.Add(StringTable.GetString2(-231456190), 1610612822);
        namesToIds.Add(StringTable.GetString2(-231456212), 1610612818);
        namesToIds.Add(StringTable.GetString2(-231456196), 1610612817);
        namesToIds.Add(StringTable.GetString2(-231456241), 1610612829);
        namesToIds.Add(StringTable.GetString2(-231456235), 1610612830);
        namesToIds.Add(StringTable.GetString2(-231456004), 1610612868);
        namesToIds.Add(StringTable.GetString2(-231456050), 1610612962);
        namesToIds.Add(StringTable.GetString2(-231456039), 1610612982);
        namesToIds.Add(StringTable.GetString2(-231456088), 1610612983);
        namesToIds.Add(StringTable.GetString2(-231456073), 1610612984);
        namesToIds.Add(StringTable.GetString2(-231456099), 1610612995);
        namesToIds.Add(StringTable.GetString2(-231456411), 1610612788);
        namesToIds.Add(StringTable.GetString2(-231456394), 1610612789);
        namesToIds.Add(StringTable.GetString2(-231456448), 1610612786);
        namesToIds.Add(StringTable.GetString2(-231456432), 1610612787);
        namesToIds.Add(StringTable.GetString2(-231456477), 1610612785);
        namesToIds.Add(StringTable.GetString2(-231456497), 1610612790);
        namesToIds.Add(StringTable.GetString2(-231456481), 1610612890);
        namesToIds.Add(StringTable.GetString2(-231456284), 1610612894);
        namesToIds.Add(StringTable.GetString2(-231456272), 1610612946);
        namesToIds.Add(StringTable.GetString2(-231456291), 1610612765);
        namesToIds.Add(StringTable.GetString2(-231456301), 1610612766);
        namesToIds.Add(StringTable.GetString2(-231456351), 1610612767);
        namesToIds.Add(StringTable.GetString2(-231456336), 1610612768);
        namesToIds.Add(StringTable.GetString2(-231456384), 1610612769);
        namesToIds.Add(StringTable.GetString2(-231456367), 1610612770);
        namesToIds.Add(StringTable.GetString2(-231456670), 1610612771);
        namesToIds.Add(StringTable.GetString2(-231419899), 1610612759);
        namesToIds.Add(StringTable.GetString2(-231419699), 1610612760);
        namesToIds.Add(StringTable.GetString2(-231419725), 1610612761);
        namesToIds.Add(StringTable.GetString2(-231420042), 1610612762);
        namesToIds.Add(StringTable.GetString2(-231420125), 1610612763);
        namesToIds.Add(StringTable.GetString2(-231419935), 1610612764);
        namesToIds.Add(StringTable.GetString2(-231456655), 1610612791);
        namesToIds.Add(StringTable.GetString2(-231456703), 1610612792);
        namesToIds.Add(StringTable.GetString2(-231456686), 1610612793);
        namesToIds.Add(StringTable.GetString2(-231456734), 1610612794);
        namesToIds.Add(StringTable.GetString2(-231456718), 1610612795);
        namesToIds.Add(StringTable.GetString2(-231456765), 1610612796);
        namesToIds.Add(StringTable.GetString2(-231456532), 1610612797);
        namesToIds.Add(StringTable.GetString2(-231456516), 1610612798);
        namesToIds.Add(StringTable.GetString2(-231456526), 1610612799);
        namesToIds.Add(StringTable.GetString2(-231456573), 1610612800);
        namesToIds.Add(StringTable.GetString2(-231456558), 1610612801);
        namesToIds.Add(StringTable.GetString2(-231456580), 1610612802);
        namesToIds.Add(StringTable.GetString2(-231456625), 1610612803);
        namesToIds.Add(StringTable.GetString2(-231456616), 1610612804);
        namesToIds.Add(StringTable.GetString2(-231440536), 1610612805);
        namesToIds.Add(StringTable.GetString2(-231440519), 1610612806);
        namesToIds.Add(StringTable.GetString2(-231440566), 1610612807);
        namesToIds.Add(StringTable.GetString2(-231440555), 1610612808);
        namesToIds.Add(StringTable.GetString2(-231440577), 1610612809);
        namesToIds.Add(StringTable.GetString2(-231440635), 1610612810);
        namesToIds.Add(StringTable.GetString2(-231440404), 1610612852);
        namesToIds.Add(StringTable.GetString2(-231440388), 1610612853);
        namesToIds.Add(StringTable.GetString2(-231440436), 1610612823);
        namesToIds.Add(StringTable.GetString2(-231440417), 1610612824);
        namesToIds.Add(StringTable.GetString2(-231440471), 1610612825);
        namesToIds.Add(StringTable.GetString2(-231440460), 1610612826);
        namesToIds.Add(StringTable.GetString2(-231440507), 1610612827);
        namesToIds.Add(StringTable.GetString2(-231440494), 1610612828);
        namesToIds.Add(StringTable.GetString2(-231440799), 1610612836);
        namesToIds.Add(StringTable.GetString2(-231440784), 1610612835);
        namesToIds.Add(StringTable.GetString2(-231440830), 1610612837);
        namesToIds.Add(StringTable.GetString2(-231440849), 1610612838);
        namesToIds.Add(StringTable.GetString2(-231440840), 1610612839);
        namesToIds.Add(StringTable.GetString2(-231440887), 1610612855);
        namesToIds.Add(StringTable.GetString2(-231420257), 1610612888);
        namesToIds.Add(StringTable.GetString2(-231440865), 1610612928);
        namesToIds.Add(StringTable.GetString2(-231440662), 1610612869);
        namesToIds.Add(StringTable.GetString2(-231440649), 1610612990);
        namesToIds.Add(StringTable.GetString2(-231412722), 1610612951);
        namesToIds.Add(StringTable.GetString2(-231420599), 1610612952);
        namesToIds.Add(StringTable.GetString2(-231440701), 1610612953);
        namesToIds.Add(StringTable.GetString2(-231440721), 1610612981);
        namesToIds.Add(StringTable.GetString2(-231440715), 1610612840);
        namesToIds.Add(StringTable.GetString2(-231440767), 1610612841);
        namesToIds.Add(StringTable.GetString2(-231441043), 1610612844);
        namesToIds.Add(StringTable.GetString2(-231441032), 1610612845);
        namesToIds.Add(StringTable.GetString2(-231441077), 1610612846);
        namesToIds.Add(StringTable.GetString2(-231441066), 1610612847);
        namesToIds.Add(StringTable.GetString2(-231441119), 1610612848);
        namesToIds.Add(StringTable.GetString2(-231441140), 1610612849);
        namesToIds.Add(StringTable.GetString2(-231441121), 1610612850);
        namesToIds.Add(StringTable.GetString2(-231440919), 1610612851);
        namesToIds.Add(StringTable.GetString2(-231439216), 1610612870);
        namesToIds.Add(StringTable.GetString2(-231439517), 1610612934);
        namesToIds.Add(StringTable.GetString2(-231439539), 1610612963);
        namesToIds.Add(StringTable.GetString2(-231439523), 1610612964);
        namesToIds.Add(StringTable.GetString2(-231439570), 1610612871);
        namesToIds.Add(StringTable.GetString2(-231439557), 1610612929);
        namesToIds.Add(StringTable.GetString2(-231437296), 1610612968);
        namesToIds.Add(StringTable.GetString2(-231440901), 1610612872);
        namesToIds.Add(StringTable.GetString2(-231440945), 1610612873);
        namesToIds.Add(StringTable.GetString2(-231440930), 1610612874);
        namesToIds.Add(StringTable.GetString2(-231440977), 1610612875);
        namesToIds.Add(StringTable.GetString2(-231440963), 1610612876);
        namesToIds.Add(StringTable.GetString2(-231440976), 1610612877);
        namesToIds.Add(StringTable.GetString2(-231441018), 1610612878);
        namesToIds.Add(StringTable.GetString2(-231441007), 1610612881);
        namesToIds.Add(StringTable.GetString2(-231412829), 1610612882);
        namesToIds.Add(StringTable.GetString2(-231441310), 1610612883);
        namesToIds.Add(StringTable.GetString2(-231441331), 1610612884);
        namesToIds.Add(StringTable.GetString2(-231441320), 1610612885);
        namesToIds.Add(StringTable.GetString2(-231441369), 1610612935);
        namesToIds.Add(StringTable.GetString2(-231441394), 1610612895);
        namesToIds.Add(StringTable.GetString2(-231441388), 1610612896);
        namesToIds.Add(StringTable.GetString2(-231441182), 1610612897);
        namesToIds.Add(StringTable.GetString2(-231441212), 1610612898);
        namesToIds.Add(StringTable.GetString2(-231441199), 1610612899);
        namesToIds.Add(StringTable.GetString2(-231441219), 1610612900);
        namesToIds.Add(StringTable.GetString2(-231441269), 1610612902);
        namesToIds.Add(StringTable.GetString2(-231441258), 1610612903);
        namesToIds.Add(StringTable.GetString2(-231441540), 1610612904);
        namesToIds.Add(StringTable.GetString2(-231441589), 1610612932);
        namesToIds.Add(StringTable.GetString2(-231441583), 1610612933);
        namesToIds.Add(StringTable.GetString2(-231441601), 1610612949);
        namesToIds.Add(StringTable.GetString2(-231441660), 1610612901);
        namesToIds.Add(StringTable.GetString2(-231441646), 1610612950);
        namesToIds.Add(StringTable.GetString2(-231441416), 1610612955);
        namesToIds.Add(StringTable.GetString2(-231441463), 1610612956);
        namesToIds.Add(StringTable.GetString2(-231441449), 1610612992);
        namesToIds.Add(StringTable.GetString2(-231441502), 1610612993);
        namesToIds.Add(StringTable.GetString2(-231441522), 1610612906);
        namesToIds.Add(StringTable.GetString2(-231441505), 1610612907);
        namesToIds.Add(StringTable.GetString2(-231441816), 1610612908);
        namesToIds.Add(StringTable.GetString2(-231441798), 1610612909);
        namesToIds.Add(StringTable.GetString2(-231441852), 1610612994);
        namesToIds.Add(StringTable.GetString2(-231441838), 1610612910);
        namesToIds.Add(StringTable.GetString2(-231441885), 1610612911);
        namesToIds.Add(StringTable.GetString2(-231441908), 1610612912);
        namesToIds.Add(StringTable.GetString2(-231441891), 1610612913);
        namesToIds.Add(StringTable.GetString2(-231441684), 1610612914);
        namesToIds.Add(StringTable.GetString2(-231441665), 1610612915);
        namesToIds.Add(StringTable.GetString2(-231441717), 1610612930);
        namesToIds.Add(StringTable.GetString2(-231441710), 1610612931);
        namesToIds.Add(StringTable.GetString2(-231441735), 1610612916);
        namesToIds.Add(StringTable.GetString2(-231441781), 1610612917);
        namesToIds.Add(StringTable.GetString2(-231441771), 1610612918);
        namesToIds.Add(StringTable.GetString2(-231442074), 1610612919);
        namesToIds.Add(StringTable.GetString2(-231442057), 1610612920);
        namesToIds.Add(StringTable.GetString2(-231442111), 1610612921);
        namesToIds.Add(StringTable.GetString2(-231442093), 1610612922);
        namesToIds.Add(StringTable.GetString2(-231442115), 1610612923);
        namesToIds.Add(StringTable.GetString2(-231442161), 1610612924);
        namesToIds.Add(StringTable.GetString2(-231442155), 1610612925);
        namesToIds.Add(StringTable.GetString2(-231441949), 1610612936);
        namesToIds.Add(StringTable.GetString2(-231441976), 1610612937);
        namesToIds.Add(StringTable.GetString2(-231441957), 1610612947);
        namesToIds.Add(StringTable.GetString2(-231442005), 1610612948);
        namesToIds.Add(StringTable.GetString2(-231441994), 1610612954);
        namesToIds.Add(StringTable.GetString2(-231442045), 1610612969);
        namesToIds.Add(StringTable.GetString2(-231442328), 1610612970);
        namesToIds.Add(StringTable.GetString2(-231442314), 1610612971);
        namesToIds.Add(StringTable.GetString2(-231442366), 1610612972);
        namesToIds.Add(StringTable.GetString2(-231442391), 1610612973);
        namesToIds.Add(StringTable.GetString2(-231442370), 1610612974);
        namesToIds.Add(StringTable.GetString2(-231442381), 1610612975);
        namesToIds.Add(StringTable.GetString2(-231442432), 1610612976);
        namesToIds.Add(StringTable.GetString2(-231442411), 1610612977);
        namesToIds.Add(StringTable.GetString2(-231442197), 1610612978);
        namesToIds.Add(StringTable.GetString2(-231442183), 1610612979);
        namesToIds.Add(StringTable.GetString2(-231442226), 1610612980);
        namesToIds.Add(StringTable.GetString2(-231442210), 1610612985);
        namesToIds.Add(StringTable.GetString2(-231442271), 1610612986);
        namesToIds.Add(StringTable.GetString2(-231442255), 1610612987);
    }

    /// <summary>
    /// Returns the context last passed to SetDocument, or null if none has been set.
    /// </summary>
    public ConversionContext GetDocument()
    {
        return context;
    }

    /// <summary>
    /// Replaces the context that every later FindShape call uses. Passing null turns every
    /// ApplyCell handler into a no-op without raising an error. SetDocument must be called before
    /// ApplyCellValue for any metrics to reach a shape.
    /// </summary>
    public void SetDocument(ConversionContext conversionContext)
    {
        context = conversionContext;
    }

    /// <summary>
    /// Tests membership in this binder's id range only. For a binder built with version 6 or more,
    /// ContainsId(24576) is false and ContainsId(1610612736) is true; for version 5 or less the
    /// reverse holds.
    /// </summary>
    public bool ContainsId(int id)
    {
        return ids.ContainsKey(id);
    }

    /// <summary>
    /// Exact, case-sensitive match against the AddNames keys. A null text makes
    /// Hashtable.ContainsKey throw ArgumentNullException rather than return false.
    /// </summary>
    public bool ContainsName(string text)
    {
        return namesToIds.ContainsKey(text);
    }

    /// <summary>
    /// Unboxes the stored id, so the name must be present. For an unknown name the Hashtable
    /// indexer yields null and the cast to int throws NullReferenceException; a null text throws
    /// ArgumentNullException. Check with ContainsName first. The result is always in the newer
    /// range, whatever the version.
    /// </summary>
    public int GetIdByName(string text)
    {
        return (int)namesToIds[text];
    }

    /// <summary>
    /// Routes an id to its ApplyCell handler. The handler's suffix is the id minus 1610612736, so
    /// 1610612784 goes to ApplyCell48. Ids in the grouped list near the end, and any id with no
    /// case, leave both shape and metrics untouched. Legacy ids such as 24576 match no case, so
    /// callers must pass newer-range ids. An exception from a handler, such as a null metrics once
    /// a shape is found, reaches the caller.
    /// </summary>
    public void ApplyCellValue(int id, int shapeId, LayoutMetrics2 metrics)
    {
        try
        {
            switch (id)
            {
                case 1610612736:
                    ApplyCell0(shapeId, metrics);
                    break;
                case 1610612737:
                    ApplyCell1(shapeId, metrics);
                    break;
                case 1610612738:
                    ApplyCell2(shapeId, metrics);
                    break;
                case 1610612739:
                    ApplyCell3(shapeId, metrics);
                    break;
                case 1610612740:
                    ApplyCell4(shapeId, metrics);
                    break;
                case 1610612741:
                    ApplyCell5(shapeId, metrics);
                    break;
                case 1610612742:
                    ApplyCell6(shapeId, metrics);
                    break;
                case 1610612743:
                    ApplyCell7(shapeId, metrics);
                    break;
                case 1610612744:
                    ApplyCell8(shapeId, metrics);
                    break;
                case 1610612750:
                    ApplyCell14(shapeId, metrics);
                    break;
                case 1610612751:
                    ApplyCell15(shapeId, metrics);
                    break;
                case 1610612752:
                    ApplyCell16(shapeId, metrics);
                    break;
                // The cases are not in numeric order, but each id still reaches the handler whose
                // suffix equals its offset: 1610612784, 1610612783, 1610612781 and 1610612782 call
                // ApplyCell48, 47, 45 and 46.
                case 1610612784:
                    ApplyCell48(shapeId, metrics);
                    break;
                case 1610612783:
                    ApplyCell47(shapeId, metrics);
                    break;
                case 1610612781:
                    ApplyCell45(shapeId, metrics);
                    break;
                case 1610612782:
                    ApplyCell46(shapeId, metrics);
                    break;
                case 1610612834:
                    ApplyCell98(shapeId, metrics);
                    break;
                case 1610612889:
                    ApplyCell153(shapeId, metrics);
                    break;
                case 1610612941:
                    ApplyCell205(shapeId, metrics);
                    break;
                case 1610612753:
                    ApplyCell17(shapeId, metrics);
                    break;
                case 1610612754:
                    ApplyCell18(shapeId, metrics);
                    break;
                case 1610612755:
                    ApplyCell19(shapeId, metrics);
                    break;
                case 1610612756:
                    ApplyCell20(shapeId, metrics);
                    break;
                case 1610612757:
                    ApplyCell21(shapeId, metrics);
                    break;
                case 1610612758:
                    ApplyCell22(shapeId, metrics);
                    break;
                case 1610612942:
                    ApplyCell206(shapeId, metrics);
                    break;
                case 1610612943:
                    ApplyCell207(shapeId, metrics);
                    break;
                case 1610612944:
                    ApplyCell208(shapeId, metrics);
                    break;
                case 1610612945:
                    ApplyCell209(shapeId, metrics);
                    break;
                case 1610612957:
                    ApplyCell221(shapeId, metrics);
                    break;
                case 1610612958:
                    ApplyCell222(shapeId, metrics);
                    break;
                case 1610612959:
                    ApplyCell223(shapeId, metrics);
                    break;
                case 1610612960:
                    ApplyCell224(shapeId, metrics);
                    break;
                case 1610612961:
                    ApplyCell225(shapeId, metrics);
                    break;
                case 1610612746:
                    ApplyCell10(shapeId, metrics);
                    break;
                case 1610612747:
                    ApplyCell11(shapeId, metrics);
                    break;
                case 1610612748:
                    ApplyCell12(shapeId, metrics);
                    break;
                case 1610612749:
                    ApplyCell13(shapeId, metrics);
                    break;
                // The five ids 1610612811 to 1610612815 are offsets 75 to 79. Their handlers share
                // the afpr().adqq target with ApplyCell255, which is reached from 1610612991.
                case 1610612811:
                    ApplyCell75(shapeId, metrics);
                    break;
                case 1610612812:
                    ApplyCell76(shapeId, metrics);
                    break;
                case 1610612813:
                    ApplyCell77(shapeId, metrics);
                    break;
                case 1610612814:
                    ApplyCell78(shapeId, metrics);
                    break;
                case 1610612815:
                    ApplyCell79(shapeId, metrics);
                    break;
                case 1610612991:
                    ApplyCell255(shapeId, metrics);
                    break;
                case 1610612854:
                    ApplyCell118(shapeId, metrics);
                    break;
                case 1610612788:
                    ApplyCell52(shapeId, metrics);
                    break;
                case 1610612789:
                    ApplyCell53(shapeId, metrics);
                    break;
                case 1610612786:
                    ApplyCell50(shapeId, metrics);
                    break;
                case 1610612787:
                    ApplyCell51(shapeId, metrics);
                    break;
                case 1610612785:
                    ApplyCell49(shapeId, metrics);
                    break;
                case 1610612790:
                    ApplyCell54(shapeId, metrics);
                    break;
                case 1610612890:
                    ApplyCell154(shapeId, metrics);
                    break;
                case 1610612894:
                    ApplyCell158(shapeId, metrics);
                    break;
                case 1610612946:
                    ApplyCell210(shapeId, metrics);
                    break;
                case 1610612765:
                    ApplyCell29(shapeId, metrics);
                    break;
                case 1610612766:
                    ApplyCell30(shapeId, metrics);
                    break;
                case 1610612767:
                    ApplyCell31(shapeId, metrics);
                    break;
                case 1610612768:
                    ApplyCell32(shapeId, metrics);
                    break;
                case 1610612769:
                    ApplyCell33(shapeId, metrics);
                    break;
                case 1610612770:
                    ApplyCell34(shapeId, metrics);
                    break;
                case 1610612771:
                    ApplyCell35(shapeId, metrics);
                    break;
                case 1610612791:
                    ApplyCell55(shapeId, metrics);
                    break;
                case 1610612792:
                    ApplyCell56(shapeId, metrics);
                    break;
                case 1610612793:
                    ApplyCell57(shapeId, metrics);
                    break;
                case 1610612794:
                    ApplyCell58(shapeId, metrics);
                    break;
                case 1610612795:
                    ApplyCell59(shapeId, metrics);
                    break;
                case 1610612796:
                    ApplyCell60(shapeId, metrics);
                    break;
                case 1610612797:
                    ApplyCell61(shapeId, metrics);
                    break;
                case 1610612798:
                    ApplyCell62(shapeId, metrics);
                    break;
                case 1610612799:
                    ApplyCell63(shapeId, metrics);
                    break;
                case 1610612800:
                    ApplyCell64(shapeId, metrics);
                    break;
                case 1610612801:
                    ApplyCell65(shapeId, metrics);
                    break;
                case 1610612802:
                    ApplyCell66(shapeId, metrics);
                    break;
                case 1610612803:
                    ApplyCell67(shapeId, metrics);
                    break;
                case 1610612804:
                    ApplyCell68(shapeId, metrics);
                    break;
                case 1610612805:
                    ApplyCell69(shapeId, metrics);
                    break;
                case 1610612806:
                    ApplyCell70(shapeId, metrics);
                    break;
                case 1610612807:
                    ApplyCell71(shapeId, metrics);
                    break;
                case 1610612808:
                    ApplyCell72(shapeId, metrics);
                    break;
                case 1610612809:
                    ApplyCell73(shapeId, metrics);
                    break;
                case 1610612810:
                    ApplyCell74(shapeId, metrics);
                    break;
                case 1610612852:
                    ApplyCell116(shapeId, metrics);
                    break;
                case 1610612853:
                    ApplyCell117(shapeId, metrics);
                    break;
                case 1610612823:
                    ApplyCell87(shapeId, metrics);
                    break;
                case 1610612824:
                    ApplyCell88(shapeId, metrics);
                    break;
                case 1610612825:
                    ApplyCell89(shapeId, metrics);
                    break;
                case 1610612826:
                    ApplyCell90(shapeId, metrics);
                    break;
                case 1610612827:
                    ApplyCell91(shapeId, metrics);
                    break;
                case 1610612828:
                    ApplyCell92(shapeId, metrics);
                    break;
                case 1610612836:
                    ApplyCell100(shapeId, metrics);
                    break;
                case 1610612835:
                    ApplyCell99(shapeId, metrics);
                    break;
                case 1610612837:
                    ApplyCell101(shapeId, metrics);
                    break;
                case 1610612838:
                    ApplyCell102(shapeId, metrics);
                    break;
                case 1610612839:
                    ApplyCell103(shapeId, metrics);
                    break;
                case 1610612855:
                    ApplyCell119(shapeId, metrics);
                    break;
                case 1610612888:
                    ApplyCell152(shapeId, metrics);
                    break;
                case 1610612928:
                    ApplyCell192(shapeId, metrics);
                    break;
                case 1610612869:
                    ApplyCell133(shapeId, metrics);
                    break;
                case 1610612990:
                    ApplyCell254(shapeId, metrics);
                    break;
                case 1610612951:
                    ApplyCell215(shapeId, metrics);
                    break;
                case 1610612952:
                    ApplyCell216(shapeId, metrics);
                    break;
                case 1610612953:
                    ApplyCell217(shapeId, metrics);
                    break;
                case 1610612981:
                    ApplyCell245(shapeId, metrics);
                    break;
                case 1610612881:
                    ApplyCell145(shapeId, metrics);
                    break;
                case 1610612882:
                    ApplyCell146(shapeId, metrics);
                    break;
                case 1610612883:
                    ApplyCell147(shapeId, metrics);
                    break;
                case 1610612884:
                    ApplyCell148(shapeId, metrics);
                    break;
                case 1610612885:
                    ApplyCell149(shapeId, metrics);
                    break;
                case 1610612935:
                    ApplyCell199(shapeId, metrics);
                    break;
                case 1610612895:
                    ApplyCell159(shapeId, metrics);
                    break;
                case 1610612896:
                    ApplyCell160(shapeId, metrics);
                    break;
                case 1610612897:
                    ApplyCell161(shapeId, metrics);
                    break;
                case 1610612898:
                    ApplyCell162(shapeId, metrics);
                    break;
                case 1610612899:
                    ApplyCell163(shapeId, metrics);
                    break;
                case 1610612900:
                    ApplyCell164(shapeId, metrics);
                    break;
                case 1610612902:
                    ApplyCell166(shapeId, metrics);
                    break;
                case 1610612903:
                    ApplyCell167(shapeId, metrics);
                    break;
                case 1610612904:
                    ApplyCell168(shapeId, metrics);
                    break;
                case 1610612932:
                    ApplyCell196(shapeId, metrics);
                    break;
                case 1610612933:
                    ApplyCell197(shapeId, metrics);
                    break;
                case 1610612949:
                    ApplyCell213(shapeId, metrics);
                    break;
                case 1610612901:
                    ApplyCell165(shapeId, metrics);
                    break;
                case 1610612950:
                    ApplyCell214(shapeId, metrics);
                    break;
                case 1610612955:
                    ApplyCell219(shapeId, metrics);
                    break;
                case 1610612956:
                    ApplyCell220(shapeId, metrics);
                    break;
                case 1610612992:
                    ApplyCell256(shapeId, metrics);
                    break;
                case 1610612993:
                    ApplyCell257(shapeId, metrics);
                    break;
                // Every id in this group falls to the single break, so the switch returns with no
                // shape lookup and metrics unchanged. Several of them, such as 1610612759 and
                // 1610612774, are in ids and have names, so ContainsName and ContainsId can
                // succeed for an id whose application has no effect here.
                case 1610612745:
                case 1610612759:
                case 1610612760:
                case 1610612761:
                case 1610612762:
                case 1610612763:
                case 1610612764:
                case 1610612772:
                case 1610612773:
                case 1610612774:
                case 1610612775:
                case 1610612776:
                case 1610612777:
                case 1610612778:
                case 1610612779:
                case 1610612780:
                case 1610612816:
                case 1610612817:
                case 1610612818:
                case 1610612819:
                case 1610612820:
                case 1610612821:
                case 1610612822:
                case 1610612829:
                case 1610612830:
                case 1610612831:
                case 1610612832:
                case 1610612833:
                case 1610612840:
                case 1610612841:
                case 1610612842:
                case 1610612843:
                case 1610612844:
                case 1610612845:
                case 1610612846:
                case 1610612847:
                case 1610612848:
                case 1610612849:
                case 1610612850:
                case 1610612851:
                case 1610612856:
                case 1610612857:
                case 1610612858:
                case 1610612859:
                case 1610612860:
                case 1610612861:
                case 1610612862:
                case 1610612863:
                case 1610612864:
                case 1610612865:
                case 1610612866:
                case 1610612867:
                case 1610612868:
                case 1610612870:
                case 1610612871:
                case 1610612872:
                case 1610612873:
                case 1610612874:
                case 1610612875:
                case 1610612876:
                case 1610612877:
                case 1610612878:
                case 1610612879:
                case 1610612880:
                case 1610612886:
                case 1610612887:
                case 1610612891:
                case 1610612892:
                case 1610612893:
                case 1610612905:
                case 1610612906:
                case 1610612907:
                case 1610612908:
                case 1610612909:
                case 1610612910:
                case 1610612911:
                case 1610612912:
                case 1610612913:
                case 1610612914:
                case 1610612915:
                case 1610612916:
                case 1610612917:
                case 1610612918:
                case 1610612919:
                case 1610612920:
                case 1610612921:
                case 1610612922:
                case 1610612923:
                case 1610612924:
                case 1610612925:
                case 1610612926:
                case 1610612927:
                case 1610612929:
                case 1610612930:
                case 1610612931:
                case 1610612934:
                case 1610612936:
                case 1610612937:
                case 1610612938:
                case 1610612939:
                case 1610612940:
                case 1610612947:
                case 1610612948:
                case 1610612954:
                    break;

            }
        }
        catch (Exception exception)
        {
            throw exception;
        }
    }

    /// <summary>
    /// Maps a newer-range id to its name by calling the GetName method whose suffix is the id's
    /// offset; for example, 1610612927 is offset 191 and returns GetName191. An id with no case
    /// falls out of the switch and gets string.Empty, so an empty result means this method holds no
    /// name for that id.
    /// </summary>
    [ConditionalWrite(true)]
    public string GetCellName(int id)
    {
        try
        {
            switch (id)
            {
                case 1610612736:
                    return GetName0();
                case 1610612737:
                    return GetName1();
                case 1610612738:
                    return GetName2();
                case 1610612739:
                    return GetName3();
                case 1610612740:
                    return GetName4();
                case 1610612741:
                    return GetName5();
                case 1610612742:
                    return GetName6();
                case 1610612743:
                    return GetName7();
                case 1610612744:
                    return GetName8();
                case 1610612750:
                    return GetName14();
                case 1610612751:
                    return GetName15();
                case 1610612752:
                    return GetName16();
                case 1610612784:
                    return GetName48();
                case 1610612783:
                    return GetName47();
                case 1610612781:
                    return GetName45();
                case 1610612782:
                    return GetName46();
                case 1610612834:
                    return GetName98();
                case 1610612889:
                    return GetName153();
                case 1610612941:
                    return GetName205();
                case 1610612753:
                    return GetName17();
                case 1610612754:
                    return GetName18();
                case 1610612755:
                    return GetName19();
                case 1610612756:
                    return GetName20();
                case 1610612757:
                    return GetName21();
                case 1610612758:
                    return GetName22();
                case 1610612942:
                    return GetName206();
                case 1610612943:
                    return GetName207();
                case 1610612944:
                    return GetName208();
                case 1610612945:
                    return GetName209();
                case 1610612957:
                    return GetName221();
                case 1610612958:
                    return GetName222();
                case 1610612959:
                    return GetName223();
                case 1610612960:
                    return GetName224();
                case 1610612961:
                    return GetName225();
                case 1610612746:
                    return GetName10();
                case 1610612747:
                    return GetName11();
                case 1610612748:
                    return GetName12();
                case 1610612749:
                    return GetName13();
                case 1610612811:
                    return GetName75();
                case 1610612812:
                    return GetName76();
                case 1610612813:
                    return GetName77();
                case 1610612814:
                    return GetName78();
                case 1610612815:
                    return GetName79();
                case 1610612991:
                    return GetName255();
                case 1610612854:
                    return GetName118();
                // This switch also names ids such as 1610612938 to 1610612940 and 1610612927,
                // which ApplyCellValue lets through without effect, so having a name does not
                // imply having a handler.
                case 1610612938:
                    return GetName202();
                case 1610612939:
                    return GetName203();
                case 1610612940:
                    return GetName204();
                case 1610612927:
                    return GetName191();
                case 1610612774:
                    return GetName38();
                case 1610612775:
                    return GetName39();
                case 1610612776:
                    return GetName40();
                case 1610612777:
                    return GetName41();
                case 1610612819:
                    return GetName83();
                case 1610612820:
                    return GetName84();
                case 1610612821:
                    return GetName85();
                case 1610612822:
                    return GetName86();
                case 1610612818:
                    return GetName82();
                case 1610612817:
                    return GetName81();
                case 1610612829:
                    return GetName93();
                case 1610612830:
                    return GetName94();
                case 1610612868:
                    return GetName132();
                case 1610612962:
                    return GetName226();
                case 1610612982:
                    return GetName246();
                case 1610612983:
                    return GetName247();
                case 1610612984:
                    return GetName248();
                case 1610612995:
                    return GetName259();
                case 1610612788:
                    return GetName52();
                case 1610612789:
                    return GetName53();
                case 1610612786:
                    return GetName50();
                case 1610612787:
                    return GetName51();
                case 1610612785:
                    return GetName49();
                case 1610612790:
                    return GetName54();
                case 1610612890:
                    return GetName154();
                case 1610612894:
                    return GetName158();
                case 1610612946:
                    return GetName210();
                case 1610612765:
                    return GetName29();
                case 1610612766:
                    return GetName30();
                case 1610612767:
                    return GetName31();
                case 1610612768:
                    return GetName32();
                case 1610612769:
                    return GetName33();
                case 1610612770:
                    return GetName34();
                case 1610612771:
                    return GetName35();
                case 1610612759:
                    return GetName23();
                case 1610612760:
                    return GetName24();
                case 1610612761:
                    return GetName25();
                case 1610612762:
                    return GetName26();
                case 1610612763:
                    return GetName27();
                case 1610612764:
                    return GetName28();
                case 1610612791:
                    return GetName55();
                case 1610612792:
                    return GetName56();
                case 1610612793:
                    return GetName57();
                case 1610612794:
                    return GetName58();
                case 1610612795:
                    return GetName59();
                case 1610612796:
                    return GetName60();
                case 1610612797:
                    return GetName61();
                case 1610612798:
                    return GetName62();
                case 1610612799:
                    return GetName63();
                case 1610612800:
                    return GetName64();
                case 1610612801:
                    return GetName65();
                case 1610612802:
                    return GetName66();
                case 1610612803:
                    return GetName67();
                case 1610612804:
                    return GetName68();
                case 1610612805:
                    return GetName69();
                case 1610612806:
                    return GetName70();
                case 1610612807:
                    return GetName71();
                case 1610612808:
                    return GetName72();
                case 1610612809:
                    return GetName73();
                case 1610612810:
                    return GetName74();
                case 1610612852:
                    return GetName116();
                case 1610612853:
                    return GetName117();
                case 1610612823:
                    return GetName87();
                case 1610612824:
                    return GetName88();
                case 1610612825:
                    return GetName89();
                case 1610612826:
                    return GetName90();
                case 1610612827:
                    return GetName91();
                case 1610612828:
                    return GetName92();
                case 1610612836:
                    return GetName100();
                case 1610612835:
                    return GetName99();
                case 1610612837:
                    return GetName101();
                case 1610612838:
                    return GetName102();
                case 1610612839:
                    return GetName103();
                case 1610612855:
                    return GetName119();
                case 1610612888:
                    return GetName152();
                case 1610612928:
                    return GetName192();
                case 1610612869:
                    return GetName133();
                case 1610612990:
                    return GetName254();
                case 1610612951:
                    return GetName215();
                case 1610612952:
                    return GetName216();
                case 1610612953:
                    return GetName217();
                case 1610612981:
                    return GetName245();
                case 1610612840:
                    return GetName104();
                case 1610612841:
                    return GetName105();
                case 1610612844:
                    return GetName108();
                case 1610612845:
                    return GetName109();
                case 1610612846:
                    return GetName110();
                case 1610612847:
                    return GetName111();
                case 1610612848:
                    return GetName112();
                case 1610612849:
                    return GetName113();
                case 1610612850:
                    return GetName114();
                case 1610612851:
                    return GetName115();
                case 1610612870:
                    return GetName134();
                case 1610612934:
                    return GetName198();
                case 1610612963:
                    return GetName227();
                case 1610612964:
                    return GetName228();
                case 1610612871:
                    return GetName135();
                case 1610612929:
                    return GetName193();
                case 1610612968:
                    return GetName232();
                case 1610612872:
                    return GetName136();
                case 1610612873:
                    return GetName137();
                case 1610612874:
                    return GetName138();
                case 1610612875:
                    return GetName139();
                case 1610612876:
                    return GetName140();
                case 1610612877:
                    return GetName141();
                case 1610612878:
                    return GetName142();
                case 1610612881:
                    return GetName145();
                case 1610612882:
                    return GetName146();
                case 1610612883:
                    return GetName147();
                case 1610612884:
                    return GetName148();
                case 1610612885:
                    return GetName149();
                case 1610612935:
                    return GetName199();
                case 1610612895:
                    return GetName159();
                case 1610612896:
                    return GetName160();
                case 1610612897:
                    return GetName161();
                case 1610612898:
                    return GetName162();
                case 1610612899:
                    return GetName163();
                case 1610612900:
                    return GetName164();
                case 1610612902:
                    return GetName166();
                case 1610612903:
                    return GetName167();
                case 1610612904:
                    return GetName168();
                case 1610612932:
                    return GetName196();
                case 1610612933:
                    return GetName197();
                case 1610612949:
                    return GetName213();
                case 1610612901:
                    return GetName165();
                case 1610612950:
                    return GetName214();
                case 1610612955:
                    return GetName219();
                case 1610612956:
                    return GetName220();
                case 1610612992:
                    return GetName256();
                case 1610612993:
                    return GetName257();
                case 1610612906:
                    return GetName170();
                case 1610612907:
                    return GetName171();
                case 1610612908:
                    return GetName172();
                case 1610612909:
                    return GetName173();
                case 1610612994:
                    return GetName258();
                case 1610612910:
                    return GetName174();
                case 1610612911:
                    return GetName175();
                case 1610612912:
                    return GetName176();
                case 1610612913:
                    return GetName177();
                case 1610612914:
                    return GetName178();
                case 1610612915:
                    return GetName179();
                case 1610612930:
                    return GetName194();
                case 1610612931:
                    return GetName195();
                case 1610612916:
                    return GetName180();
                case 1610612917:
                    return GetName181();
                case 1610612918:
                    return GetName182();
                case 1610612919:
                    return GetName183();
                case 1610612920:
                    return GetName184();
                case 1610612921:
                    return GetName185();
                case 1610612922:
                    return GetName186();
                case 1610612923:
                    return GetName187();
                case 1610612924:
                    return GetName188();
                case 1610612925:
                    return GetName189();
                case 1610612936:
                    return GetName200();
                case 1610612937:
                    return GetName201();
                case 1610612947:
                    return GetName211();
                case 1610612948:
                    return GetName212();
                case 1610612954:
                    return GetName218();
                case 1610612969:
                    return GetName233();
                case 1610612970:
                    return GetName234();
                case 1610612971:
                    return GetName235();
                case 1610612972:
                    return GetName236();
                case 1610612973:
                    return GetName237();
                case 1610612974:
                    return GetName238();
                case 1610612975:
                    return GetName239();
                case 1610612976:
                    return GetName240();
                case 1610612977:
                    return GetName241();
                case 1610612978:
                    return GetName242();
                case 1610612979:
                    return GetName243();
                case 1610612980:
                    return GetName244();
                case 1610612985:
                    return GetName249();
                case 1610612986:
                    return GetName250();
                case 1610612987:
                    return GetName251();
            }
        }
        catch (Exception exception)
        {
            throw exception;
        }
        return string.Empty;
    }

    /// <summary>
    /// Does the same lookup for legacy ids. Each case calls the GetName method whose suffix is the
    /// id minus 24576, so 24576 and 1610612736 both return GetName0's string. This method does not
    /// consult ids, so it answers even on a binder built for the newer range. An id without a case
    /// returns string.Empty.
    /// </summary>
    [ConditionalWrite(true)]
    public string GetLegacyCellName(int id)
    {
        try
        {
            switch (id)
            {
                case 24576:
                    return GetName0();
                case 24577:
                    return GetName1();
                case 24578:
                    return GetName2();
                case 24579:
                    return GetName3();
                case 24580:
                    return GetName4();
                case 24581:
                    return GetName5();
                case 24582:
                    return GetName6();
                case 24583:
                    return GetName7();
                case 24584:
                    return GetName8();
                case 24590:
                    return GetName14();
                case 24591:
                    return GetName15();
                case 24592:
                    return GetName16();
                case 24624:
                    return GetName48();
                case 24623:
                    return GetName47();
                case 24621:
                    return GetName45();
                case 24622:
                    return GetName46();
                // 24674 is offset 98 and reaches GetName98, the same name returned for newer id
                // 1610612834.
                case 24674:
                    return GetName98();
                case 24593:
                    return GetName17();
                case 24594:
                    return GetName18();
                case 24595:
                    return GetName19();
                case 24596:
                    return GetName20();
                case 24597:
                    return GetName21();
                case 24598:
                    return GetName22();
                case 24782:
                    return GetName206();
                case 24783:
                    return GetName207();
                case 24784:
                    return GetName208();
                case 24785:
                    return GetName209();
                case 24797:
                    return GetName221();
                case 24798:
                    return GetName222();
                case 24799:
                    return GetName223();
                case 24800:
                    return GetName224();
                case 24801:
                    return GetName225();
                case 24586:
                    return GetName10();
                case 24587:
                    return GetName11();
                case 24588:
                    return GetName12();
                case 24589:
                    return GetName13();
                case 24651:
                    return GetName75();
                case 24652:
                    return GetName76();
                case 24653:
                    return GetName77();
                case 24654:
                    return GetName78();
                case 24655:
                    return GetName79();
                case 24778:
                    return GetName202();
                case 24779:
                    return GetName203();
                case 24780:
                    return GetName204();
                case 24614:
                    return GetName38();
                case 24615:
                    return GetName39();
                case 24616:
                    return GetName40();
                case 24617:
                    return GetName41();
                case 24659:
                    return GetName83();
                case 24660:
                    return GetName84();
                case 24661:
                    return GetName85();
                case 24662:
                    return GetName86();
                case 24658:
                    return GetName82();
                case 24657:
                    return GetName81();
                case 24669:
                    return GetName93();
                case 24670:
                    return GetName94();
                case 24708:
                    return GetName132();
                case 24802:
                    return GetName226();
                case 24822:
                    return GetName246();
                case 24823:
                    return GetName247();
                case 24824:
                    return GetName248();
                case 24628:
                    return GetName52();
                case 24629:
                    return GetName53();
                case 24626:
                    return GetName50();
                case 24627:
                    return GetName51();
                case 24625:
                    return GetName49();
                case 24630:
                    return GetName54();
                case 24730:
                    return GetName154();
                case 24734:
                    return GetName158();
                case 24786:
                    return GetName210();
                case 24605:
                    return GetName29();
                case 24606:
                    return GetName30();
                case 24607:
                    return GetName31();
                case 24608:
                    return GetName32();
                case 24609:
                    return GetName33();
                case 24610:
                    return GetName34();
                case 24611:
                    return GetName35();
                case 24599:
                    return GetName23();
                case 24600:
                    return GetName24();
                case 24601:
                    return GetName25();
                case 24602:
                    return GetName26();
                case 24603:
                    return GetName27();
                case 24604:
                    return GetName28();
                case 24631:
                    return GetName55();
                case 24632:
                    return GetName56();
                case 24633:
                    return GetName57();
                case 24634:
                    return GetName58();
                case 24635:
                    return GetName59();
                case 24636:
                    return GetName60();
                case 24637:
                    return GetName61();
                case 24638:
                    return GetName62();
                case 24639:
                    return GetName63();
                case 24640:
                    return GetName64();
                case 24641:
                    return GetName65();
                case 24642:
                    return GetName66();
                case 24643:
                    return GetName67();
                case 24644:
                    return GetName68();
                case 24645:
                    return GetName69();
                case 24646:
                    return GetName70();
                case 24647:
                    return GetName71();
                case 24648:
                    return GetName72();
                case 24649:
                    return GetName73();
                case 24650:
                    return GetName74();
                case 24663:
                    return GetName87();
                case 24664:
                    return GetName88();
                case 24665:
                    return GetName89();
                case 24666:
                    return GetName90();
                case 24667:
                    return GetName91();
                case 24668:
                    return GetName92();
                case 24676:
                    return GetName100();
                case 24675:
                    return GetName99();
                case 24677:
                    return GetName101();
                case 24678:
                    return GetName102();
                case 24679:
                    return GetName103();
                case 24695:
                    return GetName119();
                case 24728:
                    return GetName152();
                case 24768:
                    return GetName192();
                case 24709:
                    return GetName133();
                case 24830:
                    return GetName254();
                case 24791:
                    return GetName215();
                case 24792:
                    return GetName216();
                case 24793:
                    return GetName217();
                case 24821:
                    return GetName245();
            }
        }
        catch (Exception exception)
        {
            throw exception;
        }
        return string.Empty;
    }

    /// <summary>
    /// Resolves a shape id against the context. The value -1 means the context's own shape; any
    /// other id is looked up with afqe in the page's Shapes when the context has a page, otherwise
    /// in the master's Shapes. Returns null when context is null or has neither a page nor a
    /// master, and each caller then skips its update.
    /// </summary>
    private Shape FindShape(int shapeId)
    {
        Shape result = null;
        if (context != null)
        {
            // The -1 test comes before the page and master tests, so -1 resolves through GetShape
            // even when a page or master is present.
            if (shapeId == -1)
            {
                result = context.GetShape();
            }
            else if (context.GetPage() != null)
            {
                result = context.GetPage().Shapes.afqe(shapeId);
            }
            else if (context.GetMaster() != null)
            {
                result = context.GetMaster().Shapes.afqe(shapeId);
            }
        }
        return result;
    }

    /// <summary>
    /// GetCellName returns this for 1610612736 and GetLegacyCellName for 24576. It uses key
    /// -231455103, the same key AddNames registers under 1610612736, so this name goes through
    /// GetIdByName and back to itself.
    /// </summary>
    public string GetName0()
    {
        return StringTable.GetString2(-231455103);
    }

    /// <summary>
    /// Handler for offset 0 (id 1610612736). When a shape is found, it writes slot 0 into
    /// metrics.Bottom and then passes what metrics.Clone() returns, cast to LayoutMetrics2, to
    /// afps().agjq. The caller's metrics keeps Bottom = 0 afterwards. Without a shape, metrics is
    /// not touched, so a null metrics only fails once a shape exists. ApplyCell0 to ApplyCell9
    /// share this target and differ only in the slot, 0 to 9.
    /// </summary>
    public void ApplyCell0(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            // The slot is written before Clone is called, so the object Clone returns is produced
            // from metrics that already carries this handler's slot number.
            metrics.SetBottom(0);
            shape.afps().agjq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName1()
    {
        return StringTable.GetString2(-231455084);
    }

    /// <summary>
    /// Reached from id 1610612737. It writes slot 1 and uses the same afps().agjq target as
    /// ApplyCell0.
    /// </summary>
    public void ApplyCell1(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(1);
            shape.afps().agjq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName2()
    {
        return StringTable.GetString2(-231455377);
    }

    /// <summary>
    /// Reached from id 1610612738, offset 2. It writes slot 2 before handing the clone to
    /// afps().agjq.
    /// </summary>
    public void ApplyCell2(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(2);
            shape.afps().agjq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName3()
    {
        return StringTable.GetString2(-231455389);
    }

    /// <summary>
    /// Reached from id 1610612739. It writes slot 3 into the caller's metrics, which keeps that
    /// value after the call.
    /// </summary>
    public void ApplyCell3(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(3);
            shape.afps().agjq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName4()
    {
        return StringTable.GetString2(-231455376);
    }

    /// <summary>
    /// Reached from id 1610612740. It writes slot 4 for the afps().agjq target.
    /// </summary>
    public void ApplyCell4(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(4);
            shape.afps().agjq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName5()
    {
        return StringTable.GetString2(-231455418);
    }

    /// <summary>
    /// Reached from id 1610612741. It writes slot 5 for the afps().agjq target.
    /// </summary>
    public void ApplyCell5(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(5);
            shape.afps().agjq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName6()
    {
        return StringTable.GetString2(-231455404);
    }

    /// <summary>
    /// Reached from id 1610612742. It writes slot 6 for the afps().agjq target.
    /// </summary>
    public void ApplyCell6(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(6);
            shape.afps().agjq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName7()
    {
        return StringTable.GetString2(-231455448);
    }

    /// <summary>
    /// Reached from id 1610612743. It writes slot 7 for the afps().agjq target.
    /// </summary>
    public void ApplyCell7(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(7);
            shape.afps().agjq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName8()
    {
        return StringTable.GetString2(-231455428);
    }

    /// <summary>
    /// Reached from id 1610612744, the last case that ApplyCellValue routes into this series. It
    /// writes slot 8.
    /// </summary>
    public void ApplyCell8(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(8);
            shape.afps().agjq((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// Uses key -231455440, the key AddNames registers under 1610612745 (offset 9).
    /// </summary>
    public string GetName9()
    {
        return StringTable.GetString2(-231455440);
    }

    /// <summary>
    /// Writes slot 9 and uses the afps().agjq target, ending the series in which the slot equals
    /// the suffix.
    /// </summary>
    public void ApplyCell9(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(9);
            shape.afps().agjq((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// GetCellName returns this for 1610612750 and GetLegacyCellName for 24590; the key -231455487
    /// matches the AddNames entry for 1610612750.
    /// </summary>
    public string GetName14()
    {
        return StringTable.GetString2(-231455487);
    }

    /// <summary>
    /// Handler for id 1610612750. It starts a series whose target is afpt().AddFormulaConnect and
    /// whose slots run from 0 to 9 in switch order, not by suffix. Here the slot is 0.
    /// </summary>
    public void ApplyCell14(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(0);
            shape.afpt().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName15()
    {
        return StringTable.GetString2(-231455470);
    }

    /// <summary>
    /// Reached from id 1610612751. It writes slot 1 for afpt().AddFormulaConnect.
    /// </summary>
    public void ApplyCell15(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(1);
            shape.afpt().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName16()
    {
        return StringTable.GetString2(-231455262);
    }

    /// <summary>
    /// Reached from id 1610612752. It writes slot 2 for afpt().AddFormulaConnect.
    /// </summary>
    public void ApplyCell16(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(2);
            shape.afpt().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// GetCellName returns this for 1610612784 and GetLegacyCellName for 24624, which is 24576 +
    /// 48.
    /// </summary>
    public string GetName48()
    {
        return StringTable.GetString2(-231455284);
    }

    /// <summary>
    /// Shows that the slot is not the suffix: id 1610612784 reaches ApplyCell48, which writes slot
    /// 3 for afpt().AddFormulaConnect.
    /// </summary>
    public void ApplyCell48(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(3);
            shape.afpt().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName47()
    {
        return StringTable.GetString2(-231455293);
    }

    /// <summary>
    /// Reached from id 1610612783. It writes slot 4, one above ApplyCell48, even though its suffix
    /// is lower.
    /// </summary>
    public void ApplyCell47(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(4);
            shape.afpt().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName45()
    {
        return StringTable.GetString2(-231455314);
    }

    /// <summary>
    /// Reached from id 1610612781. It writes slot 5 for afpt().AddFormulaConnect.
    /// </summary>
    public void ApplyCell45(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(5);
            shape.afpt().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName46()
    {
        return StringTable.GetString2(-231455297);
    }

    /// <summary>
    /// Reached from id 1610612782. It writes slot 6 for afpt().AddFormulaConnect.
    /// </summary>
    public void ApplyCell46(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(6);
            shape.afpt().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// GetCellName returns this for 1610612834 and GetLegacyCellName for 24674.
    /// </summary>
    public string GetName98()
    {
        return StringTable.GetString2(-231455346);
    }

    /// <summary>
    /// Reached from id 1610612834. It writes slot 7 for afpt().AddFormulaConnect.
    /// </summary>
    public void ApplyCell98(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(7);
            shape.afpt().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// Only GetCellName returns this, for 1610612889; GetLegacyCellName has no case for offset 153.
    /// </summary>
    public string GetName153()
    {
        return StringTable.GetString2(-231455332);
    }

    /// <summary>
    /// Reached from id 1610612889. It writes slot 8 for afpt().AddFormulaConnect.
    /// </summary>
    public void ApplyCell153(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(8);
            shape.afpt().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// Only GetCellName returns this, for 1610612941.
    /// </summary>
    public string GetName205()
    {
        return StringTable.GetString2(-231455639);
    }

    /// <summary>
    /// Reached from id 1610612941. It writes slot 9, the highest slot used with
    /// afpt().AddFormulaConnect.
    /// </summary>
    public void ApplyCell205(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(9);
            shape.afpt().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// GetCellName returns this for 1610612753 and GetLegacyCellName for 24593.
    /// </summary>
    public string GetName17()
    {
        return StringTable.GetString2(-231455626);
    }

    /// <summary>
    /// Handler for id 1610612753. It starts the afpu().AddFormulaConnect series, whose slots run
    /// from 0 to 14 across ApplyCell17 to 22, 206 to 209 and 221 to 225. Here the slot is 0.
    /// </summary>
    public void ApplyCell17(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(0);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName18()
    {
        return StringTable.GetString2(-231455680);
    }

    /// <summary>
    /// Reached from id 1610612754. It writes slot 1 for afpu().AddFormulaConnect.
    /// </summary>
    public void ApplyCell18(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(1);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName19()
    {
        return StringTable.GetString2(-231455664);
    }

    /// <summary>
    /// Reached from id 1610612755. It writes slot 2 for afpu().AddFormulaConnect.
    /// </summary>
    public void ApplyCell19(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(2);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName20()
    {
        return StringTable.GetString2(-231455710);
    }

    /// <summary>
    /// Reached from id 1610612756. It writes slot 3 for afpu().AddFormulaConnect.
    /// </summary>
    public void ApplyCell20(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(3);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName21()
    {
        return StringTable.GetString2(-231455732);
    }

    /// <summary>
    /// Reached from id 1610612757. It writes slot 4 for afpu().AddFormulaConnect.
    /// </summary>
    public void ApplyCell21(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(4);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName22()
    {
        return StringTable.GetString2(-231455716);
    }

    /// <summary>
    /// Reached from id 1610612758. It writes slot 5 for afpu().AddFormulaConnect.
    /// </summary>
    public void ApplyCell22(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(5);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// GetCellName returns this for 1610612942 and GetLegacyCellName for 24782, which is 24576 +
    /// 206.
    /// </summary>
    public string GetName206()
    {
        return StringTable.GetString2(-231455506);
    }

    /// <summary>
    /// Reached from id 1610612942. It continues the afpu series at slot 6 after ApplyCell22's slot
    /// 5.
    /// </summary>
    public void ApplyCell206(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(6);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName207()
    {
        return StringTable.GetString2(-231455499);
    }

    /// <summary>
    /// Reached from id 1610612943. It writes slot 7 for afpu().AddFormulaConnect.
    /// </summary>
    public void ApplyCell207(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(7);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName208()
    {
        return StringTable.GetString2(-231455550);
    }

    /// <summary>
    /// Reached from id 1610612944. It writes slot 8 for afpu().AddFormulaConnect.
    /// </summary>
    public void ApplyCell208(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(8);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName209()
    {
        return StringTable.GetString2(-231455575);
    }

    /// <summary>
    /// Reached from id 1610612945. It writes slot 9 for afpu().AddFormulaConnect.
    /// </summary>
    public void ApplyCell209(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(9);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// GetCellName returns this for 1610612957 and GetLegacyCellName for 24797.
    /// </summary>
    public string GetName221()
    {
        return StringTable.GetString2(-231455562);
    }

    /// <summary>
    /// Reached from id 1610612957. It continues the afpu series at slot 10 after ApplyCell209's
    /// slot 9.
    /// </summary>
    public void ApplyCell221(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(10);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName222()
    {
        return StringTable.GetString2(-231455614);
    }

    /// <summary>
    /// Reached from id 1610612958. It writes slot 11 for afpu().AddFormulaConnect.
    /// </summary>
    public void ApplyCell222(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(11);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName223()
    {
        return StringTable.GetString2(-231455895);
    }

    /// <summary>
    /// Reached from id 1610612959. It writes slot 12 for afpu().AddFormulaConnect.
    /// </summary>
    public void ApplyCell223(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(12);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName224()
    {
        return StringTable.GetString2(-231455888);
    }

    /// <summary>
    /// Reached from id 1610612960. It writes slot 13 for afpu().AddFormulaConnect.
    /// </summary>
    public void ApplyCell224(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(13);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName225()
    {
        return StringTable.GetString2(-231455916);
    }

    /// <summary>
    /// Reached from id 1610612961. It writes slot 14, the last in the afpu series.
    /// </summary>
    public void ApplyCell225(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(14);
            shape.afpu().AddFormulaConnect((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// GetCellName returns this for 1610612746 and GetLegacyCellName for 24586.
    /// </summary>
    public string GetName10()
    {
        return StringTable.GetString2(-231413438);
    }

    /// <summary>
    /// Handler for id 1610612746. It starts the afpq().agkp series, whose slots run from 0 to 3
    /// across ApplyCell10 to ApplyCell13. Here the slot is 0.
    /// </summary>
    public void ApplyCell10(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(0);
            shape.afpq().agkp((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName11()
    {
        return StringTable.GetString2(-231413417);
    }

    /// <summary>
    /// Reached from id 1610612747. It writes slot 1 for afpq().agkp.
    /// </summary>
    public void ApplyCell11(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(1);
            shape.afpq().agkp((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName12()
    {
        return StringTable.GetString2(-231413468);
    }

    /// <summary>
    /// Reached from id 1610612748. It writes slot 2 for afpq().agkp.
    /// </summary>
    public void ApplyCell12(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(2);
            shape.afpq().agkp((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName13()
    {
        return StringTable.GetString2(-231413441);
    }

    /// <summary>
    /// Reached from id 1610612749. It writes slot 3, the last for afpq().agkp.
    /// </summary>
    public void ApplyCell13(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(3);
            shape.afpq().agkp((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// GetCellName returns this for 1610612811 and GetLegacyCellName for 24651.
    /// </summary>
    public string GetName75()
    {
        return StringTable.GetString2(-231451296);
    }

    /// <summary>
    /// Handler for id 1610612811. It starts the afpr().adqq series (slots 0 to 4 for ApplyCell75 to
    /// ApplyCell79, then 22 for ApplyCell255). Here the slot is 0.
    /// </summary>
    public void ApplyCell75(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(0);
            shape.afpr().adqq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName76()
    {
        return StringTable.GetString2(-231451274);
    }

    /// <summary>
    /// Reached from id 1610612812. It writes slot 1 for afpr().adqq.
    /// </summary>
    public void ApplyCell76(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(1);
            shape.afpr().adqq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName77()
    {
        return StringTable.GetString2(-231451324);
    }

    /// <summary>
    /// Reached from id 1610612813. It writes slot 2 for afpr().adqq.
    /// </summary>
    public void ApplyCell77(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(2);
            shape.afpr().adqq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName78()
    {
        return StringTable.GetString2(-231451312);
    }

    /// <summary>
    /// Reached from id 1610612814. It writes slot 3 for afpr().adqq.
    /// </summary>
    public void ApplyCell78(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(3);
            shape.afpr().adqq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName79()
    {
        return StringTable.GetString2(-231451359);
    }

    /// <summary>
    /// Reached from id 1610612815. It writes slot 4 for afpr().adqq.
    /// </summary>
    public void ApplyCell79(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(4);
            shape.afpr().adqq((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// Only GetCellName returns this, for 1610612991.
    /// </summary>
    public string GetName255()
    {
        return StringTable.GetString2(-231451343);
    }

    /// <summary>
    /// Reached from id 1610612991. It writes slot 22, which leaves a gap after ApplyCell79's slot 4
    /// in the afpr().adqq series.
    /// </summary>
    public void ApplyCell255(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(22);
            shape.afpr().adqq((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// Only GetCellName returns this, for 1610612854.
    /// </summary>
    public string GetName118()
    {
        return StringTable.GetString2(-231455937);
    }

    /// <summary>
    /// Reached from id 1610612854. It is the only handler shown for afpp().aeed and writes slot 0.
    /// </summary>
    public void ApplyCell118(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(0);
            shape.afpp().aeed((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// This name has no handler. GetCellName returns it for 1610612938 and GetLegacyCellName for
    /// 24778, while ApplyCellValue treats 1610612938 as a no-op.
    /// </summary>
    public string GetName202()
    {
        return StringTable.GetString2(-231455991);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612939 and legacy 24779.
    /// </summary>
    public string GetName203()
    {
        return StringTable.GetString2(-231455977);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612940 and legacy 24780.
    /// </summary>
    public string GetName204()
    {
        return StringTable.GetString2(-231455747);
    }

    /// <summary>
    /// This name has no handler and is returned only by GetCellName, for 1610612927.
    /// </summary>
    public string GetName191()
    {
        return StringTable.GetString2(-231455797);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612774 and legacy 24614; ApplyCellValue
    /// lists 1610612774 in its no-op group.
    /// </summary>
    public string GetName38()
    {
        return StringTable.GetString2(-231455786);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612775 and legacy 24615.
    /// </summary>
    public string GetName39()
    {
        return StringTable.GetString2(-231455833);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612776 and legacy 24616.
    /// </summary>
    public string GetName40()
    {
        return StringTable.GetString2(-231455824);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612777 and legacy 24617.
    /// </summary>
    public string GetName41()
    {
        return StringTable.GetString2(-231455865);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612819 and legacy 24659.
    /// </summary>
    public string GetName83()
    {
        return StringTable.GetString2(-231455849);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612820 and legacy 24660.
    /// </summary>
    public string GetName84()
    {
        return StringTable.GetString2(-231456153);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612821 and legacy 24661.
    /// </summary>
    public string GetName85()
    {
        return StringTable.GetString2(-231456144);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612822 and legacy 24662.
    /// </summary>
    public string GetName86()
    {
        return StringTable.GetString2(-231456190);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612818 and legacy 24658.
    /// </summary>
    public string GetName82()
    {
        return StringTable.GetString2(-231456212);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612817 and legacy 24657.
    /// </summary>
    public string GetName81()
    {
        return StringTable.GetString2(-231456196);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612829 and legacy 24669.
    /// </summary>
    public string GetName93()
    {
        return StringTable.GetString2(-231456241);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612830 and legacy 24670.
    /// </summary>
    public string GetName94()
    {
        return StringTable.GetString2(-231456235);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612868 and legacy 24708.
    /// </summary>
    public string GetName132()
    {
        return StringTable.GetString2(-231456004);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612962 and legacy 24802; ApplyCellValue has
    /// no case for 1610612962.
    /// </summary>
    public string GetName226()
    {
        return StringTable.GetString2(-231456050);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612982 and legacy 24822.
    /// </summary>
    public string GetName246()
    {
        return StringTable.GetString2(-231456039);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612983 and legacy 24823.
    /// </summary>
    public string GetName247()
    {
        return StringTable.GetString2(-231456088);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612984 and legacy 24824.
    /// </summary>
    public string GetName248()
    {
        return StringTable.GetString2(-231456073);
    }

    /// <summary>
    /// This name has no handler and is returned only by GetCellName, for 1610612995, the highest id
    /// AddIds adds.
    /// </summary>
    public string GetName259()
    {
        return StringTable.GetString2(-231456099);
    }

    /// <summary>
    /// GetCellName returns this for 1610612788 and GetLegacyCellName for 24628.
    /// </summary>
    public string GetName52()
    {
        return StringTable.GetString2(-231456411);
    }

    /// <summary>
    /// Handler for id 1610612788. It starts the afpn().afyq series, whose slots are 0 to 6, then 10
    /// and 11. Here the slot is 0.
    /// </summary>
    public void ApplyCell52(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(0);
            shape.afpn().afyq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName53()
    {
        return StringTable.GetString2(-231456394);
    }

    /// <summary>
    /// Reached from id 1610612789. It writes slot 1 for afpn().afyq.
    /// </summary>
    public void ApplyCell53(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(1);
            shape.afpn().afyq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName50()
    {
        return StringTable.GetString2(-231456448);
    }

    /// <summary>
    /// Reached from id 1610612786. Its suffix is lower than ApplyCell52's, but it writes slot 2.
    /// </summary>
    public void ApplyCell50(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(2);
            shape.afpn().afyq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName51()
    {
        return StringTable.GetString2(-231456432);
    }

    /// <summary>
    /// Reached from id 1610612787. It writes slot 3 for afpn().afyq.
    /// </summary>
    public void ApplyCell51(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(3);
            shape.afpn().afyq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName49()
    {
        return StringTable.GetString2(-231456477);
    }

    /// <summary>
    /// Reached from id 1610612785. It writes slot 4 for afpn().afyq.
    /// </summary>
    public void ApplyCell49(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(4);
            shape.afpn().afyq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName54()
    {
        return StringTable.GetString2(-231456497);
    }

    /// <summary>
    /// Reached from id 1610612790. It writes slot 5 for afpn().afyq.
    /// </summary>
    public void ApplyCell54(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(5);
            shape.afpn().afyq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName154()
    {
        return StringTable.GetString2(-231456481);
    }

    /// <summary>
    /// Reached from id 1610612890. It writes slot 6 for afpn().afyq.
    /// </summary>
    public void ApplyCell154(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(6);
            shape.afpn().afyq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName158()
    {
        return StringTable.GetString2(-231456284);
    }

    /// <summary>
    /// Reached from id 1610612894. It writes slot 10, skipping 7 to 9, for afpn().afyq.
    /// </summary>
    public void ApplyCell158(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(10);
            shape.afpn().afyq((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName210()
    {
        return StringTable.GetString2(-231456272);
    }

    /// <summary>
    /// Reached from id 1610612946. It writes slot 11, the last for afpn().afyq.
    /// </summary>
    public void ApplyCell210(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(11);
            shape.afpn().afyq((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// GetCellName returns this for 1610612765 and GetLegacyCellName for 24605.
    /// </summary>
    public string GetName29()
    {
        return StringTable.GetString2(-231456291);
    }

    /// <summary>
    /// Handler for id 1610612765. It starts the afpo().afzm series, whose slots run from 0 to 6
    /// across ApplyCell29 to ApplyCell35. Here the slot is 0.
    /// </summary>
    public void ApplyCell29(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(0);
            shape.afpo().afzm((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName30()
    {
        return StringTable.GetString2(-231456301);
    }

    /// <summary>
    /// Reached from id 1610612766. It writes slot 1 for afpo().afzm.
    /// </summary>
    public void ApplyCell30(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(1);
            shape.afpo().afzm((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName31()
    {
        return StringTable.GetString2(-231456351);
    }

    /// <summary>
    /// Reached from id 1610612767. It writes slot 2 for afpo().afzm.
    /// </summary>
    public void ApplyCell31(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(2);
            shape.afpo().afzm((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName32()
    {
        return StringTable.GetString2(-231456336);
    }

    /// <summary>
    /// Reached from id 1610612768. It writes slot 3 for afpo().afzm.
    /// </summary>
    public void ApplyCell32(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(3);
            shape.afpo().afzm((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName33()
    {
        return StringTable.GetString2(-231456384);
    }

    /// <summary>
    /// Reached from id 1610612769. It writes slot 4 for afpo().afzm.
    /// </summary>
    public void ApplyCell33(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(4);
            shape.afpo().afzm((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName34()
    {
        return StringTable.GetString2(-231456367);
    }

    /// <summary>
    /// Reached from id 1610612770. It writes slot 5 for afpo().afzm.
    /// </summary>
    public void ApplyCell34(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(5);
            shape.afpo().afzm((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName35()
    {
        return StringTable.GetString2(-231456670);
    }

    /// <summary>
    /// Reached from id 1610612771. It writes slot 6, the last for afpo().afzm.
    /// </summary>
    public void ApplyCell35(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(6);
            shape.afpo().afzm((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612759 and legacy 24599; ApplyCellValue
    /// lists 1610612759 to 1610612764 in its no-op group.
    /// </summary>
    public string GetName23()
    {
        return StringTable.GetString2(-231419899);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612760 and legacy 24600.
    /// </summary>
    public string GetName24()
    {
        return StringTable.GetString2(-231419699);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612761 and legacy 24601.
    /// </summary>
    public string GetName25()
    {
        return StringTable.GetString2(-231419725);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612762 and legacy 24602.
    /// </summary>
    public string GetName26()
    {
        return StringTable.GetString2(-231420042);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612763 and legacy 24603.
    /// </summary>
    public string GetName27()
    {
        return StringTable.GetString2(-231420125);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612764 and legacy 24604.
    /// </summary>
    public string GetName28()
    {
        return StringTable.GetString2(-231419935);
    }

    /// <summary>
    /// GetCellName returns this for 1610612791 and GetLegacyCellName for 24631.
    /// </summary>
    public string GetName55()
    {
        return StringTable.GetString2(-231456655);
    }

    /// <summary>
    /// Handler for id 1610612791. It starts the afpk().aeys series, the longest run, in which slot
    /// = suffix − 55 for ApplyCell55 to ApplyCell74. For example, ApplyCell60 writes 5. Here the
    /// slot is 0.
    /// </summary>
    public void ApplyCell55(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(0);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName56()
    {
        return StringTable.GetString2(-231456703);
    }

    /// <summary>
    /// Reached from id 1610612792. It writes slot 1 for afpk().aeys.
    /// </summary>
    public void ApplyCell56(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(1);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName57()
    {
        return StringTable.GetString2(-231456686);
    }

    /// <summary>
    /// Reached from id 1610612793. It writes slot 2 for afpk().aeys.
    /// </summary>
    public void ApplyCell57(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(2);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName58()
    {
        return StringTable.GetString2(-231456734);
    }

    /// <summary>
    /// Reached from id 1610612794. It writes slot 3 for afpk().aeys.
    /// </summary>
    public void ApplyCell58(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(3);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName59()
    {
        return StringTable.GetString2(-231456718);
    }

    /// <summary>
    /// Reached from id 1610612795. It writes slot 4 for afpk().aeys.
    /// </summary>
    public void ApplyCell59(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(4);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName60()
    {
        return StringTable.GetString2(-231456765);
    }

    /// <summary>
    /// Reached from id 1610612796. It writes slot 5 for afpk().aeys.
    /// </summary>
    public void ApplyCell60(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(5);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName61()
    {
        return StringTable.GetString2(-231456532);
    }

    /// <summary>
    /// Reached from id 1610612797. It writes slot 6 for afpk().aeys.
    /// </summary>
    public void ApplyCell61(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(6);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName62()
    {
        return StringTable.GetString2(-231456516);
    }

    /// <summary>
    /// Reached from id 1610612798. It writes slot 7 for afpk().aeys.
    /// </summary>
    public void ApplyCell62(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(7);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName63()
    {
        return StringTable.GetString2(-231456526);
    }

    /// <summary>
    /// Reached from id 1610612799. It writes slot 8 for afpk().aeys.
    /// </summary>
    public void ApplyCell63(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(8);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName64()
    {
        return StringTable.GetString2(-231456573);
    }

    /// <summary>
    /// Reached from id 1610612800. It writes slot 9 for afpk().aeys.
    /// </summary>
    public void ApplyCell64(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(9);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName65()
    {
        return StringTable.GetString2(-231456558);
    }

    /// <summary>
    /// Reached from id 1610612801. It writes slot 10 for afpk().aeys.
    /// </summary>
    public void ApplyCell65(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(10);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName66()
    {
        return StringTable.GetString2(-231456580);
    }

    /// <summary>
    /// Reached from id 1610612802. It writes slot 11 for afpk().aeys.
    /// </summary>
    public void ApplyCell66(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(11);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName67()
    {
        return StringTable.GetString2(-231456625);
    }

    /// <summary>
    /// Reached from id 1610612803. It writes slot 12 for afpk().aeys.
    /// </summary>
    public void ApplyCell67(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(12);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName68()
    {
        return StringTable.GetString2(-231456616);
    }

    /// <summary>
    /// Reached from id 1610612804. It writes slot 13 for afpk().aeys.
    /// </summary>
    public void ApplyCell68(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(13);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName69()
    {
        return StringTable.GetString2(-231440536);
    }

    /// <summary>
    /// Reached from id 1610612805 and named through legacy 24645. It writes slot 14 for
    /// afpk().aeys.
    /// </summary>
    public void ApplyCell69(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(14);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName70()
    {
        return StringTable.GetString2(-231440519);
    }

    /// <summary>
    /// Reached from id 1610612806. It writes slot 15 for afpk().aeys.
    /// </summary>
    public void ApplyCell70(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(15);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName71()
    {
        return StringTable.GetString2(-231440566);
    }

    /// <summary>
    /// Reached from id 1610612807. It writes slot 16 for afpk().aeys.
    /// </summary>
    public void ApplyCell71(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(16);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName72()
    {
        return StringTable.GetString2(-231440555);
    }

    /// <summary>
    /// Reached from id 1610612808. It writes slot 17 for afpk().aeys.
    /// </summary>
    public void ApplyCell72(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(17);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName73()
    {
        return StringTable.GetString2(-231440577);
    }

    /// <summary>
    /// Reached from id 1610612809. It writes slot 18 for afpk().aeys.
    /// </summary>
    public void ApplyCell73(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(18);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName74()
    {
        return StringTable.GetString2(-231440635);
    }

    /// <summary>
    /// Reached from id 1610612810. It writes slot 19, the last for afpk().aeys.
    /// </summary>
    public void ApplyCell74(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(19);
            shape.afpk().aeys((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// Only GetCellName returns this, for 1610612852; no legacy case uses offset 116.
    /// </summary>
    public string GetName116()
    {
        return StringTable.GetString2(-231440404);
    }

    /// <summary>
    /// Handler for id 1610612852. It writes slot 0 for afpj().aeag; ApplyCell117 is the only other
    /// handler for that target.
    /// </summary>
    public void ApplyCell116(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(0);
            shape.afpj().aeag((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName117()
    {
        return StringTable.GetString2(-231440388);
    }

    /// <summary>
    /// Reached from id 1610612853. It writes slot 1 for afpj().aeag.
    /// </summary>
    public void ApplyCell117(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(1);
            shape.afpj().aeag((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// GetCellName returns this for 1610612823 and GetLegacyCellName for 24663.
    /// </summary>
    public string GetName87()
    {
        return StringTable.GetString2(-231440436);
    }

    /// <summary>
    /// Handler for id 1610612823. It starts the afpl().aela series, whose slots are 0 to 5, 8 to
    /// 13, 16 to 19 and 25 to 28, so slots 6, 7, 14, 15 and 20 to 24 are not written by any handler
    /// shown. Here the slot is 0.
    /// </summary>
    public void ApplyCell87(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(0);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName88()
    {
        return StringTable.GetString2(-231440417);
    }

    /// <summary>
    /// Reached from id 1610612824. It writes slot 1 for afpl().aela.
    /// </summary>
    public void ApplyCell88(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(1);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName89()
    {
        return StringTable.GetString2(-231440471);
    }

    /// <summary>
    /// Reached from id 1610612825. It writes slot 2 for afpl().aela.
    /// </summary>
    public void ApplyCell89(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(2);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName90()
    {
        return StringTable.GetString2(-231440460);
    }

    /// <summary>
    /// Reached from id 1610612826. It writes slot 3 for afpl().aela.
    /// </summary>
    public void ApplyCell90(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(3);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName91()
    {
        return StringTable.GetString2(-231440507);
    }

    /// <summary>
    /// Reached from id 1610612827. It writes slot 4 for afpl().aela.
    /// </summary>
    public void ApplyCell91(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(4);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName92()
    {
        return StringTable.GetString2(-231440494);
    }

    /// <summary>
    /// Reached from id 1610612828. It writes slot 5 for afpl().aela.
    /// </summary>
    public void ApplyCell92(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(5);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName100()
    {
        return StringTable.GetString2(-231440799);
    }

    /// <summary>
    /// Reached from id 1610612836. It writes slot 9, one above ApplyCell99, even though it appears
    /// first in the switch.
    /// </summary>
    public void ApplyCell100(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(9);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName99()
    {
        return StringTable.GetString2(-231440784);
    }

    /// <summary>
    /// Reached from id 1610612835. It writes slot 8 for afpl().aela.
    /// </summary>
    public void ApplyCell99(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(8);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName101()
    {
        return StringTable.GetString2(-231440830);
    }

    /// <summary>
    /// Reached from id 1610612837. It writes slot 10 for afpl().aela.
    /// </summary>
    public void ApplyCell101(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(10);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName102()
    {
        return StringTable.GetString2(-231440849);
    }

    /// <summary>
    /// Reached from id 1610612838. It writes slot 11 for afpl().aela.
    /// </summary>
    public void ApplyCell102(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(11);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName103()
    {
        return StringTable.GetString2(-231440840);
    }

    /// <summary>
    /// Reached from id 1610612839. It writes slot 12 for afpl().aela.
    /// </summary>
    public void ApplyCell103(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(12);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName119()
    {
        return StringTable.GetString2(-231440887);
    }

    /// <summary>
    /// Reached from id 1610612855 and named through legacy 24695. It writes slot 13 for
    /// afpl().aela.
    /// </summary>
    public void ApplyCell119(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(13);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName152()
    {
        return StringTable.GetString2(-231420257);
    }

    /// <summary>
    /// Reached from id 1610612888 and named through legacy 24728. It writes slot 16 for
    /// afpl().aela.
    /// </summary>
    public void ApplyCell152(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(16);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName192()
    {
        return StringTable.GetString2(-231440865);
    }

    /// <summary>
    /// Reached from id 1610612928 and named through legacy 24768. It writes slot 17 for
    /// afpl().aela.
    /// </summary>
    public void ApplyCell192(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(17);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName133()
    {
        return StringTable.GetString2(-231440662);
    }

    /// <summary>
    /// Reached from id 1610612869 and named through legacy 24709. It writes slot 18 for
    /// afpl().aela.
    /// </summary>
    public void ApplyCell133(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(18);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName254()
    {
        return StringTable.GetString2(-231440649);
    }

    /// <summary>
    /// Reached from id 1610612990 and named through legacy 24830. It writes slot 19 for
    /// afpl().aela.
    /// </summary>
    public void ApplyCell254(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(19);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName215()
    {
        return StringTable.GetString2(-231412722);
    }

    /// <summary>
    /// Reached from id 1610612951 and named through legacy 24791. It writes slot 25 for
    /// afpl().aela.
    /// </summary>
    public void ApplyCell215(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(25);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName216()
    {
        return StringTable.GetString2(-231420599);
    }

    /// <summary>
    /// Reached from id 1610612952 and named through legacy 24792. It writes slot 26 for
    /// afpl().aela.
    /// </summary>
    public void ApplyCell216(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(26);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName217()
    {
        return StringTable.GetString2(-231440701);
    }

    /// <summary>
    /// Reached from id 1610612953 and named through legacy 24793. It writes slot 27 for
    /// afpl().aela.
    /// </summary>
    public void ApplyCell217(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(27);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName245()
    {
        return StringTable.GetString2(-231440721);
    }

    /// <summary>
    /// Reached from id 1610612981 and named through legacy 24821. It writes slot 28, the highest
    /// slot in the afpl().aela series.
    /// </summary>
    public void ApplyCell245(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(28);
            shape.afpl().aela((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// This name has no handler and is returned only by GetCellName, for 1610612840; ApplyCellValue
    /// lists that id as a no-op.
    /// </summary>
    public string GetName104()
    {
        return StringTable.GetString2(-231440715);
    }

    /// <summary>
    /// This name has no handler and is returned only for 1610612841.
    /// </summary>
    public string GetName105()
    {
        return StringTable.GetString2(-231440767);
    }

    /// <summary>
    /// This name has no handler and is returned only for 1610612844. Offsets 106 and 107 have no
    /// name here.
    /// </summary>
    public string GetName108()
    {
        return StringTable.GetString2(-231441043);
    }

    public string GetName109()
    {
        return StringTable.GetString2(-231441032);
    }

    public string GetName110()
    {
        return StringTable.GetString2(-231441077);
    }

    public string GetName111()
    {
        return StringTable.GetString2(-231441066);
    }

    public string GetName112()
    {
        return StringTable.GetString2(-231441119);
    }

    /// <summary>
    /// This name has no handler and is returned only for 1610612849.
    /// </summary>
    public string GetName113()
    {
        return StringTable.GetString2(-231441140);
    }

    public string GetName114()
    {
        return StringTable.GetString2(-231441121);
    }

    public string GetName115()
    {
        return StringTable.GetString2(-231440919);
    }

    /// <summary>
    /// This name has no handler and is returned only for 1610612870.
    /// </summary>
    public string GetName134()
    {
        return StringTable.GetString2(-231439216);
    }

    /// <summary>
    /// This name has no handler and is returned only for 1610612934.
    /// </summary>
    public string GetName198()
    {
        return StringTable.GetString2(-231439517);
    }

    /// <summary>
    /// This name has no handler and is returned only for 1610612963; no case in ApplyCellValue
    /// matches that id.
    /// </summary>
    public string GetName227()
    {
        return StringTable.GetString2(-231439539);
    }

    public string GetName228()
    {
        return StringTable.GetString2(-231439523);
    }

    public string GetName135()
    {
        return StringTable.GetString2(-231439570);
    }

    /// <summary>
    /// This name has no handler and is returned only for 1610612929.
    /// </summary>
    public string GetName193()
    {
        return StringTable.GetString2(-231439557);
    }

    /// <summary>
    /// This name has no handler and is returned only for 1610612968.
    /// </summary>
    public string GetName232()
    {
        return StringTable.GetString2(-231437296);
    }

    /// <summary>
    /// This name has no handler and opens the run 1610612872 to 1610612878 (GetName136 to
    /// GetName142), all of which ApplyCellValue treats as no-ops.
    /// </summary>
    public string GetName136()
    {
        return StringTable.GetString2(-231440901);
    }

    public string GetName137()
    {
        return StringTable.GetString2(-231440945);
    }

    public string GetName138()
    {
        return StringTable.GetString2(-231440930);
    }

    public string GetName139()
    {
        return StringTable.GetString2(-231440977);
    }

    public string GetName140()
    {
        return StringTable.GetString2(-231440963);
    }

    public string GetName141()
    {
        return StringTable.GetString2(-231440976);
    }

    public string GetName142()
    {
        return StringTable.GetString2(-231441018);
    }

    /// <summary>
    /// Only GetCellName returns this, for 1610612881; ApplyCellValue routes the same id to
    /// ApplyCell145.
    /// </summary>
    public string GetName145()
    {
        return StringTable.GetString2(-231441007);
    }

    /// <summary>
    /// Handler for id 1610612881. It starts the afpm().adyo series, whose slots run from 0 to 5
    /// across ApplyCell145 to ApplyCell149 and ApplyCell199. Here the slot is 0.
    /// </summary>
    public void ApplyCell145(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(0);
            shape.afpm().adyo((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName146()
    {
        return StringTable.GetString2(-231412829);
    }

    /// <summary>
    /// Reached from id 1610612882. It writes slot 1 for afpm().adyo.
    /// </summary>
    public void ApplyCell146(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(1);
            shape.afpm().adyo((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName147()
    {
        return StringTable.GetString2(-231441310);
    }

    /// <summary>
    /// Reached from id 1610612883. It writes slot 2 for afpm().adyo.
    /// </summary>
    public void ApplyCell147(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(2);
            shape.afpm().adyo((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName148()
    {
        return StringTable.GetString2(-231441331);
    }

    /// <summary>
    /// Reached from id 1610612884. It writes slot 3 for afpm().adyo.
    /// </summary>
    public void ApplyCell148(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(3);
            shape.afpm().adyo((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName149()
    {
        return StringTable.GetString2(-231441320);
    }

    /// <summary>
    /// Reached from id 1610612885. It writes slot 4 for afpm().adyo.
    /// </summary>
    public void ApplyCell149(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(4);
            shape.afpm().adyo((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName199()
    {
        return StringTable.GetString2(-231441369);
    }

    /// <summary>
    /// Reached from id 1610612935. It writes slot 5, the last for afpm().adyo.
    /// </summary>
    public void ApplyCell199(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(5);
            shape.afpm().adyo((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// Only GetCellName returns this, for 1610612895.
    /// </summary>
    public string GetName159()
    {
        return StringTable.GetString2(-231441394);
    }

    /// <summary>
    /// Handler for id 1610612895. It starts the afpi().aefd series, whose slots are 0 to 2, 8 to
    /// 14, 16 to 22, and 3 for ApplyCell257. Here the slot is 0.
    /// </summary>
    public void ApplyCell159(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(0);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName160()
    {
        return StringTable.GetString2(-231441388);
    }

    /// <summary>
    /// Reached from id 1610612896. It writes slot 1 for afpi().aefd.
    /// </summary>
    public void ApplyCell160(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(1);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName161()
    {
        return StringTable.GetString2(-231441182);
    }

    /// <summary>
    /// Reached from id 1610612897. It writes slot 2 for afpi().aefd.
    /// </summary>
    public void ApplyCell161(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(2);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName162()
    {
        return StringTable.GetString2(-231441212);
    }

    /// <summary>
    /// Reached from id 1610612898. It writes slot 8, jumping past 3 to 7, for afpi().aefd.
    /// </summary>
    public void ApplyCell162(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(8);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName163()
    {
        return StringTable.GetString2(-231441199);
    }

    /// <summary>
    /// Reached from id 1610612899. It writes slot 9 for afpi().aefd.
    /// </summary>
    public void ApplyCell163(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(9);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName164()
    {
        return StringTable.GetString2(-231441219);
    }

    /// <summary>
    /// Reached from id 1610612900. It writes slot 10 for afpi().aefd.
    /// </summary>
    public void ApplyCell164(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(10);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName166()
    {
        return StringTable.GetString2(-231441269);
    }

    /// <summary>
    /// Reached from id 1610612902. It writes slot 12; slot 11 belongs to ApplyCell165, reached from
    /// 1610612901.
    /// </summary>
    public void ApplyCell166(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(12);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName167()
    {
        return StringTable.GetString2(-231441258);
    }

    /// <summary>
    /// Reached from id 1610612903. It writes slot 13 for afpi().aefd.
    /// </summary>
    public void ApplyCell167(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(13);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName168()
    {
        return StringTable.GetString2(-231441540);
    }

    /// <summary>
    /// Reached from id 1610612904. It writes slot 14 for afpi().aefd.
    /// </summary>
    public void ApplyCell168(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(14);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName196()
    {
        return StringTable.GetString2(-231441589);
    }

    /// <summary>
    /// Reached from id 1610612932. It writes slot 16 for afpi().aefd.
    /// </summary>
    public void ApplyCell196(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(16);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName197()
    {
        return StringTable.GetString2(-231441583);
    }

    /// <summary>
    /// Reached from id 1610612933. It writes slot 17 for afpi().aefd.
    /// </summary>
    public void ApplyCell197(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(17);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName213()
    {
        return StringTable.GetString2(-231441601);
    }

    /// <summary>
    /// Reached from id 1610612949. It writes slot 18 for afpi().aefd.
    /// </summary>
    public void ApplyCell213(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(18);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName165()
    {
        return StringTable.GetString2(-231441660);
    }

    /// <summary>
    /// Reached from id 1610612901. It writes slot 11, filling the gap between ApplyCell164's 10 and
    /// ApplyCell166's 12.
    /// </summary>
    public void ApplyCell165(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(11);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName214()
    {
        return StringTable.GetString2(-231441646);
    }

    /// <summary>
    /// Reached from id 1610612950. It writes slot 19 for afpi().aefd.
    /// </summary>
    public void ApplyCell214(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(19);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName219()
    {
        return StringTable.GetString2(-231441416);
    }

    /// <summary>
    /// Reached from id 1610612955. It writes slot 20 for afpi().aefd.
    /// </summary>
    public void ApplyCell219(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(20);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName220()
    {
        return StringTable.GetString2(-231441463);
    }

    /// <summary>
    /// Reached from id 1610612956. It writes slot 21 for afpi().aefd.
    /// </summary>
    public void ApplyCell220(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(21);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName256()
    {
        return StringTable.GetString2(-231441449);
    }

    /// <summary>
    /// Reached from id 1610612992. It writes slot 22, the highest for afpi().aefd.
    /// </summary>
    public void ApplyCell256(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(22);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    public string GetName257()
    {
        return StringTable.GetString2(-231441502);
    }

    /// <summary>
    /// Reached from id 1610612993. It writes slot 3, the same slot ApplyCell48 and ApplyCell90 use
    /// for their own targets, and the only slot between 2 and 8 that this series writes.
    /// </summary>
    public void ApplyCell257(int shapeId, LayoutMetrics2 metrics)
    {
        Shape shape = FindShape(shapeId);
        if (shape != null)
        {
            metrics.SetBottom(3);
            shape.afpi().aefd((LayoutMetrics2)metrics.Clone());
        }
    }

    /// <summary>
    /// This name has no handler and is returned only by GetCellName, for 1610612906; ApplyCellValue
    /// lists the ids 1610612905 to 1610612926 as no-ops.
    /// </summary>
    public string GetName170()
    {
        return StringTable.GetString2(-231441522);
    }

    public string GetName171()
    {
        return StringTable.GetString2(-231441505);
    }

    public string GetName172()
    {
        return StringTable.GetString2(-231441816);
    }

    public string GetName173()
    {
        return StringTable.GetString2(-231441798);
    }

    /// <summary>
    /// This name has no handler and is returned only for 1610612994. Its suffix is out of step with
    /// the GetName170 to GetName189 run that it sits among in the GetCellName switch.
    /// </summary>
    public string GetName258()
    {
        return StringTable.GetString2(-231441852);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612910 and continues the run up to
    /// GetName179 at 1610612915.
    /// </summary>
    public string GetName174()
    {
        return StringTable.GetString2(-231441838);
    }

    public string GetName175()
    {
        return StringTable.GetString2(-231441885);
    }

    public string GetName176()
    {
        return StringTable.GetString2(-231441908);
    }

    public string GetName177()
    {
        return StringTable.GetString2(-231441891);
    }

    public string GetName178()
    {
        return StringTable.GetString2(-231441684);
    }

    public string GetName179()
    {
        return StringTable.GetString2(-231441665);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612930, between 1610612915 and 1610612916
    /// in the GetCellName switch.
    /// </summary>
    public string GetName194()
    {
        return StringTable.GetString2(-231441717);
    }

    public string GetName195()
    {
        return StringTable.GetString2(-231441710);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612916 and opens the run ending with
    /// GetName189 at 1610612925.
    /// </summary>
    public string GetName180()
    {
        return StringTable.GetString2(-231441735);
    }

    public string GetName181()
    {
        return StringTable.GetString2(-231441781);
    }

    public string GetName182()
    {
        return StringTable.GetString2(-231441771);
    }

    public string GetName183()
    {
        return StringTable.GetString2(-231442074);
    }

    public string GetName184()
    {
        return StringTable.GetString2(-231442057);
    }

    public string GetName185()
    {
        return StringTable.GetString2(-231442111);
    }

    public string GetName186()
    {
        return StringTable.GetString2(-231442093);
    }

    public string GetName187()
    {
        return StringTable.GetString2(-231442115);
    }

    public string GetName188()
    {
        return StringTable.GetString2(-231442161);
    }

    public string GetName189()
    {
        return StringTable.GetString2(-231442155);
    }

    /// <summary>
    /// This name has no handler and is returned only for 1610612936, which ApplyCellValue lists as
    /// a no-op.
    /// </summary>
    public string GetName200()
    {
        return StringTable.GetString2(-231441949);
    }

    public string GetName201()
    {
        return StringTable.GetString2(-231441976);
    }

    public string GetName211()
    {
        return StringTable.GetString2(-231441957);
    }

    public string GetName212()
    {
        return StringTable.GetString2(-231442005);
    }

    /// <summary>
    /// This name has no handler and is returned only for 1610612954.
    /// </summary>
    public string GetName218()
    {
        return StringTable.GetString2(-231441994);
    }

    /// <summary>
    /// This name has no handler and opens the run 1610612969 to 1610612980 (GetName233 to
    /// GetName244); ApplyCellValue has no case for any of these ids.
    /// </summary>
    public string GetName233()
    {
        return StringTable.GetString2(-231442045);
    }

    public string GetName234()
    {
        return StringTable.GetString2(-231442328);
    }

    public string GetName235()
    {
        return StringTable.GetString2(-231442314);
    }

    public string GetName236()
    {
        return StringTable.GetString2(-231442366);
    }

    public string GetName237()
    {
        return StringTable.GetString2(-231442391);
    }

    public string GetName238()
    {
        return StringTable.GetString2(-231442370);
    }

    public string GetName239()
    {
        return StringTable.GetString2(-231442381);
    }

    public string GetName240()
    {
        return StringTable.GetString2(-231442432);
    }

    public string GetName241()
    {
        return StringTable.GetString2(-231442411);
    }

    public string GetName242()
    {
        return StringTable.GetString2(-231442197);
    }

    public string GetName243()
    {
        return StringTable.GetString2(-231442183);
    }

    public string GetName244()
    {
        return StringTable.GetString2(-231442226);
    }

    /// <summary>
    /// This name has no handler and is returned only for 1610612985, the first of three ids
    /// (1610612985 to 1610612987) that close both AddIds and AddNames.
    /// </summary>
    public string GetName249()
    {
        return StringTable.GetString2(-231442210);
    }

    public string GetName250()
    {
        return StringTable.GetString2(-231442271);
    }

    /// <summary>
    /// This name has no handler. It is returned for 1610612987, the last id registered by AddNames.
    /// </summary>
    public string GetName251()
    {
        return StringTable.GetString2(-231442255);
    }
}
