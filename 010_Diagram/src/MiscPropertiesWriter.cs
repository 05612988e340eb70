/*
 * Moves the twenty miscellaneous cells of a Misc object between that object and the reader or
 * writer supplied by the ElementBase base class. RegisterProperties ties each cell name from the
 * string table to a pair of invokers. ReadProperties walks the reader's child elements and sends
 * each known name to a parameterless Write method that fills the Misc object. WriteProperties
 * emits every cell through the overloads that take a name, while the Del flag travels as an
 * attribute. All three lists use the same twenty string-table keys, so adding or removing a cell
 * means changing each list and both method families.
 */
using System;
internal sealed class MiscPropertiesWriter : ElementBase
{
	/// <summary>
	/// Source and target of every cell below; set once in the constructor and used by both the read
	/// and the write path.
	/// </summary>
	private Aspose.Diagram.Misc misc;
	/// <summary>
	/// misc is dereferenced in the base-constructor argument, so a null misc throws
	/// NullReferenceException before this body runs.
	/// </summary>
	public MiscPropertiesWriter(Aspose.Diagram.Misc misc, DisposableBase2 cells) : base(misc.GetOwnerElement(), cells)
	{
		this.misc = misc;
	}
	protected override void RegisterProperties()
	{
		// Each registration pairs a cell name with two invokers built from further string-table
		// names; key -231440436 here is the same key ReadProperties and WriteProperties use for
		// NoObjHandles, and that match must hold for every cell.
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440436), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384255)), new MethodInvoker(this, StringTable.GetString2(-231384409)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440417), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384280)), new MethodInvoker(this, StringTable.GetString2(-231384434)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440471), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384266)), new MethodInvoker(this, StringTable.GetString2(-231384428)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440460), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384291)), new MethodInvoker(this, StringTable.GetString2(-231384733)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440507), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384086)), new MethodInvoker(this, StringTable.GetString2(-231384760)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440494), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384077)), new MethodInvoker(this, StringTable.GetString2(-231384751)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440784), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384098)), new MethodInvoker(this, StringTable.GetString2(-231384772)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440799), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384156)), new MethodInvoker(this, StringTable.GetString2(-231384822)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440830), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384137)), new MethodInvoker(this, StringTable.GetString2(-231384811)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440849), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384168)), new MethodInvoker(this, StringTable.GetString2(-231384578)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440840), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384475)), new MethodInvoker(this, StringTable.GetString2(-231384629)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440887), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384462)), new MethodInvoker(this, StringTable.GetString2(-231384624)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231420257), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420563)), new MethodInvoker(this, StringTable.GetString2(-231420545)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440865), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384484)), new MethodInvoker(this, StringTable.GetString2(-231384670)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440662), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384533)), new MethodInvoker(this, StringTable.GetString2(-231384695)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440649), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384564)), new MethodInvoker(this, StringTable.GetString2(-231384686)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231412722), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454991)), new MethodInvoker(this, StringTable.GetString2(-231455012)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231420599), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420578)), new MethodInvoker(this, StringTable.GetString2(-231420625)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440701), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384556)), new MethodInvoker(this, StringTable.GetString2(-231384966)) });
		this.GetHandlerRegistry().Register(StringTable.GetString2(-231440721), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384324)), new MethodInvoker(this, StringTable.GetString2(-231385022)) });
	}
	protected override void ReadProperties()
	{
		TokenReader tokenReader = new TokenReader();
		// ReadNextChild loads tokenReader with the next child inside the element named by this key
		// and returns false when none remain, which ends the loop.
		while (this.GetReader().ReadNextChild(tokenReader, StringTable.GetString2(-231384213)))
		{
			String name = tokenReader.CurrentName();
			// A child with no name is skipped rather than compared, and the loop moves on to the
			// next child.
			if (name == null)
			{
				continue;
			}
			// Names are compared with ordinal string equality; a name that matches none of the
			// twenty branches is ignored without error, and a repeated child runs its handler
			// again.
			if (name == StringTable.GetString2(-231440436))
			{
				this.WriteNoObjHandles();
			}
			else if (name == StringTable.GetString2(-231440417))
			{
				this.WriteNonPrinting();
			}
			else if (name == StringTable.GetString2(-231440471))
			{
				this.WriteNoCtlHandles();
			}
			else if (name == StringTable.GetString2(-231440460))
			{
				this.WriteNoAlignBox();
			}
			else if (name == StringTable.GetString2(-231440507))
			{
				this.WriteUpdateAlignBox();
			}
			else if (name == StringTable.GetString2(-231440494))
			{
				this.WriteHideText();
			}
			else if (name == StringTable.GetString2(-231440784))
			{
				this.WriteDynFeedback();
			}
			else if (name == StringTable.GetString2(-231440799))
			{
				this.WriteGlueType();
			}
			else if (name == StringTable.GetString2(-231440830))
			{
				this.WriteWalkPreference();
			}
			else if (name == StringTable.GetString2(-231440849))
			{
				this.WriteBegTrigger();
			}
			else if (name == StringTable.GetString2(-231440840))
			{
				this.WriteEndTrigger();
			}
			else if (name == StringTable.GetString2(-231440887))
			{
				this.WriteObjType();
			}
			else if (name == StringTable.GetString2(-231420257))
			{
				this.WriteComment();
			}
			else if (name == StringTable.GetString2(-231440865))
			{
				this.WriteIsDropSource();
			}
			else if (name == StringTable.GetString2(-231440662))
			{
				this.WriteNoLiveDynamics();
			}
			else if (name == StringTable.GetString2(-231440649))
			{
				this.WriteLocalizeMerge();
			}
			else if (name == StringTable.GetString2(-231412722))
			{
				this.WriteCalendar();
			}
			else if (name == StringTable.GetString2(-231420599))
			{
				this.WriteLangId();
			}
			else if (name == StringTable.GetString2(-231440701))
			{
				this.WriteShapeKeywords();
			}
			else if (name == StringTable.GetString2(-231440721))
			{
				this.WriteDropOnPageScale();
			}
		}
	}
	protected override void WriteProperties()
	{
		// Cells are written in this fixed order whatever order they were read in; each call passes
		// the same string-table key used in RegisterProperties and ReadProperties.
		this.WriteNoObjHandles(StringTable.GetString2(-231440436));
		this.WriteNonPrinting(StringTable.GetString2(-231440417));
		this.WriteNoCtlHandles(StringTable.GetString2(-231440471));
		this.WriteNoAlignBox(StringTable.GetString2(-231440460));
		this.WriteUpdateAlignBox(StringTable.GetString2(-231440507));
		this.WriteHideText(StringTable.GetString2(-231440494));
		this.WriteDynFeedback(StringTable.GetString2(-231440784));
		this.WriteGlueType(StringTable.GetString2(-231440799));
		this.WriteWalkPreference(StringTable.GetString2(-231440830));
		this.WriteBegTrigger(StringTable.GetString2(-231440849));
		this.WriteEndTrigger(StringTable.GetString2(-231440840));
		this.WriteObjType(StringTable.GetString2(-231440887));
		this.WriteComment(StringTable.GetString2(-231420257));
		this.WriteIsDropSource(StringTable.GetString2(-231440865));
		this.WriteNoLiveDynamics(StringTable.GetString2(-231440662));
		this.WriteLocalizeMerge(StringTable.GetString2(-231440649));
		this.WriteCalendar(StringTable.GetString2(-231412722));
		this.WriteLangId(StringTable.GetString2(-231420599));
		this.WriteShapeKeywords(StringTable.GetString2(-231440701));
		this.WriteDropOnPageScale(StringTable.GetString2(-231440721));
	}
	protected override void ReadDelFlag()
	{
		// Del is read from the attribute named by key -231419205, the same key WriteDelFlag
		// writes, so both directions use one name; the current Del value is passed as the second
		// argument.
		this.misc.Del = this.GetReader().ReadAttribute(StringTable.GetString2(-231419205), this.misc.Del);
	}
	protected override void WriteDelFlag()
	{
		this.GetWriter().WriteAttribute(StringTable.GetString2(-231419205), this.misc.Del);
	}
	/// <summary>
	/// The parameterless Write methods serve the read path: ReadProperties calls one once it has
	/// matched a child name, and each hands its Misc cell to ProcessCell without a name.
	/// </summary>
	public void WriteNoObjHandles()
	{
		this.ProcessCell(this.misc.NoObjHandles);
	}
	public void WriteNonPrinting()
	{
		this.ProcessCell(this.misc.NonPrinting);
	}
	public void WriteNoCtlHandles()
	{
		this.ProcessCell(this.misc.NoCtlHandles);
	}
	public void WriteNoAlignBox()
	{
		this.ProcessCell(this.misc.NoAlignBox);
	}
	public void WriteUpdateAlignBox()
	{
		this.ProcessCell(this.misc.UpdateAlignBox);
	}
	public void WriteHideText()
	{
		this.ProcessCell(this.misc.HideText);
	}
	public void WriteDynFeedback()
	{
		this.ProcessCell(this.misc.DynFeedback.Ufe);
		// After ProcessCell has handled the Ufe part, an integer is read and cast straight to
		// DynFeedbackValue; C# enum casts do no range check, so a number with no matching member
		// is stored as it is.
		this.misc.DynFeedback.Value = (Aspose.Diagram.DynFeedbackValue)this.GetReader().ReadIntValue();
	}
	public void WriteGlueType()
	{
		this.ProcessCell(this.misc.GlueType.Ufe);
		// Same order as WriteDynFeedback: the Ufe part first, then an unchecked int-to-enum cast
		// for GlueType.
		this.misc.GlueType.Value = (Aspose.Diagram.GlueTypeValue)this.GetReader().ReadIntValue();
	}
	public void WriteWalkPreference()
	{
		this.ProcessCell(this.misc.WalkPreference.Ufe);
		this.misc.WalkPreference.Value = (Aspose.Diagram.WalkPreferenceValue)this.GetReader().ReadIntValue();
	}
	public void WriteBegTrigger()
	{
		this.ProcessCell(this.misc.BegTrigger);
	}
	public void WriteEndTrigger()
	{
		this.ProcessCell(this.misc.EndTrigger);
	}
	public void WriteObjType()
	{
		this.ProcessCell(this.misc.ObjType.Ufe);
		// ObjType follows the same two-step read, so the enum value always comes from ReadIntValue
		// after the Ufe part.
		this.misc.ObjType.Value = (Aspose.Diagram.ObjTypeValue)this.GetReader().ReadIntValue();
	}
	public void WriteComment()
	{
		this.ProcessCell(this.misc.Comment);
	}
	public void WriteIsDropSource()
	{
		this.ProcessCell(this.misc.IsDropSource);
	}
	public void WriteNoLiveDynamics()
	{
		this.ProcessCell(this.misc.NoLiveDynamics);
	}
	public void WriteLocalizeMerge()
	{
		this.ProcessCell(this.misc.LocalizeMerge);
	}
	public void WriteCalendar()
	{
		this.ProcessCell(this.misc.Calendar.Ufe);
		this.misc.Calendar.Value = (Aspose.Diagram.CalendarValue)this.GetReader().ReadIntValue();
	}
	public void WriteLangId()
	{
		// The method is named LangId but works on the LangID property; key -231420599 links it to
		// the same child name in all three lists.
		this.ProcessCell(this.misc.LangID);
	}
	public void WriteShapeKeywords()
	{
		this.ProcessCell(this.misc.ShapeKeywords);
	}
	public void WriteDropOnPageScale()
	{
		this.ProcessCell(this.misc.DropOnPageScale);
	}
	/// <summary>
	/// The overloads taking a name serve WriteProperties and pass the string-table name to
	/// ProcessCell along with the cell.
	/// </summary>
	public void WriteNoObjHandles(String name)
	{
		this.ProcessCell(name, this.misc.NoObjHandles);
	}
	public void WriteNonPrinting(String name)
	{
		this.ProcessCell(name, this.misc.NonPrinting);
	}
	public void WriteNoCtlHandles(String name)
	{
		this.ProcessCell(name, this.misc.NoCtlHandles);
	}
	public void WriteNoAlignBox(String name)
	{
		this.ProcessCell(name, this.misc.NoAlignBox);
	}
	public void WriteUpdateAlignBox(String name)
	{
		this.ProcessCell(name, this.misc.UpdateAlignBox);
	}
	public void WriteHideText(String name)
	{
		this.ProcessCell(name, this.misc.HideText);
	}
	public void WriteDynFeedback(String name)
	{
		// Enum-backed cells pass their Value cast to int as a third argument, the counterpart of
		// the ReadIntValue call on the read side; an enum member whose underlying value is 2 goes
		// out as 2.
		this.ProcessCell(name, this.misc.DynFeedback.Ufe, (int)this.misc.DynFeedback.Value);
	}
	public void WriteGlueType(String name)
	{
		this.ProcessCell(name, this.misc.GlueType.Ufe, (int)this.misc.GlueType.Value);
	}
	public void WriteWalkPreference(String name)
	{
		this.ProcessCell(name, this.misc.WalkPreference.Ufe, (int)this.misc.WalkPreference.Value);
	}
	public void WriteBegTrigger(String name)
	{
		this.ProcessCell(name, this.misc.BegTrigger);
	}
	public void WriteEndTrigger(String name)
	{
		this.ProcessCell(name, this.misc.EndTrigger);
	}
	public void WriteObjType(String name)
	{
		this.ProcessCell(name, this.misc.ObjType.Ufe, (int)this.misc.ObjType.Value);
	}
	public void WriteComment(String name)
	{
		this.ProcessCell(name, this.misc.Comment);
	}
	public void WriteIsDropSource(String name)
	{
		this.ProcessCell(name, this.misc.IsDropSource);
	}
	public void WriteNoLiveDynamics(String name)
	{
		this.ProcessCell(name, this.misc.NoLiveDynamics);
	}
	public void WriteLocalizeMerge(String name)
	{
		this.ProcessCell(name, this.misc.LocalizeMerge);
	}
	public void WriteCalendar(String name)
	{
		// Calendar is the last enum-backed cell written; like the others, it sends its Ufe part
		// and its integer value together.
		this.ProcessCell(name, this.misc.Calendar.Ufe, (int)this.misc.Calendar.Value);
	}
	public void WriteLangId(String name)
	{
		this.ProcessCell(name, this.misc.LangID);
	}
	public void WriteShapeKeywords(String name)
	{
		this.ProcessCell(name, this.misc.ShapeKeywords);
	}
	public void WriteDropOnPageScale(String name)
	{
		// DropOnPageScale is last in WriteProperties order, so it is emitted after ShapeKeywords.
		this.ProcessCell(name, this.misc.DropOnPageScale);
	}
}
