internal sealed partial class CodePointClassifier : CodePointNameTable {
    /// <summary>
    /// Holds the one shared classifier. The static constructor assigns it before any static member
    /// can be reached, so GetInstance never sees it unset.
    /// </summary>
    private static CodePointClassifier instance;
    /// <summary>
    /// Runs once per application domain, before the first use of the type. This is the only place
    /// an instance is created.
    /// </summary>
    static CodePointClassifier() {
        instance = new CodePointClassifier();
    }
    /// <summary>
    /// Hands every caller the same object. Classify reads no fields of its own and changes none, so
    /// sharing that object adds no per-caller state.
    /// </summary>
    public static CodePointClassifier GetInstance() {
        return instance;
    }
    /// <summary>
    /// Maps a code point to a small group number. First it narrows the value to one of six ranges
    /// by testing falling thresholds in turn. Then it checks that range's explicit case list. A
    /// value listed there returns its fixed number even if GetName knows it. A value not listed
    /// falls through to the name test at the end, which gives 1 for a non-empty name and 0
    /// otherwise. For example, 32 gives 2 at once, while 33 depends only on GetName.
    /// </summary>
    public int Classify(uint a) {
        // Each else-if below is reached only when every earlier threshold failed, so each range
        // also has an implied upper bound. The ranges are 8357 and up, 702 to 8356, 292 to 701,
        // 176 to 291, 125 to 175, and 0 to 124. Every case label must sit in the range whose
        // switch lists it, or that label can never match.
        if (a > 8356u)
        {
            // Covers values of 8357 and above. The int case constants are compared against the
            // uint argument, and no label here is below 8357. A value above 8356 that is not
            // listed, such as 8400, skips every group and goes to the name test.
            switch (a)
            {
            // These four values get 4 in this range. The same number 4 is also given to a
            // different set in the 702 to 8356 range, so one return value does not mark a single
            // contiguous block.
            case 8362:
            case 64287:
            case 64309:
            case 65252:
            {
                return 4;
            }
            // This is the largest group in the top range. Its values are spread widely, so a value
            // that only lies between two of them is not included.
            case 8364:
            case 8453:
            case 8467:
            case 8470:
            case 8486:
            case 8616:
            case 8656:
            case 8658:
            case 8660:
            case 8704:
            case 8707:
            case 8710:
            case 8711:
            case 8713:
            case 8735:
            case 8764:
            case 8773:
            case 8834:
            case 8835:
            case 8838:
            case 8839:
            case 8853:
            case 8855:
            case 8976:
            case 8992:
            case 8993:
            case 9617:
            case 9618:
            case 9619:
            case 9632:
            case 9633:
            case 9642:
            case 9643:
            case 9644:
            case 9650:
            case 9658:
            case 9660:
            case 9668:
            case 9675:
            case 9679:
            case 9688:
            case 9689:
            case 9702:
            case 9786:
            case 9787:
            case 9788:
            case 9792:
            case 9794:
            case 9824:
            case 9827:
            case 9829:
            case 9835:
            case 64300:
            case 64301:
            case 64305:
            case 64306:
            case 64307:
            case 64308:
            case 64310:
            case 64312:
            case 64313:
            case 64314:
            case 64315:
            case 64316:
            case 64318:
            case 64320:
            case 64321:
            case 64324:
            case 64326:
            case 64327:
            case 64329:
            case 64380:
            case 65166:
            case 65184:
            case 65192:
            case 65255:
            case 65258:
            case 65260:
            case 65268:
            {
                return 2;
            }
            // These six values alone get 3 in the top range.
            case 64298:
            case 64299:
            case 64330:
            case 64331:
            case 65247:
            case 65267:
            {
                return 3;
            }
            }
        }
        else if (a > 701u)
        {
            // Covers 702 to 8356 inclusive. Its labels start at 732, so 702 to 731 always fall
            // through to the name test. The last label, 8356, is the exact value where the top
            // range begins, so no value is claimed by two ranges.
            switch (a)
            {
            case 732:
            case 768:
            case 769:
            case 771:
            case 777:
            case 803:
            case 901:
            case 962:
            case 977:
            case 978:
            case 981:
            case 982:
            case 1025:
            case 1026:
            case 1027:
            case 1028:
            case 1029:
            case 1030:
            case 1031:
            case 1032:
            case 1033:
            case 1034:
            case 1035:
            case 1036:
            case 1038:
            case 1039:
            case 1040:
            case 1041:
            case 1042:
            case 1043:
            case 1044:
            case 1045:
            case 1046:
            case 1047:
            case 1048:
            case 1049:
            case 1050:
            case 1051:
            case 1052:
            case 1053:
            case 1054:
            case 1055:
            case 1056:
            case 1057:
            case 1058:
            case 1059:
            case 1060:
            case 1061:
            case 1062:
            case 1063:
            case 1064:
            case 1065:
            case 1066:
            case 1067:
            case 1068:
            case 1069:
            case 1070:
            case 1071:
            case 1072:
            case 1073:
            case 1074:
            case 1075:
            case 1076:
            case 1077:
            case 1078:
            case 1079:
            case 1080:
            case 1081:
            case 1082:
            case 1083:
            case 1084:
            case 1085:
            case 1086:
            case 1087:
            case 1088:
            case 1089:
            case 1090:
            case 1091:
            case 1092:
            case 1093:
            case 1094:
            case 1095:
            case 1096:
            case 1097:
            case 1098:
            case 1099:
            case 1100:
            case 1101:
            case 1102:
            case 1103:
            case 1105:
            case 1106:
            case 1107:
            case 1108:
            case 1109:
            case 1110:
            case 1111:
            case 1112:
            case 1113:
            case 1114:
            case 1115:
            case 1116:
            case 1118:
            case 1119:
            case 1122:
            case 1123:
            case 1138:
            case 1139:
            case 1140:
            case 1141:
            case 1168:
            case 1169:
            case 1241:
            case 1430:
            case 1431:
            case 1435:
            case 1443:
            case 1444:
            case 1445:
            case 1446:
            case 1447:
            case 1450:
            case 1470:
            case 1472:
            case 1473:
            case 1474:
            case 1475:
            case 1520:
            case 1521:
            case 1522:
            case 1548:
            case 1563:
            case 1567:
            case 1570:
            case 1571:
            case 1572:
            case 1573:
            case 1574:
            case 1575:
            case 1576:
            case 1577:
            case 1578:
            case 1579:
            case 1580:
            case 1581:
            case 1582:
            case 1583:
            case 1584:
            case 1586:
            case 1587:
            case 1588:
            case 1589:
            case 1590:
            case 1591:
            case 1592:
            case 1593:
            case 1594:
            case 1601:
            case 1602:
            case 1603:
            case 1605:
            case 1606:
            case 1607:
            case 1608:
            case 1609:
            case 1610:
            case 1642:
            case 1643:
            case 1644:
            case 1657:
            case 1662:
            case 1670:
            case 1672:
            case 1681:
            case 1688:
            case 1700:
            case 1711:
            case 1722:
            case 1729:
            case 1746:
            case 8204:
            case 8213:
            case 8215:
            case 8219:
            case 8229:
            case 8353:
            // 8356 is the highest value this switch can receive, because the first branch takes
            // everything above it.
            case 8356:
            {
                return 2;
            }
            // The groups from here down use return values other than 2, from 3 up to 25. Several
            // hold only one or two values, so moving a single label changes that value's result
            // without affecting its neighbours.
            case 1469:
            case 1471:
            case 1488:
            case 1489:
            case 1490:
            case 1492:
            case 1493:
            case 1494:
            case 1495:
            case 1496:
            case 1497:
            case 1499:
            case 1501:
            case 1502:
            case 1503:
            case 1504:
            case 1505:
            case 1506:
            case 1507:
            case 1508:
            case 1509:
            case 1510:
            case 1513:
            case 1514:
            case 1585:
            case 1604:
            case 1613:
            case 1616:
            case 1617:
            case 1618:
            case 1632:
            case 1633:
            case 1634:
            case 1635:
            case 1636:
            case 1637:
            case 1638:
            case 1639:
            case 1640:
            case 1641:
            case 1645:
            {
                return 3;
            }
            // This group gets 4, the same number the top range gives to its own small group.
            case 1425:
            case 1600:
            case 1611:
            case 1612:
            case 1614:
            case 1615:
            {
                return 4;
            }
            case 1468:
            {
                return 5;
            }
            // The only values that return 7.
            case 1498:
            case 1500:
            {
                return 7;
            }
            // Single-value groups such as this one, 1569 and 1456 each have a return number of
            // their own.
            case 1459:
            {
                return 9;
            }
            case 1569:
            {
                return 10;
            }
            case 1457:
            case 1458:
            case 1460:
            case 1461:
            case 1462:
            case 1463:
            case 1467:
            {
                return 15;
            }
            case 1456:
            {
                return 18;
            }
            case 1465:
            {
                return 19;
            }
            case 1491:
            case 1511:
            case 1512:
            {
                return 23;
            }
            case 1464:
            {
                return 25;
            }
            }
        }
        else if (a > 291u)
        {
            // Covers 292 to 701 and returns only 2. The labels 700 and 701 sit at the top edge,
            // since 702 goes to the range above.
            switch (a)
            {
            case 304:
            case 310:
            case 311:
            case 315:
            case 316:
            case 319:
            case 320:
            case 325:
            case 326:
            case 329:
            case 336:
            case 337:
            case 342:
            case 343:
            case 354:
            case 355:
            case 368:
            case 369:
            case 379:
            case 380:
            case 383:
            case 510:
            case 511:
            case 700:
            case 701:
            {
                return 2;
            }
            }
        }
        else if (a > 175u)
        {
            // Covers 176 to 291. 291 is the highest value this branch can receive, because
            // everything above it is taken earlier. Labels below 176 would never match here.
            switch (a)
            {
            case 181:
            case 183:
            case 266:
            case 267:
            case 272:
            case 273:
            case 278:
            case 279:
            case 288:
            case 289:
            case 290:
            case 291:
            {
                return 2;
            }
            }
        }
        else if (a > 124u)
        {
            // Covers 125 to 175 with direct comparisons instead of a switch. 175 is the highest
            // value this branch can receive and is included.
            if (a == 160u || a == 173u || a == 175u)
            {
                return 2;
            }
        }
        else if (a == 32u || a == 124u)
        {
            // Only 32 and 124 get a fixed result among 0 to 124. Every other value in that range,
            // including 0, is decided by the name test.
            return 2;
        }
        // The fallback for every value that no explicit case claimed. A null name and an empty
        // name are treated alike, so only a name with at least one character gives 1.
        if (!string.IsNullOrEmpty(GetName(a)))
        {
            return 1;
        }
        // Returned when no case matched and GetName gave null or an empty string. Values not
        // classified anywhere also end up here.
        return 0;
    }
}
