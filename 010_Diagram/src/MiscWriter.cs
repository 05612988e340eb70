/*
 * Writes the fields of one Misc object as value elements through a shared XmlStreamWriter, one
 * method per field, each with its own fixed element name. Boolean fields use
 * WriteBoolValueElement, and enumerated settings go through WriteFormulaElement with their formula
 * and their value cast to int. The remaining fields use string, int or double writers.
 * WriteAllAttributes calls each writer once in a fixed sequence, and that sequence sets the
 * element order in the output. The class keeps no state beyond its two references.
 */
using Aspose.Diagram;

internal sealed class MiscWriter
{
	private Misc misc;

	private XmlStreamWriter writer;

	internal MiscWriter(Misc misc, XmlStreamWriter writer)
	{
		this.misc = misc;
		this.writer = writer;
	}

	/// <summary>
	/// This order is the output order; IsDropSource comes before IsReplaceLockShapeData, even
	/// though their methods are declared the other way round.
	/// </summary>
	internal void WriteAllAttributes()
	{
		WriteNoObjHandles();
		WriteNonPrinting();
		WriteNoCtlHandles();
		WriteNoAlignBox();
		WriteUpdateAlignBox();
		WriteHideText();
		WriteDynFeedback();
		WriteGlueType();
		WriteWalkPreference();
		WriteBegTrigger();
		WriteEndTrigger();
		WriteObjType();
		WriteComment();
		WriteIsDropSource();
		WriteIsReplaceLockShapeData();
		WriteNoLiveDynamics();
		WriteLocalizeMerge();
		WriteCalendar();
		WriteLangId();
		WriteShapeKeywords();
		WriteDropOnPageScale();
	}

	internal void WriteNoObjHandles()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440436), misc.NoObjHandles);
	}

	internal void WriteNonPrinting()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440417), misc.NonPrinting);
	}

	internal void WriteNoCtlHandles()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440471), misc.NoCtlHandles);
	}

	internal void WriteNoAlignBox()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440460), misc.NoAlignBox);
	}

	internal void WriteUpdateAlignBox()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440507), misc.UpdateAlignBox);
	}

	internal void WriteHideText()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440494), misc.HideText);
	}

	internal void WriteDynFeedback()
	{
		// Reads both DynFeedback.Ufe and DynFeedback.Value, so DynFeedback must not be null when
		// this runs; the other formula writers follow the same pattern.
		writer.WriteFormulaElement(StringTable.GetString2(-231440784), misc.DynFeedback.Ufe, (int)misc.DynFeedback.Value);
	}

	internal void WriteGlueType()
	{
		writer.WriteFormulaElement(StringTable.GetString2(-231440799), misc.GlueType.Ufe, (int)misc.GlueType.Value);
	}

	internal void WriteWalkPreference()
	{
		writer.WriteFormulaElement(StringTable.GetString2(-231440830), misc.WalkPreference.Ufe, (int)misc.WalkPreference.Value);
	}

	internal void WriteBegTrigger()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440849), misc.BegTrigger);
	}

	internal void WriteEndTrigger()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440840), misc.EndTrigger);
	}

	internal void WriteObjType()
	{
		writer.WriteFormulaElement(StringTable.GetString2(-231440887), misc.ObjType.Ufe, (int)misc.ObjType.Value);
	}

	internal void WriteComment()
	{
		// Comment is cast to StrValue before writing; ShapeKeywords is handled the same way.
		writer.WriteStrValueElement(StringTable.GetString2(-231420257), (StrValue)misc.Comment);
	}

	internal void WriteIsReplaceLockShapeData()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231384194), misc.IsReplaceLockShapeData);
	}

	internal void WriteIsDropSource()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440865), misc.IsDropSource);
	}

	internal void WriteNoLiveDynamics()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440662), misc.NoLiveDynamics);
	}

	internal void WriteLocalizeMerge()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440649), misc.LocalizeMerge);
	}

	internal void WriteCalendar()
	{
		writer.WriteFormulaElement(StringTable.GetString2(-231412722), misc.Calendar.Ufe, (int)misc.Calendar.Value);
	}

	internal void WriteLangId()
	{
		// LangID is the only field written as an integer element.
		writer.WriteIntValueElement(StringTable.GetString2(-231420599), misc.LangID);
	}

	internal void WriteShapeKeywords()
	{
		writer.WriteStrValueElement(StringTable.GetString2(-231440701), (StrValue)misc.ShapeKeywords);
	}

	internal void WriteDropOnPageScale()
	{
		// DropOnPageScale is the only field written as a double element.
		writer.WriteDoubleValueElement(StringTable.GetString2(-231440721), misc.DropOnPageScale);
	}
}
