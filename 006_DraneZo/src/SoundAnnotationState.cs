/*
 * Holds a set of values in plain fields and flattens them into two keyed tables for IGlyphTables.
 * GetTablesA emits three attribute entries built from modeKind, soundName and actionItem.
 * GetTablesB emits twenty relation entries, one for each other instance field declared here, in a
 * fixed order. Seven fields have Get/Set pairs here, and whatever was last assigned to a field,
 * null included, is what the next table call publishes. A static table of integer keys and display
 * names is filled once when the type is first used, and LookupName reads it, returning the key's
 * digits when the key is absent.
 */
using System;
using System.Collections.Generic;

internal sealed partial class SoundAnnotationState : IGlyphTables
{
	/// <summary>
	/// Each of these twenty fields starts as null and is passed unchanged to GetTablesB, so a field
	/// that was never assigned still produces an entry, carrying null.
	/// </summary>
	private NamedTextValue fileEntry = null;
	private NamedTextValue headerEntry = null;
	private CounterHolder fileStreamEntry = null;
	private NamedTextValue primaryProfile = null;
	private NamedTextValue xyzEntry = null;
	private NamedTextValue rgbEntry = null;
	private BooleanFlag2 redEntry = null;
	private BooleanFlag2 greenEntry = null;
	private BooleanFlag2 blueEntry = null;
	private BooleanFlag2 whitePointEntry = null;
	private BooleanFlag2 blackPointEntry = null;
	private BooleanFlag2 luminanceEntry = null;
	private BooleanFlag2 descriptionEntry = null;
	private ObjectReference2 typeEntry = null;
	private ChildContainer4 widgetEntry = null;
	private DocumentStyle resourceEntry = null;
	private DocumentOptions4 gammaEntry = null;
	private DocumentOptions2 patternEntry = null;
	private FrameSettings printGamutEntry = null;
	private ControlSetup iccCacheEntry = null;
	/// <summary>
	/// There is no initializer, so until SetModeKind is called this holds the enum's default value
	/// (numeric zero), and GetTablesA converts that default to text.
	/// </summary>
	private ModeKind modeKind;
	/// <summary>
	/// Published under the key "name" by GetTablesA, as null until SetSoundName stores something.
	/// </summary>
	private string soundName = null;
	private BooleanFlag2 actionItem = null;

	/// <summary>
	/// Shared by every instance and filled only in the static constructor, which the runtime
	/// completes before any other member of the class is used, so LookupName never sees a partly
	/// filled table.
	/// </summary>
	private static Dictionary<int, string> profileNames = new Dictionary<int, string>();

	/// <summary>
	/// Dictionary.Add throws on a key that is already present, and an exception here fails type
	/// initialization and leaves the class unusable, so every added key must be new. The keys added
	/// run from 0 to 91 and from 94 to 266.
	/// </summary>
	static SoundAnnotationState()
	{
	 // Only the key-to-name pairs matter for lookup, and the order of these calls has no effect on
	 // results.
	 profileNames.Add(0, "sRGB IEC61966-2.1");
	 profileNames.Add(1, "ISO Coated v2 (PRIVILIX)");
	 profileNames.Add(2, "ISO Coated v2 300% (basICColor)");
	 profileNames.Add(3, "ISO Coated V2 300% (PRIVILIX)");
	 profileNames.Add(4, "ISO Coated V2 Grey 1 Curve");
	 profileNames.Add(5, "ISO Coated V2 Grey 2.2 Curve");
	 profileNames.Add(6, "ISO Coated V2 Grey 3 TRC Curve");
	 profileNames.Add(7, "ISO Coated V2 Grey S CURVE");
	 profileNames.Add(8, "ISO Uncoated (basICColor)");
	 profileNames.Add(9, "ISO Uncoated Grey 1 Curve");
	 profileNames.Add(10, "ISO Uncoated Grey 2.2 Curve");
	 profileNames.Add(11, "ISO Uncoated Grey 3 TRC Curve");
	 profileNames.Add(12, "ISO Uncoated V2 Grey S CURVE");
	 profileNames.Add(13, "ISO Uncoated V2 300% (PRIVILIX)");
	 profileNames.Add(14, "ISO Uncoated Yellowish (basICColor)");
	 profileNames.Add(15, "ISO Web Coated (basICColor)");
	 profileNames.Add(16, "ISO Web Coated Grey 1 Curve");
	 profileNames.Add(17, "ISO Web Coated Grey 2.2 Curve");
	 profileNames.Add(18, "ISO Web Coated Grey 3 TRC Curve");
	 profileNames.Add(19, "ISO Web Coated Grey S CURVE");
	 profileNames.Add(20, "Japan Color 2001 Coated (PRIVILIX)");
	 profileNames.Add(21, "Japan Color 2001 Uncoated (PRIVILIX)");
	 profileNames.Add(22, "JapanColor2001Coated");
	 profileNames.Add(23, "JapanColor2001Uncoated");
	 profileNames.Add(24, "JapanColor2002Newspaper");
	 profileNames.Add(25, "JapanColor2003WebCoated");
	 profileNames.Add(26, "JapanWebCoated");
	 profileNames.Add(27, "Japan Standard 1 Curve");
	 profileNames.Add(28, "Japan Standard 2.2 Curve");
	 profileNames.Add(29, "Japan Standard 3 TRC Curve");
	 profileNames.Add(30, "Japan Standard S CURVE");
	 profileNames.Add(31, "Photoshop 5 Default sRGB");
	 profileNames.Add(32, "Photoshop 5 Default AppleRGB");
	 profileNames.Add(33, "Photoshop 5 Default ColorMatch");
	 profileNames.Add(34, "sRGB IEC61966-2.1 (Variant 1)");
	 profileNames.Add(35, "Generic Grayscale Gamma 2.2 Profile");
	 profileNames.Add(36, "ANSI FIPP 56-2000 (SWOP) (85.L.a,b)");
	 profileNames.Add(37, "Domino 10 (ISO 12647-2:2004)");
	 profileNames.Add(38, "Domino 20 (ISO 12647-2:2004)");
	 profileNames.Add(39, "Euroscale Coated");
	 profileNames.Add(40, "Euroscale Coated v2 (PRIVILIX)");
	 profileNames.Add(41, "Euroscale Uncoated");
	 profileNames.Add(42, "Eye One Match 3 UV");
	 profileNames.Add(43, "Eye One Publish 3 UV");
	 profileNames.Add(44, "Euroscale Uncoated v2 (PRIVILIX)");
	 profileNames.Add(45, "Euroscale Uncoated v2 Invalid TRC");
	 profileNames.Add(46, "Euroscale Uncoated v2 Rev TRC (TVI) UCR");
	 profileNames.Add(47, "Euroscale Uncoated v2 Rev TRC (TVI) UCR, GCR");
	 profileNames.Add(48, "FOGRA27 (ISO 12647-2:2004)");
	 profileNames.Add(49, "FOGRA28 (ISO 12647-2:2004)");
	 profileNames.Add(50, "FOGRA29 (ISO 12647-2:2004)");
	 profileNames.Add(51, "FOGRA39 (ISO 12647-2:2004)");
	 profileNames.Add(52, "FOGRA39 (ISO 12647-2:2004) Invalid TRC (TVI) UCR");
	 profileNames.Add(53, "FOGRA39 (ISO 12647-2:2004) Rev TRC (TVI)");
	 profileNames.Add(54, "FOGRA39 (ISO 12647-2:2004) Rev TRC (TVI) UCR");
	 profileNames.Add(55, "FOGRA39 (ISO 12647-2:2004) UCR");
	 profileNames.Add(56, "FOGRA47 (ISO 12647-2:2004)");
	 profileNames.Add(57, "FOGRA50 (ISO 12647-2:2004)");
	 profileNames.Add(58, "FOGRA51 (ISO 12647-2:2004)");
	 profileNames.Add(59, "lnvalid Profile Class");
	 profileNames.Add(60, "ISO 15930-1_2001 (1) CMYK");
	 profileNames.Add(61, "lnvalid Colour Space in Output Profile");
	 profileNames.Add(62, "Commercial and special offset print acc. to ISO 12647-2:2004 / Amd 1, paper type 3 or 4 glossy");
	 profileNames.Add(63, "Commercial and special offset print acc. to ISO 12647-2:2004 / Amd 1, paper type 3 or 4 matte");
	 profileNames.Add(64, "IFRA26");
	 profileNames.Add(65, "IFRAtrack_PremierPrestige10i");
	 profileNames.Add(66, "IsoCoated_IFRA27");
	 profileNames.Add(67, "IsoCoatedYellowish_IFRA40");
	 profileNames.Add(68, "IsoCoatedYellowish_IFRA41");
	 profileNames.Add(69, "IsoCoatedYellowish_IFRAtrack_t150");
	 profileNames.Add(70, "IsoWebCoated_IFRA35");
	 profileNames.Add(71, "IsoWebCoated_IFRA36");
	 profileNames.Add(72, "IsoWebCoated_IFRAtrack_t250");
	 profileNames.Add(73, "JapanColor_IFRA38");
	 profileNames.Add(74, "JapanColor_IFRA39");
	 profileNames.Add(75, "JapanColor_IFRAtrack_t195");
	 profileNames.Add(76, "JapanColor_IFRAtrack_t240");
	 profileNames.Add(77, "ColorLogic StandardColorSpace - Apple RGB");
	 profileNames.Add(78, "ColorLogic StandardColorSpace - CIE RGB");
	 profileNames.Add(79, "ColorLogic StandardColorSpace - CMYK");
	 profileNames.Add(80, "ColorLogic StandardColorSpace - ColorMatch RGB");
	 profileNames.Add(81, "ColorLogic StandardColorSpace - Gray");
	 profileNames.Add(82, "ColorLogic StandardColorSpace - HSL");
	 profileNames.Add(83, "ColorLogic StandardColorSpace - HSV");
	 profileNames.Add(84, "ColorLogic StandardColorSpace - Lab");
	 profileNames.Add(85, "ColorLogic StandardColorSpace - Wide Gamut RGB");
	 profileNames.Add(86, "ColorLogic StandardColorSpace - XYZ");
	 // These two names come from StringDecoder2.GetString rather than literals, so initializing
	 // this type also depends on that call returning without an exception.
	 profileNames.Add(87, StringDecoder2.GetString(1580676260));
	 profileNames.Add(88, StringDecoder2.GetString(1580676283));
	 profileNames.Add(89, "NewsPrintWhiteStandard");
	 profileNames.Add(90, "JPN1 Hybrid");
	 profileNames.Add(91, "JPN2 Hybrid");
	 // Keys 92 and 93 are never added, so LookupName(92) falls through to its fallback and returns
	 // "92".
	 profileNames.Add(94, "SpecPrintWhiteStandard");
	 profileNames.Add(95, "US Paper Standard");
	 profileNames.Add(96, "Uncoated Ink Standard");
	 profileNames.Add(97, "Uncoated Substrate Standard");
	 profileNames.Add(98, "USWebCoatedWhiteStandard");
	 profileNames.Add(99, "Western Standard 1 Curve");
	 profileNames.Add(100, "Western Standard 2.2 Curve");
	 profileNames.Add(101, "Western Standard 3 TRC Curve");
	 profileNames.Add(102, "Western Standard S CURVE");
	 profileNames.Add(103, "WideGamutStandard");
	 profileNames.Add(104, "Align RGB");
	 profileNames.Add(105, "MonitorRGB");
	 profileNames.Add(106, "SCRGBProfile");
	 profileNames.Add(107, "Adobe RGB (1998)");
	 profileNames.Add(108, "Apple RGB");
	 profileNames.Add(109, "ColorMatch RGB");
	 profileNames.Add(110, "GenericLab");
	 profileNames.Add(111, "ProPhoto RGB");
	 profileNames.Add(112, "ProPhoto RGB D65");
	 profileNames.Add(113, "sRGB color space");
	 profileNames.Add(114, "DCI-P3 RGB D65 contone file");
	 profileNames.Add(115, "DCI-P3 RGB D65 matte file (out)");
	 profileNames.Add(116, "SID XYZ.D02");
	 profileNames.Add(117, "Generic Cyan, Magenta, Yellow, Black");
	 profileNames.Add(118, "Generic Cyan, Magenta, Yellow, Black, Orange");
	 profileNames.Add(119, "Generic Red, Green, Blue, Orange, Violet (RGBOV)");
	 profileNames.Add(120, "Scene-referred gamma 1.0 RGB");
	 profileNames.Add(121, "Simulate LAB->sGray conversion");
	 profileNames.Add(122, "Scene-Referred RGB");
	 profileNames.Add(123, "Display sRGB");
	 profileNames.Add(124, "Display P3");
	 profileNames.Add(125, "Lightness only LUT");
	 profileNames.Add(126, "Wide color gamut RGB");
	 profileNames.Add(127, "Simulate RGB->sRGB linear conversion curve");
	 profileNames.Add(128, "Display P30");
	 profileNames.Add(129, "CIE XYZ conversion");
	 profileNames.Add(130, "Simulate RGB->xYCC conversion");
	 profileNames.Add(131, "Scene-referred gamma 1.0 to 0.75 XYZ");
	 profileNames.Add(132, "Simulate Generic conversion");
	 profileNames.Add(133, "Simulate Specific conversion");
	 profileNames.Add(134, "Scene-referred gamma 1.0 to sRGB");
	 profileNames.Add(135, "Simulate G7 bas");
	 profileNames.Add(136, "Simulate G7 Float");
	 profileNames.Add(137, "Simulate G7 Integer");
	 profileNames.Add(138, "Simulate G7 TIFF");
	 profileNames.Add(139, "Rec. 2020 RGB narrow color gamut");
	 profileNames.Add(140, "Rec 2020 RGB wide color gamut");
	 profileNames.Add(141, "Rec 709 space");
	 profileNames.Add(142, "ITU-R BT.2100-2 Scene-Linear Rec. 2020 RGB");
	 profileNames.Add(143, "ITU-R BT.2100-2 Display-Linear Rec. 2020 RGB");
	 profileNames.Add(144, "ITU-R BT.2100-2 Nonlinear Rec. 2020 RGB");
	 profileNames.Add(145, "ITU-R BT.2100-2 PQ Full Range YCbCr");
	 profileNames.Add(146, "ITU-R BT.2100-2 PQ Nominal Range Narrow YCbCr");
	 profileNames.Add(147, "ITU-R BT.2100-2 PQ Nominal Range Video Full Swing YCbCr (5-1023-1016)");
	 profileNames.Add(148, "ITU-R BT.2100-2 HLG Full Range YCbCr");
	 profileNames.Add(149, "ITU-R BT.2100-2 HLG Nominal Range Narrow YCbCr");
	 profileNames.Add(150, "ITU-R BT.2100-2 HLG Nominal Range Video Full Swing YCbCr (5-1023-1016)");
	 profileNames.Add(151, "ITU-R BT.709-6 Full Range YCbCr");
	 profileNames.Add(152, "ITU-R BT.709-6 Nominal Range Narrow YCbCr");
	 profileNames.Add(153, "ITU-R BT.709-6 Nominal Range Video Full Swing YCbCr (1-0-0-1)");
	 profileNames.Add(154, "P3 Display");
	 profileNames.Add(155, "Display P3 Linear");
	 profileNames.Add(156, "Display P3 PQ 2084 EOTF");
	 profileNames.Add(157, "P3(E) Display Linear");
	 profileNames.Add(158, "P3 Display PQ EETF");
	 profileNames.Add(159, "P3 Display SMPTE 2084 PQ");
	 profileNames.Add(160, "P3 Display 2.2");
	 profileNames.Add(161, "P3 Display sRGB TRC");
	 profileNames.Add(162, "P3 Display Linear");
	 profileNames.Add(163, "P3 Display ProLost Photo");
	 profileNames.Add(164, "P3D65 RGB D65 /1.8 EOTF");
	 profileNames.Add(165, "P3D65 RGB D65 2.2 EOTF");
	 profileNames.Add(166, "P3D65 RGB D65 sRGB EOTF");
	 profileNames.Add(167, "P3(DCI) RGB D50 2.2 EOTF");
	 profileNames.Add(168, "P3(DCI) RGB D50 2.2 TTF");
	 profileNames.Add(169, "P3(DCI) RGB D50 HLG TTF");
	 profileNames.Add(170, "P3(DCI) RGB D50 PQ 1000 TTF");
	 profileNames.Add(171, "P3(DCI) RGB D50 PQ 2084 EOTF");
	 profileNames.Add(172, "P3(DCI) RGB D50 PQ 300 TTF");
	 profileNames.Add(173, "P3(DCI) RGB D50 PQ 500 TTF");
	 profileNames.Add(174, "P3(DCI) RGB D50 sRGB EOTF");
	 profileNames.Add(175, "P3(DCI) RGB D50 sRGB TTF");
	 profileNames.Add(176, "Rec 2020 RGB 2.2 EOTF");
	 profileNames.Add(177, "Rec 2020 RGB 2.4 EOTF");
	 profileNames.Add(178, "P3(DCI) Display /1.8 EOTF");
	 profileNames.Add(179, "P3(DCI) Display 2.2 EOTF");
	 profileNames.Add(180, "P3(DCI) Display 2.6 EOTF");
	 profileNames.Add(181, "P3(DCI) Display HLG TTF");
	 profileNames.Add(182, "P3(DCI) Display PQ 1000 TTF");
	 profileNames.Add(183, "P3(DCI) Display PQ 2084 EOTF");
	 profileNames.Add(184, "P3(DCI) Display PQ 300 TTF");
	 profileNames.Add(185, "P3(DCI) Display PQ 500 TTF");
	 profileNames.Add(186, "P3(DCI) Display sRGB EOTF");
	 profileNames.Add(187, "P3(DCI) Display sRGB TTF");
	 profileNames.Add(188, "Rec 2020 Display 1.8 EOTF");
	 profileNames.Add(189, "Rec 2020 Display 2.2 EOTF");
	 profileNames.Add(190, "Rec 2020 Display 2.4 EOTF");
	 profileNames.Add(191, "Rec 2020 RGB D50 1.8 TTF");
	 profileNames.Add(192, "Rec 2020 RGB D50 2.2 TTF");
	 profileNames.Add(193, "Rec 2020 RGB D50 2.4 TTF");
	 profileNames.Add(194, "Rec 2020 RGB D65 1.8 TTF");
	 profileNames.Add(195, "Rec 2020 RGB D65 2.2 TTF");
	 profileNames.Add(196, "Adobe RGB Compatible /1.8 EOTF");
	 profileNames.Add(197, "Adobe RGB Compatible 2.2 EOTF");
	 // Some names repeat under different keys: 197, 198 and 199 share one text, as do 216 and 217.
	 // Add allows this because only keys must be distinct, but it means a name cannot be traced
	 // back to a single key.
	 profileNames.Add(198, "Adobe RGB Compatible 2.2 EOTF");
	 profileNames.Add(199, "Adobe RGB Compatible 2.2 EOTF");
	 profileNames.Add(200, "Adobe RGB Compatible (1998) /1.8 TTF");
	 profileNames.Add(201, "Adobe RGB Compatible (1998) D50 2.2 TTF");
	 profileNames.Add(202, "Adobe RGB Compatible HLG TTF");
	 profileNames.Add(203, "Adobe RGB Compatible PQ 1000 TTF");
	 profileNames.Add(204, "DisplayP3 RGB /1.8 EOTF");
	 profileNames.Add(205, "DisplayP3 RGB 2.2 EOTF");
	 profileNames.Add(206, "DisplayP3 RGB TRC Curve sRGB EOTF");
	 profileNames.Add(207, "DisplayP3 RGB TRC Curve sRGB TTF");
	 profileNames.Add(208, "Wide Gamut RGB /1.8 TTF");
	 profileNames.Add(209, "Wide Gamut RGB 2.2 TTF");
	 profileNames.Add(210, "Wide Gamut RGB HLG TTF");
	 profileNames.Add(211, "Wide Gamut RGB PQ 1000 TTF");
	 profileNames.Add(212, "ROMM RGB /1.8 EOTF");
	 profileNames.Add(213, "ROMM RGB 2.2 EOTF");
	 profileNames.Add(214, "ProPhoto RGB Linear EOTF");
	 profileNames.Add(215, "ProPhoto RGB sRGB EOTF");
	 profileNames.Add(216, "ROMM RGB /1.8 TTF");
	 profileNames.Add(217, "ROMM RGB /1.8 TTF");
	 profileNames.Add(218, "ROMM RGB 2.2 TTF");
	 profileNames.Add(219, "ROMM RGB HLG TTF");
	 profileNames.Add(220, "ROMM RGB PQ 300 TTF");
	 profileNames.Add(221, "Apple RGB /1.8 EOTF");
	 profileNames.Add(222, "Apple RGB /1.8 TTF");
	 profileNames.Add(223, "Apple RGB 2.2 EOTF");
	 profileNames.Add(224, "Apple RGB D50 2.4 EOTF");
	 profileNames.Add(225, "Apple RGB D50 HLG TTF");
	 profileNames.Add(226, "Apple RGB D50 PQ 1000 TTF");
	 profileNames.Add(227, "ColorMatch RGB /1.8 EOTF");
	 profileNames.Add(228, "ColorMatch RGB /1.8 TTF");
	 profileNames.Add(229, "ColorMatch RGB 2.2 EOTF");
	 profileNames.Add(230, "P3D65 RGB D65 /1.8 EOTF");
	 profileNames.Add(231, "P3D65 RGB D65 /1.8 TTF");
	 profileNames.Add(232, "P3D65 RGB D65 2.2 EOTF");
	 profileNames.Add(233, "P3D65 RGB D65 2.2 TTF");
	 profileNames.Add(234, "P3D65 RGB D65 HLG TTF");
	 profileNames.Add(235, "P3D65 RGB D65 PQ 1000 TTF");
	 profileNames.Add(236, "P3D65 RGB D65 PQ 2084 EOTF");
	 profileNames.Add(237, "P3D65 RGB D65 PQ 300 TTF");
	 profileNames.Add(238, "RIMM RGB /1.8 EOTF");
	 profileNames.Add(239, "RIMM RGB 2.2 EOTF");
	 profileNames.Add(240, "RIMM RGB D50 HLG TTF");
	 profileNames.Add(241, "RIMM RGB D50 PQ 300 TTF");
	 profileNames.Add(242, "RIMM RGB D50 sRGB EOTF");
	 profileNames.Add(243, "Rec 709 /1.8 EOTF");
	 profileNames.Add(244, "Rec 709 /1.8 TTF");
	 profileNames.Add(245, "Rec 709 2.2 EOTF");
	 profileNames.Add(246, "Rec 709 2.4 EOTF");
	 profileNames.Add(247, "Rec 709 D50 HLG TTF");
	 profileNames.Add(248, "Rec 709 D50 PQ 300 TTF");
	 profileNames.Add(249, "Rec 709 D50 PQ 500 TTF");
	 profileNames.Add(250, "Rec 709 D50 sRGB EOTF");
	 profileNames.Add(251, "XYZ 50 (D50) CIECAM Color Space sRGB");
	 profileNames.Add(252, "sRGB Display /1.8 EOTF");
	 profileNames.Add(253, "sRGB Display 2.2 EOTF");
	 profileNames.Add(254, "sRGB Display 2.6 EOTF");
	 profileNames.Add(255, "sRGB Display HLG TTF");
	 profileNames.Add(256, "sRGB Display PQ 1000 TTF");
	 profileNames.Add(257, "sRGB Display PQ 2084 EOTF");
	 profileNames.Add(258, "sRGB Display PQ 300 TTF");
	 profileNames.Add(259, "sRGB Display PQ 500 TTF");
	 profileNames.Add(260, "sRGB Standard Color");
	 profileNames.Add(261, "sRGB IEC61966-2.1 D50 /1.8 TTF");
	 profileNames.Add(262, "sRGB IEC61966-2.1 D65");
	 profileNames.Add(263, "sRGB IEC61966-2.1 D65 /1.8 TTF");
	 profileNames.Add(264, "sRGB IEC61966-2.1 D65 2.2 TTF");
	 profileNames.Add(265, "sRGB IEC61966-2.1 D65 HLG TTF");
	 profileNames.Add(266, "sRGB IEC61966-2.1 D65 PQ 300 TTF");
	}

	/// <summary>
	/// The Get/Set pairs below return and replace the field directly, with no checks, so null or
	/// any other value is accepted as given. A value set here shows up in the next GetTablesA or
	/// GetTablesB call.
	/// </summary>
	internal NamedTextValue GetPrimaryProfile()
	{
		return primaryProfile;
	}

	internal void SetPrimaryProfile(NamedTextValue value)
	{
		primaryProfile = value;
	}

	internal ChildContainer4 GetWidgetEntry()
	{
		return widgetEntry;
	}

	internal void SetWidgetEntry(ChildContainer4 value)
	{
		widgetEntry = value;
	}

	internal DocumentStyle GetResourceEntry()
	{
		return resourceEntry;
	}

	internal void SetResourceEntry(DocumentStyle value)
	{
		resourceEntry = value;
	}

	internal DocumentOptions2 GetPatternEntry()
	{
		return patternEntry;
	}

	internal void SetPatternEntry(DocumentOptions2 value)
	{
		patternEntry = value;
	}

	internal ModeKind GetModeKind()
	{
		return modeKind;
	}

	/// <summary>
	/// SetModeKind does no range check, so any value of the enum type, including one outside its
	/// named members, reaches CaseConverter.ToText in GetTablesA.
	/// </summary>
	internal void SetModeKind(ModeKind value)
	{
		modeKind = value;
	}

	internal string GetSoundName()
	{
		return soundName;
	}

	/// <summary>
	/// The stored string is the value GetTablesA publishes under "name".
	/// </summary>
	internal void SetSoundName(string value)
	{
		soundName = value;
	}

	internal BooleanFlag2 GetActionItem()
	{
		return actionItem;
	}

	/// <summary>
	/// The stored flag is what GetTablesA publishes under "bitmapData", after the INameProvider
	/// cast there.
	/// </summary>
	internal void SetActionItem(BooleanFlag2 value)
	{
		actionItem = value;
	}

	/// <summary>
	/// Returns the table's name when the key is present and otherwise the key's decimal text. For
	/// example, 0 gives "sRGB IEC61966-2.1", while 92, 300 or -1 come back as "92", "300" and "-1".
	/// The result is never null for a key absent from the table.
	/// </summary>
	internal static string LookupName(int key)
	{
		// ContainsKey guards the indexer, which would otherwise throw KeyNotFoundException for a
		// missing key such as 93.
		if (profileNames.ContainsKey(key))
		{
			return profileNames[key];
		}
		return key.ToString();
	}

	//
	// Возвращает словарь атрибутов модели
	//
	public PropertyEntry2[] GetTablesA()
	{
		// Always three entries in the fixed order colorSpace, name, bitmapData. ToArray hands back
		// a new array on each call, so a caller changing the array does not change this object's
		// fields.
		List<PropertyEntry2> arrayList = new List<PropertyEntry2>();
		// The stored enum is published as text through CaseConverter.ToText, not as its numeric
		// value.
		arrayList.Add(new PropertyEntry2(@"colorSpace", CaseConverter.ToText(modeKind)));
		arrayList.Add(new PropertyEntry2(@"name", soundName));
		// The cast gives actionItem the static type INameProvider, which decides which
		// PropertyEntry2 constructor overload is chosen. A null actionItem passes through the cast
		// as null.
		arrayList.Add(new PropertyEntry2(@"bitmapData", (INameProvider)actionItem));
		return arrayList.ToArray();
	}

	//
	// Возвращает словарь связей модели
	//
	public ConfigNode2[] GetTablesB()
	{
		// Twenty entries in a fixed order, each built from the field as it stands, null included.
		// Every instance field declared above appears in exactly one of GetTablesA or GetTablesB,
		// so a new field is published only if a line is added to one of them.
		List<ConfigNode2> arrayList = new List<ConfigNode2>();
		arrayList.Add(new ConfigNode2(@"file", fileEntry));
		arrayList.Add(new ConfigNode2(@"headerByteArray", headerEntry));
		arrayList.Add(new ConfigNode2(@"fileStream", fileStreamEntry));
		// Keys are the published names and do not follow the field names. For example,
		// primaryProfile goes out as "isLab", widgetEntry as "hasExpectedNumberOfInChannels",
		// resourceEntry as "hasExpectedNumberOfOutChannels" and patternEntry as "displayGamut".
		// Renaming a field therefore leaves its key unchanged.
		arrayList.Add(new ConfigNode2(@"isLab", primaryProfile));
		arrayList.Add(new ConfigNode2(@"isXyz", xyzEntry));
		arrayList.Add(new ConfigNode2(@"isRgb", rgbEntry));
		arrayList.Add(new ConfigNode2(@"redChromaticity", redEntry));
		arrayList.Add(new ConfigNode2(@"greenChromaticity", greenEntry));
		arrayList.Add(new ConfigNode2(@"blueChromaticity", blueEntry));
		arrayList.Add(new ConfigNode2(@"whitePoint", whitePointEntry));
		arrayList.Add(new ConfigNode2(@"blackPoint", blackPointEntry));
		arrayList.Add(new ConfigNode2(@"desiredLuminance", luminanceEntry));
		arrayList.Add(new ConfigNode2(@"profileDescription", descriptionEntry));
		arrayList.Add(new ConfigNode2(@"type", typeEntry));
		arrayList.Add(new ConfigNode2(@"hasExpectedNumberOfInChannels", widgetEntry));
		arrayList.Add(new ConfigNode2(@"hasExpectedNumberOfOutChannels", resourceEntry));
		arrayList.Add(new ConfigNode2(@"gamma", gammaEntry));
		arrayList.Add(new ConfigNode2(@"displayGamut", patternEntry));
		arrayList.Add(new ConfigNode2(@"printGamut", printGamutEntry));
		arrayList.Add(new ConfigNode2(@"iccCache", iccCacheEntry));
		// As in GetTablesA, a new array is built on each call and no entry is cached between
		// calls.
		return arrayList.ToArray();
	}
}
