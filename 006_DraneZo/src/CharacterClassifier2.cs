internal sealed partial class CharacterClassifier2 : INumberCodec {
    /// <summary>
    /// Shared object handed out by GetInstance. It is assigned once, in the static constructor, so
    /// every caller of GetInstance receives the same reference.
    /// </summary>
    private static CharacterClassifier2 instance;
    /// <summary>
    /// The runtime runs a static constructor once per type, before the first access to a static
    /// member. So instance is already set when GetInstance first returns, and concurrent first
    /// calls cannot build two objects.
    /// </summary>
    static CharacterClassifier2() {
        instance = new CharacterClassifier2();
    }
    /// <summary>
    /// Returns the object built by the static constructor; repeated calls return the same
    /// reference.
    /// </summary>
    public static CharacterClassifier2 GetInstance() {
        return instance;
    }
    /// <summary>
    /// Maps a code point to a small count by table lookup. Values named in the switch return a
    /// fixed count between 2 and 25; every other value returns 1 or 0, depending on FormatCode. The
    /// parameter is unsigned, so there is no negative input to handle, and any value above the
    /// largest case label simply falls to the FormatCode check. The possible results are 0, 1, 2,
    /// 3, 4, 5, 7, 9, 10, 15, 18, 19, 23 and 25.
    /// </summary>
    public int CountDigits(uint codePoint) {
        // Each case group is a set of individual values, not a range, so a value lying between two
        // listed neighbours is not covered. For example, 1037 sits between 1036 and 1038 in the
        // first group but is not listed, so it skips the table and gets its result from
        // FormatCode.
        switch (codePoint)
        {
            // The largest group; every value here yields 2. The order of the groups has no effect
            // on the result, because C# rejects duplicate case labels at compile time, so each
            // value can appear in only one group.
            case 32U:
            case 124U:
            case 160U:
            case 173U:
            case 175U:
            case 181U:
            case 183U:
            case 266U:
            case 267U:
            case 272U:
            case 273U:
            case 278U:
            case 279U:
            case 288U:
            case 289U:
            case 290U:
            case 291U:
            case 304U:
            case 310U:
            case 311U:
            case 315U:
            case 316U:
            case 319U:
            case 320U:
            case 325U:
            case 326U:
            case 329U:
            case 336U:
            case 337U:
            case 342U:
            case 343U:
            case 354U:
            case 355U:
            case 368U:
            case 369U:
            case 379U:
            case 380U:
            case 383U:
            case 510U:
            case 511U:
            case 700U:
            case 701U:
            case 732U:
            case 768U:
            case 769U:
            case 771U:
            case 777U:
            case 803U:
            case 901U:
            case 962U:
            case 977U:
            case 978U:
            case 981U:
            case 982U:
            case 1025U:
            case 1026U:
            case 1027U:
            case 1028U:
            case 1029U:
            case 1030U:
            case 1031U:
            case 1032U:
            case 1033U:
            case 1034U:
            case 1035U:
            case 1036U:
            case 1038U:
            case 1039U:
            case 1040U:
            case 1041U:
            case 1042U:
            case 1043U:
            case 1044U:
            case 1045U:
            case 1046U:
            case 1047U:
            case 1048U:
            case 1049U:
            case 1050U:
            case 1051U:
            case 1052U:
            case 1053U:
            case 1054U:
            case 1055U:
            case 1056U:
            case 1057U:
            case 1058U:
            case 1059U:
            case 1060U:
            case 1061U:
            case 1062U:
            case 1063U:
            case 1064U:
            case 1065U:
            case 1066U:
            case 1067U:
            case 1068U:
            case 1069U:
            case 1070U:
            case 1071U:
            case 1072U:
            case 1073U:
            case 1074U:
            case 1075U:
            case 1076U:
            case 1077U:
            case 1078U:
            case 1079U:
            case 1080U:
            case 1081U:
            case 1082U:
            case 1083U:
            case 1084U:
            case 1085U:
            case 1086U:
            case 1087U:
            case 1088U:
            case 1089U:
            case 1090U:
            case 1091U:
            case 1092U:
            case 1093U:
            case 1094U:
            case 1095U:
            case 1096U:
            case 1097U:
            case 1098U:
            case 1099U:
            case 1100U:
            case 1101U:
            case 1102U:
            case 1103U:
            case 1105U:
            case 1106U:
            case 1107U:
            case 1108U:
            case 1109U:
            case 1110U:
            case 1111U:
            case 1112U:
            case 1113U:
            case 1114U:
            case 1115U:
            case 1116U:
            case 1118U:
            case 1119U:
            case 1122U:
            case 1123U:
            case 1138U:
            case 1139U:
            case 1140U:
            case 1141U:
            case 1168U:
            case 1169U:
            case 1241U:
            case 1430U:
            case 1431U:
            case 1435U:
            case 1443U:
            case 1444U:
            case 1445U:
            case 1446U:
            case 1447U:
            case 1450U:
            case 1470U:
            case 1472U:
            case 1473U:
            case 1474U:
            case 1475U:
            case 1520U:
            case 1521U:
            case 1522U:
            case 1548U:
            case 1563U:
            case 1567U:
            case 1570U:
            case 1571U:
            case 1572U:
            case 1573U:
            case 1574U:
            case 1575U:
            case 1576U:
            case 1577U:
            case 1578U:
            case 1579U:
            case 1580U:
            case 1581U:
            case 1582U:
            case 1583U:
            case 1584U:
            case 1586U:
            case 1587U:
            case 1588U:
            case 1589U:
            case 1590U:
            case 1591U:
            case 1592U:
            case 1593U:
            case 1594U:
            case 1601U:
            case 1602U:
            case 1603U:
            case 1605U:
            case 1606U:
            case 1607U:
            case 1608U:
            case 1609U:
            case 1610U:
            case 1642U:
            case 1643U:
            case 1644U:
            case 1657U:
            case 1662U:
            case 1670U:
            case 1672U:
            case 1681U:
            case 1688U:
            case 1700U:
            case 1711U:
            case 1722U:
            case 1729U:
            case 1746U:
            case 8204U:
            case 8213U:
            case 8215U:
            case 8219U:
            case 8229U:
            case 8353U:
            case 8356U:
            case 8364U:
            case 8453U:
            case 8467U:
            case 8470U:
            case 8486U:
            case 8616U:
            case 8656U:
            case 8658U:
            case 8660U:
            case 8704U:
            case 8707U:
            case 8710U:
            case 8711U:
            case 8713U:
            case 8735U:
            case 8764U:
            case 8773U:
            case 8834U:
            case 8835U:
            case 8838U:
            case 8839U:
            case 8853U:
            case 8855U:
            case 8976U:
            case 8992U:
            case 8993U:
            case 9617U:
            case 9618U:
            case 9619U:
            case 9632U:
            case 9633U:
            case 9642U:
            case 9643U:
            case 9644U:
            case 9650U:
            case 9658U:
            case 9660U:
            case 9668U:
            case 9675U:
            case 9679U:
            case 9688U:
            case 9689U:
            case 9702U:
            case 9786U:
            case 9787U:
            case 9788U:
            case 9792U:
            case 9794U:
            case 9824U:
            case 9827U:
            case 9829U:
            case 9835U:
            case 64300U:
            case 64301U:
            case 64305U:
            case 64306U:
            case 64307U:
            case 64308U:
            case 64310U:
            case 64312U:
            case 64313U:
            case 64314U:
            case 64315U:
            case 64316U:
            case 64318U:
            case 64320U:
            case 64321U:
            case 64324U:
            case 64326U:
            case 64327U:
            case 64329U:
            case 64380U:
            case 65166U:
            case 65184U:
            case 65192U:
            case 65255U:
            case 65258U:
            case 65260U:
            case 65268U:
            {
                return 2;
            }
            // Values yielding 3. For example, CountDigits(1585) returns 3, even though its
            // neighbours 1584 and 1586 are in the group that returns 2.
            case 1469U:
            case 1471U:
            case 1488U:
            case 1489U:
            case 1490U:
            case 1492U:
            case 1493U:
            case 1494U:
            case 1495U:
            case 1496U:
            case 1497U:
            case 1499U:
            case 1501U:
            case 1502U:
            case 1503U:
            case 1504U:
            case 1505U:
            case 1506U:
            case 1507U:
            case 1508U:
            case 1509U:
            case 1510U:
            case 1513U:
            case 1514U:
            case 1585U:
            case 1604U:
            case 1613U:
            case 1616U:
            case 1617U:
            case 1618U:
            case 1632U:
            case 1633U:
            case 1634U:
            case 1635U:
            case 1636U:
            case 1637U:
            case 1638U:
            case 1639U:
            case 1640U:
            case 1641U:
            case 1645U:
            case 64298U:
            case 64299U:
            case 64330U:
            case 64331U:
            case 65247U:
            case 65267U:
            {
                return 3;
            }
            // Values yielding 4. Several groups interleave within the same numeric band, so
            // membership has to be read from the labels rather than inferred from position.
            case 1425U:
            case 1600U:
            case 1611U:
            case 1612U:
            case 1614U:
            case 1615U:
            case 8362U:
            case 64287U:
            case 64309U:
            case 65252U:
            {
                return 4;
            }
            // Single-value groups like this one map exactly one code point to its count:
            // CountDigits(1468) returns 5.
            case 1468U:
            {
                return 5;
            }
            // 1498 and 1500 return 7, while 1499, which lies between them, belongs to the group
            // returning 3.
            case 1498U:
            case 1500U:
            {
                return 7;
            }
            case 1459U:
            {
                return 9;
            }
            // 1569 is the only value yielding 10; 1570, right after it, is in the group returning
            // 2.
            case 1569U:
            {
                return 10;
            }
            // Values yielding 15. The run from 1457 to 1467 is split: 1459 returns 9, 1464 returns
            // 25 and 1465 returns 19. 1466 appears in no case label at all, so it reaches the
            // FormatCode check.
            case 1457U:
            case 1458U:
            case 1460U:
            case 1461U:
            case 1462U:
            case 1463U:
            case 1467U:
            {
                return 15;
            }
            // 1456 returns 18. Its neighbour 1457 starts the group returning 15, and 1455 is
            // unlisted, so it falls to FormatCode.
            case 1456U:
            {
                return 18;
            }
            case 1465U:
            {
                return 19;
            }
            // Values yielding 23, the second-highest count; only 1464 returns more.
            case 1491U:
            case 1511U:
            case 1512U:
            {
                return 23;
            }
            case 1464U:
            {
                return 25;
            }
        }
        // Reached only for values absent from every case label, so FormatCode is never called for
        // a listed value and the table always takes precedence. A non-null, non-empty string from
        // FormatCode yields 1. For unlisted values such as 1037 or 1466, this call is the only
        // thing that decides between 1 and 0.
        if (!string.IsNullOrEmpty(FormatCode(codePoint)))
        {
            return 1;
        }
        // A null or empty result from FormatCode yields 0, the lowest value this method returns,
        // which also sets it apart from every listed code point.
        return 0;
    }
}
