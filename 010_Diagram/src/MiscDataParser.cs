/*
 * Decodes a fixed-layout binary Misc record into the cells of a Misc section, then passes each
 * cell's formula, with the matching cell of an inherited Misc, to ResolveUnitFormula. The
 * parameterless __n7fb7938691605ba2e77dbec2 override scans sub-records and fills cells from fields
 * at offsets 0 to 18, and from offset 20 onward when the record is longer than 31 bytes. OnEndRead
 * reads a 32-bit mask at offset 41 and hands it to every ResolveUnitFormula call. The inherited
 * Misc comes from the master shape, or else from a fill-style chain.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using Aspose.Diagram;

internal sealed class MiscDataParser : FormulaRecordReader
{
	/// <summary>
	/// Section whose cells receive the decoded values; the same object also supplies the aela()
	/// argument to the base constructor.
	/// </summary>
	private Misc miscSection;

	private byte[] recordData;

	/// <summary>
	/// The record bytes come from sectUfePr and also go to the base reader, together with the
	/// constant 45, which is the same length OnEndRead requires.
	/// </summary>
	public MiscDataParser(DocumentContext2 parentUFE, Misc value, BlockSegment sectUfePr, LocalizedNameCollection relations)
		: base(parentUFE, sectUfePr.GetData(), value.aela(), 45, relations)
	{
		miscSection = value;
		recordData = sectUfePr.GetData();
	}

	protected override void OnEndRead()
	{
		// The mask at offset 41 spans bytes 41 to 44, so records shorter than 45 bytes skip
		// formula resolution entirely.
		if (recordData.Length < 45)
		{
			return;
		}
		int num = BinaryConverter.ReadInt32(recordData, 41);
		// Null when there is no master shape and neither waf() nor wad() returns one; every call
		// below then passes null as the inherited formula.
		Misc misc = GetInheritedMisc();
		// Each call pairs a bit index with its mask bit 1 << index, e.g. index 9 with 512 for
		// GlueType and index 28 with 268435456 for DropOnPageScale; indices 6, 7, 14 to 16, 20 to
		// 24 and 27 have no call.
		ResolveUnitFormula(miscSection.NoObjHandles.Ufe, (misc != null) ? misc.NoObjHandles.Ufe : null, 0, num, 1);
		ResolveUnitFormula(miscSection.NonPrinting.Ufe, (misc != null) ? misc.NonPrinting.Ufe : null, 1, num, 2);
		ResolveUnitFormula(miscSection.NoCtlHandles.Ufe, (misc != null) ? misc.NoCtlHandles.Ufe : null, 2, num, 4);
		ResolveUnitFormula(miscSection.NoAlignBox.Ufe, (misc != null) ? misc.NoAlignBox.Ufe : null, 3, num, 8);
		ResolveUnitFormula(miscSection.UpdateAlignBox.Ufe, (misc != null) ? misc.UpdateAlignBox.Ufe : null, 4, num, 16);
		ResolveUnitFormula(miscSection.HideText.Ufe, (misc != null) ? misc.HideText.Ufe : null, 5, num, 32);
		ResolveUnitFormula(miscSection.GlueType.Ufe, (misc != null) ? misc.GlueType.Ufe : null, 9, num, 512);
		ResolveUnitFormula(miscSection.DynFeedback.Ufe, (misc != null) ? misc.DynFeedback.Ufe : null, 8, num, 256);
		ResolveUnitFormula(miscSection.WalkPreference.Ufe, (misc != null) ? misc.WalkPreference.Ufe : null, 10, num, 1024);
		ResolveUnitFormula(miscSection.BegTrigger.Ufe, (misc != null) ? misc.BegTrigger.Ufe : null, 11, num, 2048);
		ResolveUnitFormula(miscSection.EndTrigger.Ufe, (misc != null) ? misc.EndTrigger.Ufe : null, 12, num, 4096);
		ResolveUnitFormula(miscSection.ObjType.Ufe, (misc != null) ? misc.ObjType.Ufe : null, 13, num, 8192);
		ResolveUnitFormula(miscSection.IsDropSource.Ufe, (misc != null) ? misc.IsDropSource.Ufe : null, 17, num, 131072);
		ResolveUnitFormula(miscSection.NoLiveDynamics.Ufe, (misc != null) ? misc.NoLiveDynamics.Ufe : null, 18, num, 262144);
		ResolveUnitFormula(miscSection.LocalizeMerge.Ufe, (misc != null) ? misc.LocalizeMerge.Ufe : null, 19, num, 524288);
		ResolveUnitFormula(miscSection.Calendar.Ufe, (misc != null) ? misc.Calendar.Ufe : null, 25, num, 33554432);
		ResolveUnitFormula(miscSection.LangID.Ufe, (misc != null) ? misc.LangID.Ufe : null, 26, num, 67108864);
		ResolveUnitFormula(miscSection.DropOnPageScale.Ufe, (misc != null) ? misc.DropOnPageScale.Ufe : null, 28, num, 268435456);
	}

	protected override void __n7fb7938691605ba2e77dbec2(byte[] initFrom)
	{
	}

	protected override void __n7fb7938691605ba2e77dbec2()
	{
		ScanSubRecords();
		ReadNoObjHandles();
		ReadNonPrinting();
		ReadNoCtlHandles();
		ReadNoAlignBox();
		ReadUpdateAlignBox();
		ReadHideText();
		ReadDynFeedback();
		ReadGlueType();
		ReadWalkPreference();
		ReadBegTrigger();
		ReadEndTrigger();
		ReadObjType();
		ReadComment();
		ReadIsDropSource();
		ReadNoLiveDynamics();
		ReadLocalizeMerge();
		ReadCalendar();
		ReadLangID();
		// ShapeKeywords and DropOnPageScale, at offsets 20 and 24, are read only from records
		// longer than 31 bytes; shorter records leave those cells as they were.
		if (recordData.Length > 31)
		{
			ReadShapeKeywords();
			ReadDropOnPageScale();
		}
	}

	/// <summary>
	/// Uses the master shape's own Misc unless it is null or its aelc() returns true, in which case
	/// the search moves to the master's fill-style chain; without a master it uses the fill style
	/// of waf(), then of wad().
	/// </summary>
	private Misc GetInheritedMisc()
	{
		Misc result = null;
		if (GetMasterShape() != null)
		{
			if (GetMasterShape().Misc == null || GetMasterShape().Misc.aelc())
			{
				result = FindStyleMisc(GetMasterShape().FillStyle);
			}
			else
			{
				result = GetMasterShape().Misc;
			}
		}
		else if (GetShapeState().waf() != null)
		{
			result = FindStyleMisc(GetShapeState().waf().FillStyle);
		}
		else if (GetShapeState().wad() != null)
		{
			result = FindStyleMisc(GetShapeState().wad().FillStyle);
		}
		return result;
	}

	/// <summary>
	/// Follows FillStyle links and stops at the first Misc whose aelc() is false; if the chain runs
	/// out, the last Misc visited is returned, or null when styleSheet starts out null.
	/// </summary>
	private Misc FindStyleMisc(StyleSheet styleSheet)
	{
		Misc misc = null;
		while (styleSheet != null)
		{
			misc = styleSheet.Misc;
			if (!misc.aelc())
			{
				break;
			}
			styleSheet = styleSheet.FillStyle;
		}
		return misc;
	}

	/// <summary>
	/// Byte 0 packs six flags in bits 0 to 5; for example, 0x21 sets NoObjHandles and HideText to
	/// True and the other four to False.
	/// </summary>
	private void ReadNoObjHandles()
	{
		int num = recordData[0];
		miscSection.NoObjHandles.Value = (((num & 1) == 0) ? BOOL.False : BOOL.True);
	}

	private void ReadNonPrinting()
	{
		int num = recordData[0];
		miscSection.NonPrinting.Value = (((num & 2) == 0) ? BOOL.False : BOOL.True);
	}

	private void ReadNoCtlHandles()
	{
		int num = recordData[0];
		miscSection.NoCtlHandles.Value = (((num & 4) == 0) ? BOOL.False : BOOL.True);
	}

	private void ReadNoAlignBox()
	{
		int num = recordData[0];
		miscSection.NoAlignBox.Value = (((num & 8) == 0) ? BOOL.False : BOOL.True);
	}

	private void ReadUpdateAlignBox()
	{
		int num = recordData[0];
		miscSection.UpdateAlignBox.Value = (((num & 0x10) == 0) ? BOOL.False : BOOL.True);
	}

	private void ReadHideText()
	{
		int num = recordData[0];
		miscSection.HideText.Value = (((num & 0x20) == 0) ? BOOL.False : BOOL.True);
	}

	private void ReadDynFeedback()
	{
		// Bytes 1, 2, 3 and 6 are each cast straight to their enum types, so any byte value passes
		// through as it is.
		miscSection.DynFeedback.Value = (DynFeedbackValue)recordData[1];
	}

	private void ReadGlueType()
	{
		miscSection.GlueType.Value = (GlueTypeValue)recordData[2];
	}

	private void ReadWalkPreference()
	{
		miscSection.WalkPreference.Value = (WalkPreferenceValue)recordData[3];
	}

	private void ReadBegTrigger()
	{
		ReadRawValue(miscSection.BegTrigger, 4);
	}

	private void ReadEndTrigger()
	{
		ReadRawValue(miscSection.EndTrigger, 5);
	}

	private void ReadObjType()
	{
		miscSection.ObjType.Value = (ObjTypeValue)recordData[6];
	}

	private void ReadComment()
	{
		ReadValue(miscSection.Comment, 12, 16);
	}

	private void ReadIsDropSource()
	{
		// Byte 16 packs IsDropSource, NoLiveDynamics and LocalizeMerge in bits 0, 1 and 2.
		int num = recordData[16];
		miscSection.IsDropSource.Value = (((num & 1) == 0) ? BOOL.False : BOOL.True);
	}

	private void ReadNoLiveDynamics()
	{
		int num = recordData[16];
		miscSection.NoLiveDynamics.Value = (((num & 2) == 0) ? BOOL.False : BOOL.True);
	}

	private void ReadLocalizeMerge()
	{
		int num = recordData[16];
		miscSection.LocalizeMerge.Value = (((num & 4) == 0) ? BOOL.False : BOOL.True);
	}

	private void ReadCalendar()
	{
		// Byte 17 is cast straight to CalendarValue.
		miscSection.Calendar.Value = (CalendarValue)recordData[17];
	}

	private void ReadLangID()
	{
		ReadSizedValue(miscSection.LangID, 18);
	}

	private void ReadShapeKeywords()
	{
		ReadValue(miscSection.ShapeKeywords, 20, 27);
	}

	private void ReadDropOnPageScale()
	{
		ReadValue(miscSection.DropOnPageScale, 24);
	}
}
