/*
 * Converts between stored integer codes and XmlDataType values in both directions. Each code from
 * 8450 through 8493 maps to one specific XML Schema type, and FromXmlDataType returns that same
 * code for the type, so these codes round-trip unchanged. The code 8449 and XsAnyType map to each
 * other. Every other code, listed or not, yields XsAnyType and comes back as 8449, so such codes
 * do not survive a round trip.
 */
namespace Aspose.Cells.Xls
{
	internal class XlsHelper
	{
		/// <summary>
		/// Example: 8485 gives XsString, while 4096 or 9999 give XsAnyType.
		/// </summary>
		internal static XmlDataType ToXmlDataType(int v)
		{
			switch (v)
			{
			// These listed codes give the same result as the default branch below.
			case 4096:
			case 4097:
			case 4098:
			case 4099:
			case 4352:
			case 4353:
			case 4354:
			case 4355:
			case 8192:
			case 8448:
			case 8449:
				return XmlDataType.XsAnyType;
			case 8450:
				return XmlDataType.XsAnyURI;
			case 8451:
				return XmlDataType.XsBase64Binary;
			case 8452:
				return XmlDataType.XsBoolean;
			case 8453:
				return XmlDataType.XsByte;
			case 8454:
				return XmlDataType.XsDate;
			case 8455:
				return XmlDataType.XsDateTime;
			case 8456:
				return XmlDataType.XsGDay;
			case 8457:
				return XmlDataType.XsDecimal;
			case 8458:
				return XmlDataType.XsDouble;
			case 8459:
				return XmlDataType.XsDuration;
			case 8460:
				return XmlDataType.XsENTITIES;
			case 8461:
				return XmlDataType.XsENTITY;
			case 8462:
				return XmlDataType.XsFloat;
			case 8463:
				return XmlDataType.XsHexBinary;
			case 8464:
				return XmlDataType.XsID;
			case 8465:
				return XmlDataType.XsIDREF;
			case 8466:
				return XmlDataType.XsIDREFS;
			case 8467:
				return XmlDataType.XsInt;
			case 8468:
				return XmlDataType.XsInteger;
			case 8469:
				return XmlDataType.XsLanguage;
			case 8470:
				return XmlDataType.XsLong;
			case 8471:
				return XmlDataType.XsGMonth;
			case 8472:
				return XmlDataType.XsGMonthDay;
			case 8473:
				return XmlDataType.XsName;
			case 8474:
				return XmlDataType.XsNCName;
			case 8475:
				return XmlDataType.XsNegativeInteger;
			case 8476:
				return XmlDataType.XsNMTOKEN;
			case 8477:
				return XmlDataType.XsNMTOKENS;
			case 8478:
				return XmlDataType.XsNonNegativeInteger;
			case 8479:
				return XmlDataType.XsNonPositiveInteger;
			case 8480:
				return XmlDataType.XsNormalizedString;
			case 8481:
				return XmlDataType.XsNOTATION;
			case 8482:
				return XmlDataType.XsPositiveInteger;
			case 8483:
				return XmlDataType.XsQName;
			case 8484:
				return XmlDataType.XsShort;
			case 8485:
				return XmlDataType.XsString;
			case 8486:
				return XmlDataType.XsTime;
			case 8487:
				return XmlDataType.XsToken;
			case 8488:
				return XmlDataType.XsUnsignedByte;
			case 8489:
				return XmlDataType.XsUnsignedInt;
			case 8490:
				return XmlDataType.XsUnsignedLong;
			case 8491:
				return XmlDataType.XsUnsignedShort;
			case 8492:
				return XmlDataType.XsGYear;
			case 8493:
				return XmlDataType.XsGYearMonth;
			// These listed codes also give XsAnyType, the same result as the default branch.
			case 2048:
			case 8703:
			case 8704:
			case 9216:
			case 10240:
			case 16384:
			case 16385:
			case 16386:
			case 16387:
			case 16640:
			case 16641:
			case 16642:
			case 16643:
			case 16644:
			case 18433:
			case 18434:
			case 18435:
				return XmlDataType.XsAnyType;
			default:
				return XmlDataType.XsAnyType;
			}
		}

		/// <summary>
		/// Inverse of ToXmlDataType for the codes 8449 to 8493; a value not listed here falls back
		/// to 8449, the same code as XsAnyType.
		/// </summary>
		internal static int FromXmlDataType(XmlDataType v)
		{
			switch (v)
			{
			case XmlDataType.XsString:
				return 8485;
			case XmlDataType.XsNormalizedString:
				return 8480;
			case XmlDataType.XsToken:
				return 8487;
			case XmlDataType.XsByte:
				return 8453;
			case XmlDataType.XsUnsignedByte:
				return 8488;
			case XmlDataType.XsBase64Binary:
				return 8451;
			case XmlDataType.XsHexBinary:
				return 8463;
			case XmlDataType.XsInteger:
				return 8468;
			case XmlDataType.XsPositiveInteger:
				return 8482;
			case XmlDataType.XsNegativeInteger:
				return 8475;
			case XmlDataType.XsNonPositiveInteger:
				return 8479;
			case XmlDataType.XsNonNegativeInteger:
				return 8478;
			case XmlDataType.XsInt:
				return 8467;
			case XmlDataType.XsUnsignedInt:
				return 8489;
			case XmlDataType.XsLong:
				return 8470;
			case XmlDataType.XsUnsignedLong:
				return 8490;
			case XmlDataType.XsShort:
				return 8484;
			case XmlDataType.XsUnsignedShort:
				return 8491;
			case XmlDataType.XsDecimal:
				return 8457;
			case XmlDataType.XsFloat:
				return 8462;
			case XmlDataType.XsDouble:
				return 8458;
			case XmlDataType.XsBoolean:
				return 8452;
			case XmlDataType.XsTime:
				return 8486;
			case XmlDataType.XsDateTime:
				return 8455;
			case XmlDataType.XsDuration:
				return 8459;
			case XmlDataType.XsDate:
				return 8454;
			case XmlDataType.XsGMonth:
				return 8471;
			case XmlDataType.XsGYear:
				return 8492;
			case XmlDataType.XsGYearMonth:
				return 8493;
			case XmlDataType.XsGDay:
				return 8456;
			case XmlDataType.XsGMonthDay:
				return 8472;
			case XmlDataType.XsName:
				return 8473;
			case XmlDataType.XsQName:
				return 8483;
			case XmlDataType.XsNCName:
				return 8474;
			case XmlDataType.XsAnyURI:
				return 8450;
			case XmlDataType.XsLanguage:
				return 8469;
			case XmlDataType.XsID:
				return 8464;
			case XmlDataType.XsIDREF:
				return 8465;
			case XmlDataType.XsIDREFS:
				return 8466;
			case XmlDataType.XsENTITY:
				return 8461;
			case XmlDataType.XsENTITIES:
				return 8460;
			case XmlDataType.XsNOTATION:
				return 8481;
			case XmlDataType.XsNMTOKEN:
				return 8476;
			case XmlDataType.XsNMTOKENS:
				return 8477;
			case XmlDataType.XsAnyType:
				return 8449;
			default:
				return 8449;
			}
		}
	}
}
