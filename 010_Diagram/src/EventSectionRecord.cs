/*
 * Reads an Event section from binary data into the cells of an Event object, then resolves those
 * cells' formulas against an inherited event. The read override scans sub-records and reads six
 * raw values at fixed indices. OnEndRead afterwards takes an inheritance level from offset 13 and
 * hands each cell's Ufe, its inherited counterpart and a bit mask to ResolveUnitFormula. The
 * inherited event comes from the master shape, or else from a FillStyle chain reached through the
 * shape state.
 */
using Aspose.Diagram;

internal sealed class EventSectionRecord : FormulaRecordReader
	{
		private Event eventSection;

		private byte[] data;

		public EventSectionRecord(DocumentContext2 e, Event f, BlockSegment i)
			: base(e, i.GetData(), f.adqq(), 17)
		{
			eventSection = f;
			data = i.GetData();
		}

		public EventSectionRecord(DocumentContext2 e, Event f, byte[] i)
			: base(e, i, f.adqq(), 17)
		{
			eventSection = f;
			data = i;
		}

		protected override void OnEndRead()
		{
			// For data under 17 bytes the Int32 at offset 13 would not fit, so formula resolution
			// is skipped entirely.
			if (data.Length >= 17)
			{
				int inheritLevel = BinaryConverter.ReadInt32(data, 13);
				Event event2 = GetInheritedEvent();
				// Masks 1, 2, 4, 8, 16 and 32 give each of the six cells its own bit.
				ResolveUnitFormula(eventSection.TheData.Ufe, event2?.TheData.Ufe, 0, inheritLevel, 1);
				ResolveUnitFormula(eventSection.TheText.Ufe, event2?.TheText.Ufe, 1, inheritLevel, 2);
				ResolveUnitFormula(eventSection.EventDblClick.Ufe, event2?.EventDblClick.Ufe, 2, inheritLevel, 4);
				ResolveUnitFormula(eventSection.EventXFMod.Ufe, event2?.EventXFMod.Ufe, 3, inheritLevel, 8);
				ResolveUnitFormula(eventSection.EventDrop.Ufe, event2?.EventDrop.Ufe, 4, inheritLevel, 16);
				ResolveUnitFormula(eventSection.EventMultiDrop.Ufe, event2?.EventMultiDrop.Ufe, 22, inheritLevel, 32);
			}
		}

		protected override void __n7fb7938691605ba2e77dbec2(byte[] e)
		{
		}

		protected override void __n7fb7938691605ba2e77dbec2()
		{
			ScanSubRecords();
			ReadTheData();
			ReadTheText();
			ReadEventDblClick();
			ReadEventXFMod();
			ReadEventDrop();
			ReadEventMultiDrop();
		}

		private Event GetInheritedEvent()
		{
			Event event2 = null;
			if (GetMasterShape() != null)
			{
				// A master whose Event is null, or for which adqs() is true, falls back to the
				// master's FillStyle chain instead.
				if (GetMasterShape().Event == null || GetMasterShape().Event.adqs())
				{
					event2 = FindStyleEvent(GetMasterShape().FillStyle);
				}
				else
				{
					event2 = GetMasterShape().Event;
				}
			}
			else if (GetShapeState().waf() != null)
			{
				event2 = FindStyleEvent(GetShapeState().waf().FillStyle);
			}
			else if (GetShapeState().wad() != null)
			{
				event2 = FindStyleEvent(GetShapeState().wad().FillStyle);
			}
			return event2;
		}

		private Event FindStyleEvent(StyleSheet e)
		{
			Event result = null;
			// Walks FillStyle links until it finds an Event whose adqs() is false. If none
			// qualifies, it returns the Event of the last style visited, and it returns null when
			// e is null.
			for (; e != null; e = e.FillStyle)
			{
				result = e.Event;
				if (!result.adqs())
				{
					break;
				}
			}
			return result;
		}

		private void ReadTheData()
		{
			ReadRawValue(eventSection.TheData, 0);
		}

		private void ReadTheText()
		{
			ReadRawValue(eventSection.TheText, 1);
		}

		private void ReadEventDblClick()
		{
			ReadRawValue(eventSection.EventDblClick, 2);
		}

		private void ReadEventXFMod()
		{
			ReadRawValue(eventSection.EventXFMod, 3);
		}

		private void ReadEventDrop()
		{
			ReadRawValue(eventSection.EventDrop, 4);
		}

		private void ReadEventMultiDrop()
		{
			ReadRawValue(eventSection.EventMultiDrop, 8);
		}
	}
