/*
 * Defines a fixed table of ResolvedBinding entries for the indices 1315 through 1568. The entries
 * are listed in ascending order, each starting at the index after the previous entry's upper
 * bound; for example, RangeValidator(1367,1368) is followed by IndexComparer(1369). Each entry
 * pairs a matcher with an EntryFlags value. The matcher is either an IndexComparer for one index
 * or a RangeValidator for a lower and upper bound. Some entries also add a JoiningType2 value or
 * one or two further indices.
 */
using DraneZo.Text;
using DraneZo;

/// <summary>
/// Derives from RangeTableBase with itself as the type argument and contributes nothing but the
/// table built below.
/// </summary>
sealed class RangeTable09 : RangeTableBase<RangeTable09>
{
    /// <summary>
    /// Every call allocates and returns a new array, so two calls give distinct arrays with equal
    /// contents. Entries flagged Uppercase always carry at least one extra index, and entries
    /// flagged Unassigned never carry anything beyond the flag. A JoiningType2 value appears only
    /// with EntryFlags.None, e.g. the range 1542–1546 and the single index 1563.
    /// </summary>
    protected override ResolvedBinding[] CreateBindings()
    {
        // Two regular patterns run through the Uppercase entries. From 1316 to 1326, each even
        // index is Uppercase with an extra index one higher, and that odd index follows as its own
        // None entry: 1318 points to 1319. From 1329 to 1366, each index points 48 higher, e.g.
        // 1329 to 1377 and 1366 to 1414. That target span 1377–1414 is then covered by one None
        // range. 1415 alone carries two extra indices, 1381 and 1410, and 1328 sits between the
        // two patterns as Unassigned.
        var bindings = new ResolvedBinding[]
            {
                new ResolvedBinding(new IndexComparer(1315), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1316), EntryFlags.Uppercase, 1317),
                new ResolvedBinding(new IndexComparer(1317), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1318), EntryFlags.Uppercase, 1319),
                new ResolvedBinding(new IndexComparer(1319), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1320), EntryFlags.Uppercase, 1321),
                new ResolvedBinding(new IndexComparer(1321), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1322), EntryFlags.Uppercase, 1323),
                new ResolvedBinding(new IndexComparer(1323), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1324), EntryFlags.Uppercase, 1325),
                new ResolvedBinding(new IndexComparer(1325), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1326), EntryFlags.Uppercase, 1327),
                new ResolvedBinding(new IndexComparer(1327), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1328), EntryFlags.Unassigned),
                new ResolvedBinding(new IndexComparer(1329), EntryFlags.Uppercase, 1377),
                new ResolvedBinding(new IndexComparer(1330), EntryFlags.Uppercase, 1378),
                new ResolvedBinding(new IndexComparer(1331), EntryFlags.Uppercase, 1379),
                new ResolvedBinding(new IndexComparer(1332), EntryFlags.Uppercase, 1380),
                new ResolvedBinding(new IndexComparer(1333), EntryFlags.Uppercase, 1381),
                new ResolvedBinding(new IndexComparer(1334), EntryFlags.Uppercase, 1382),
                new ResolvedBinding(new IndexComparer(1335), EntryFlags.Uppercase, 1383),
                new ResolvedBinding(new IndexComparer(1336), EntryFlags.Uppercase, 1384),
                new ResolvedBinding(new IndexComparer(1337), EntryFlags.Uppercase, 1385),
                new ResolvedBinding(new IndexComparer(1338), EntryFlags.Uppercase, 1386),
                new ResolvedBinding(new IndexComparer(1339), EntryFlags.Uppercase, 1387),
                new ResolvedBinding(new IndexComparer(1340), EntryFlags.Uppercase, 1388),
                new ResolvedBinding(new IndexComparer(1341), EntryFlags.Uppercase, 1389),
                new ResolvedBinding(new IndexComparer(1342), EntryFlags.Uppercase, 1390),
                new ResolvedBinding(new IndexComparer(1343), EntryFlags.Uppercase, 1391),
                new ResolvedBinding(new IndexComparer(1344), EntryFlags.Uppercase, 1392),
                new ResolvedBinding(new IndexComparer(1345), EntryFlags.Uppercase, 1393),
                new ResolvedBinding(new IndexComparer(1346), EntryFlags.Uppercase, 1394),
                new ResolvedBinding(new IndexComparer(1347), EntryFlags.Uppercase, 1395),
                new ResolvedBinding(new IndexComparer(1348), EntryFlags.Uppercase, 1396),
                new ResolvedBinding(new IndexComparer(1349), EntryFlags.Uppercase, 1397),
                new ResolvedBinding(new IndexComparer(1350), EntryFlags.Uppercase, 1398),
                new ResolvedBinding(new IndexComparer(1351), EntryFlags.Uppercase, 1399),
                new ResolvedBinding(new IndexComparer(1352), EntryFlags.Uppercase, 1400),
                new ResolvedBinding(new IndexComparer(1353), EntryFlags.Uppercase, 1401),
                new ResolvedBinding(new IndexComparer(1354), EntryFlags.Uppercase, 1402),
                new ResolvedBinding(new IndexComparer(1355), EntryFlags.Uppercase, 1403),
                new ResolvedBinding(new IndexComparer(1356), EntryFlags.Uppercase, 1404),
                new ResolvedBinding(new IndexComparer(1357), EntryFlags.Uppercase, 1405),
                new ResolvedBinding(new IndexComparer(1358), EntryFlags.Uppercase, 1406),
                new ResolvedBinding(new IndexComparer(1359), EntryFlags.Uppercase, 1407),
                new ResolvedBinding(new IndexComparer(1360), EntryFlags.Uppercase, 1408),
                new ResolvedBinding(new IndexComparer(1361), EntryFlags.Uppercase, 1409),
                new ResolvedBinding(new IndexComparer(1362), EntryFlags.Uppercase, 1410),
                new ResolvedBinding(new IndexComparer(1363), EntryFlags.Uppercase, 1411),
                new ResolvedBinding(new IndexComparer(1364), EntryFlags.Uppercase, 1412),
                new ResolvedBinding(new IndexComparer(1365), EntryFlags.Uppercase, 1413),
                new ResolvedBinding(new IndexComparer(1366), EntryFlags.Uppercase, 1414),
                new ResolvedBinding(new RangeValidator(1367,1368), EntryFlags.Unassigned),
                new ResolvedBinding(new IndexComparer(1369), EntryFlags.None),
                new ResolvedBinding(new RangeValidator(1370,1375), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new IndexComparer(1376), EntryFlags.Unassigned),
                new ResolvedBinding(new RangeValidator(1377,1414), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1415), EntryFlags.Uppercase, 1381, 1410),
                new ResolvedBinding(new IndexComparer(1416), EntryFlags.Unassigned),
                new ResolvedBinding(new IndexComparer(1417), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new IndexComparer(1418), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new RangeValidator(1419,1420), EntryFlags.Unassigned),
                new ResolvedBinding(new RangeValidator(1421,1422), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new IndexComparer(1423), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new IndexComparer(1424), EntryFlags.Unassigned),
                new ResolvedBinding(new RangeValidator(1425,1441), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1442), EntryFlags.None),
                new ResolvedBinding(new RangeValidator(1443,1455), EntryFlags.None),
                new ResolvedBinding(new RangeValidator(1456,1465), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1466), EntryFlags.None),
                new ResolvedBinding(new RangeValidator(1467,1469), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1470), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new IndexComparer(1471), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1472), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new RangeValidator(1473,1474), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1475), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new IndexComparer(1476), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1477), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1478), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new IndexComparer(1479), EntryFlags.None),
                new ResolvedBinding(new RangeValidator(1480,1487), EntryFlags.Unassigned),
                new ResolvedBinding(new RangeValidator(1488,1514), EntryFlags.None),
                new ResolvedBinding(new RangeValidator(1515,1519), EntryFlags.Unassigned),
                new ResolvedBinding(new RangeValidator(1520,1524), EntryFlags.None),
                new ResolvedBinding(new RangeValidator(1525,1535), EntryFlags.Unassigned),
                new ResolvedBinding(new RangeValidator(1536,1539), EntryFlags.Unassigned),
                new ResolvedBinding(new IndexComparer(1540), EntryFlags.Unassigned),
                new ResolvedBinding(new IndexComparer(1541), EntryFlags.Unassigned),
                new ResolvedBinding(new RangeValidator(1542,1546), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new IndexComparer(1547), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new IndexComparer(1548), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new RangeValidator(1549,1551), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new RangeValidator(1552,1557), EntryFlags.None),
                new ResolvedBinding(new RangeValidator(1558,1562), EntryFlags.None),
                new ResolvedBinding(new IndexComparer(1563), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new IndexComparer(1564), EntryFlags.Unassigned),
                new ResolvedBinding(new IndexComparer(1565), EntryFlags.Unassigned),
                new ResolvedBinding(new IndexComparer(1566), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new IndexComparer(1567), EntryFlags.None, JoiningType2.NonJoining),
                new ResolvedBinding(new IndexComparer(1568), EntryFlags.None)
            };
        // The array is returned exactly as written, without sorting or merging, so callers see the
        // entries in the order listed. Neighbouring entries with equal flags stay separate:
        // 1443–1455 and 1456–1465 are both None, and 1525–1535, 1536–1539, 1540 and 1541 are all
        // Unassigned.
        return bindings;
    }
}
