/// <summary>
/// Walks a page cache and drives an IRenderVisitor2 target through a fixed sequence of visit calls.
/// WriteDocument visits the line, then each segment with its changes, staves or flattened nodes and
/// its plot layer, and finally the layout lists, sorts, properties, objects, groups, filters and
/// the closing rect. WriteNodes writes one staff's voices. Expanded voices are wrapped in a
/// font/brush group and matrix/transform items, and the GroupOpened and ItemOpened flags make sure
/// each open call gets one matching close. Collapsed voices are visited as single items outside any
/// group. SetField, GetField and InvokeMethod expose the same members by numeric id.
/// </summary>
internal class RenderTreeWalker : MemberAccessor
{
	public IRenderVisitor2 Target;
	/// <summary>
	/// True between VisitFont and the matching VisitBrush in CloseGroup.
	/// </summary>
	public bool GroupOpened;
	/// <summary>
	/// True between VisitMatrix and the matching VisitTransform in CloseItem.
	/// </summary>
	public bool ItemOpened;
	/// <summary>
	/// When false, collapsed voices are written band by band like expanded ones.
	/// </summary>
	public bool Enabled;
	public bool Visible;

	public RenderTreeWalker() => ResetFlags(this);

	protected static void ResetFlags(RenderTreeWalker walker)
	{
		walker.Visible = true;
		walker.Enabled = true;
		walker.ItemOpened = false;
		walker.GroupOpened = false;
	}

	public virtual void CloseGroup(BindingInfo binding, Staff staff)
	{
		// The item is closed before the group, so the transform visit always comes before the
		// brush visit.
		CloseItem(binding);
		if (GroupOpened)
		{
			Target.VisitBrush(staff);
			GroupOpened = false;
		}
	}

	public virtual void SetTarget(IRenderVisitor2 target)
	{
		Target = target;
	}

	public virtual bool GetEnabled()
	{
		return Enabled;
	}

	public virtual bool SetEnabled(bool enabled)
	{
		Enabled = enabled;
		return enabled;
	}

	public virtual void CloseItem(BindingInfo binding)
	{
		if (ItemOpened)
		{
			Target.VisitTransform(binding);
			ItemOpened = false;
		}
	}

	public virtual void WriteEntries(PriceBand band)
	{
		ElementList3<object> items = band.CollectFlaggedItems();
		for (int i = 0; i < items.Count; i++)
		{
			// Every flagged item is cast to ChangeEvent, so an item of another type throws
			// InvalidCastException.
			ChangeEvent item = (ChangeEvent)items[i];
			Target.VisitChange(item);
		}
	}

	public virtual void WriteNodes(Staff staff, PageCache cache, bool includePinned)
	{
		// Collapsed voices use one band by index: band 1 when the cache reports ready, otherwise
		// band 0.
		int bandIndex = 0;
		if (cache.GetReady()) {
			bandIndex = 1;
		}

		BindingInfo previous = null;
		ElementList3<object> voices = staff.Voices;
		for (int i = 0; i < voices.Count; i++)
		{
			BindingInfo item = (BindingInfo)voices[i];
			if (previous != null)
			{
				// Closing the previous voice's item before each new voice gives every expanded
				// voice its own matrix/transform pair inside the shared group.
				CloseItem(previous);
			}

			if (item.IsCollapsed && Enabled)
			{
				// A collapsed voice closes any open group first, so the item is visited outside
				// the font/brush wrapper; a later expanded voice reopens the group.
				CloseGroup(previous, staff);
				if (cache.GetFilters().Count == 0) {
					Target.VisitItem((PriceBand)item.GetBands()[bandIndex], null, cache.GetReady());
				} else
				{
					// With filters present the active band is visited instead of the indexed one;
					// if there is no active band, no item is visited but the indexed band's
					// entries and markers below are still written.
					PriceBand active = item.GetActiveBand();
					if (active != null) {
						if (active.FilterIndex < cache.GetFilters().Count) {
							// The band's filter entry is converted to a number and truncated to an
							// int that indexes the properties list. For example, a filter that
							// converts to 2.0 selects properties[2].
							Target.VisitItem(active, cache.GetProperties()[(int)ValueConverter2.ConvertToNumber(cache.GetFilters()[active.FilterIndex], StringTable5.Lookup(-843735887), 197336739, true)], cache.GetReady());
						} else
						{
							Target.VisitItem(active, null, cache.GetReady());
						}
					}
				}

				// Runs after either branch and always uses the indexed band, not the active one.
				if ((PriceBand)item.GetBands()[bandIndex] != null) {
					if (((PriceBand)item.GetBands()[bandIndex]).HasFlaggedItems())
					{
						WriteEntries((PriceBand)item.GetBands()[bandIndex]);
					}

					if (((PriceBand)item.GetBands()[bandIndex]).Markers != null) {
						ElementList3<object> markers = ((PriceBand)item.GetBands()[bandIndex]).Markers;
						for (int j = 0; j < markers.Count; j++)
						{
							// Each marker group is visited as a style and is followed by the
							// entries of each of its child blocks.
							ExtentGroup group = (ExtentGroup)markers[j];
							Target.VisitStyle(group);
							ElementList3<object> children = group.Children;
							for (int k = 0; k < children.Count; k++)
							{
								Block block = (Block)children[k];
								Target.VisitDictionary(block.Entries);
							}
						}
					}
				}
			}
			else
			{
				// The group is opened lazily by the first expanded voice and stays open across
				// consecutive expanded voices.
				if (!GroupOpened)
				{
					Target.VisitFont(staff);
					GroupOpened = true;
				}

				if (!ItemOpened)
				{
					Target.VisitMatrix(item);
					ItemOpened = true;
				}

				ElementList3<object> bands = item.GetBands();
				for (int j = 0; j < bands.Count; j++)
				{
					PriceBand band = (PriceBand)bands[j];
					// Flagged entries are written before the pinned check, so a pinned band that
					// is skipped still has its entries visited.
					if (band.HasFlaggedItems())
					{
						WriteEntries(band);
					}

					if (!includePinned && band.IsPinned) {
						continue;
					}

					if (cache.GetFilters().Count == 0)
					{
						Target.VisitBand(band, null);
					}
					else if (band.FilterIndex < cache.GetFilters().Count)
					{
						Target.VisitBand(band, cache.GetProperties()[(int)ValueConverter2.ConvertToNumber(cache.GetFilters()[band.FilterIndex], StringTable5.Lookup(-843735887), 197336739, true)]);
					}
					else
					{
						Target.VisitBand(band, null);
					}

					if (band.Markers != null) {
						ElementList3<object> markers = band.Markers;
						for (int k = 0; k < markers.Count; k++)
						{
							ExtentGroup group = (ExtentGroup)markers[k];
							Target.VisitStyle(group);
							ElementList3<object> children = group.Children;
							for (int m = 0; m < children.Count; m++)
							{
								Block block = (Block)children[m];
								Target.VisitDictionary(block.Entries);
							}
						}
					}

					// Finish follows each band that was visited; skipped pinned bands get no
					// Finish call.
					Target.Finish();
				}
			}

			previous = item;
		}

		// Closes the last voice's item and the group, so the walker leaves with both flags false.
		CloseGroup(previous, staff);
	}

	public virtual void WriteDocument(PageCache cache, bool flatten)
	{
		// Both flags are reset so open state left by an earlier walk cannot suppress the first
		// VisitFont or VisitMatrix.
		GroupOpened = false;
		ItemOpened = false;
		Target.VisitLine(cache);
		ElementList3<object> segments = cache.GetSegments();
		for (int i = 0; i < segments.Count; i++)
		{
			LayoutSegment segment = (LayoutSegment)segments[i];
			Target.VisitGroup(segment);
			if (flatten)
			{
				// In flatten mode the segment itself is walked as a staff, with flatten passed as
				// includePinned (true), so pinned bands are included. The plot changes and staves
				// are not visited in this mode.
				WriteNodes(segment, cache, flatten);
			}
			else
			{
				ElementList3<object> changes = segment.GetPlot().Changes;
				for (int j = 0; j < changes.Count; j++)
				{
					ChangeEvent change = (ChangeEvent)changes[j];
					// Each change is given the segment's plot before its visibility is checked;
					// only visible changes reach the target.
					change.Plot = segment.GetPlot();
					if (change.IsVisible)
					{
						Target.VisitChange(change);
					}
				}

				ElementList3<object> staves = segment.Staves;
				for (int j = 0; j < staves.Count; j++)
				{
					Staff staff = (Staff)staves[j];
					// A staff with an anchor is visited only as an image; its voices are not
					// walked.
					if (staff.HasAnchor())
					{
						Target.VisitImage(staff.Anchor);
					}
					else
					{
						WriteNodes(staff, cache, flatten);
					}
				}
			}

			// Runs in both modes before VisitLayer, so the target sees the flag. It is only ever
			// set to true here, never back to false.
			ElementList3<object> linkedChanges = segment.GetPlot().Changes;
			for (int j = 0; j < linkedChanges.Count; j++)
			{
				ChangeEvent change = (ChangeEvent)linkedChanges[j];
				if (change.LinkIndex != -1)
				{
					segment.GetPlot().HasLinkedChanges = true;
				}
			}

			Target.VisitLayer(segment.GetPlot());
		}

		ElementList3<object> lists = cache.Layout.Lists;
		for (int i = 0; i < lists.Count; i++)
		{
			// Each layout list entry is unwrapped from its attribute map before it is visited.
			ElementList3<object> list = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)lists[i]);
			Target.VisitList(list);
		}

		ElementList3<object> sorts = cache.GetSorts();
		for (int i = 0; i < sorts.Count; i++)
		{
			ColorSpec sort = (ColorSpec)sorts[i];
			Target.VisitText(sort);
		}

		ElementList3<object> properties = cache.GetProperties();
		for (int i = 0; i < properties.Count; i++)
		{
			object property = properties[i];
			Target.VisitValue(property);
		}

		ElementList3<object> objects = cache.GetObjects();
		for (int i = 0; i < objects.Count; i++)
		{
			object value = objects[i];
			Target.VisitObject(value);
		}

		ElementList3<object> groups = cache.GetGroups();
		for (int i = 0; i < groups.Count; i++)
		{
			Checks group = (Checks)groups[i];
			Target.VisitShape(group);
		}

		ElementList3<object> filters = cache.GetFilters();
		for (int i = 0; i < filters.Count; i++)
		{
			object filter = filters[i];
			// Each filter is visited together with the whole groups list.
			Target.VisitMap(filter, cache.GetGroups());
		}

		Target.VisitRect(cache);
	}

	public override object SetField(string name, int id, object value, bool strict)
	{
		// Unknown ids go to the base class. Ids 338250963 and 902550771 both set Enabled: one
		// through the virtual SetEnabled, the other directly. The value is returned as passed, not
		// as converted.
		switch (id)
		{
		default:
			return base.SetField(name, id, value, strict);
		case 47476433:
			ItemOpened = ValueConverter2.ToBoolean(value);
			break;
		case 338250963:
			SetEnabled(ValueConverter2.ToBoolean(value));
			break;
		case 590488494:
			Target = (IRenderVisitor2)value;
			break;
		case 913564007:
			Visible = ValueConverter2.ToBoolean(value);
			break;
		case 902550771:
			Enabled = ValueConverter2.ToBoolean(value);
			break;
		case 1129559517:
			GroupOpened = ValueConverter2.ToBoolean(value);
			break;
		}

		return value;
	}

	public override object GetField(string name, int id, bool asMethod, bool strict, bool throwOnMissing)
	{
		// Method ids return a PropertyAccessor bound to this walker, and InvokeMethod handles the
		// same ids; field ids return the current value.
		switch (id)
		{
			default:
				return base.GetField(name, id, asMethod, strict, throwOnMissing);
			case 1388731251:
				return new PropertyAccessor(this, StringTable5.Lookup(-843719953), 1388731251);
			case 1994484946:
				return new PropertyAccessor(this, StringTable5.Lookup(-843719937), 1994484946);
			case 1424319623:
				return new PropertyAccessor(this, StringTable5.Lookup(-843720056), 1424319623);
			case 1980844076:
				return new PropertyAccessor(this, StringTable5.Lookup(-843719823), 1980844076);
			case 1855359359:
				return new PropertyAccessor(this, StringTable5.Lookup(-843719936), 1855359359);
			case 913564007:
				return Visible;
			case 47476433:
				return ItemOpened;
			case 673563979:
				return new PropertyAccessor(this, StringTable5.Lookup(-843720028), 673563979);
			case 518020214:
				return new PropertyAccessor(this, StringTable5.Lookup(-843720003), 518020214);
			case 1129559517:
				return GroupOpened;
			case 478081898:
				return new PropertyAccessor(this, StringTable5.Lookup(-843719841), 478081898);
			case 902550771:
				return Enabled;
			case 338250963:
				return GetEnabled();
			case 590488494:
				return Target;
		}
	}

	public override object InvokeMethod(string name, int id, object[] args)
	{
		// Arguments are cast by position, so a wrong type or a short array throws. Void methods
		// return null, and SetEnabled returns its argument.
		switch (id)
		{
		default:
			return base.InvokeMethod(name, id, args);
		case 1994484946:
			WriteNodes((Staff)args[0], (PageCache)args[1], ValueConverter2.ToBoolean(args[2]));
			break;
		case 1424319623:
			WriteEntries((PriceBand)args[0]);
			break;
		case 1980844076:
			SetTarget((IRenderVisitor2)args[0]);
			break;
		case 1855359359:
			CloseGroup((BindingInfo)args[0], (Staff)args[1]);
			break;
		case 1388731251:
			WriteDocument((PageCache)args[0], ValueConverter2.ToBoolean(args[1]));
			break;
		case 673563979:
			CloseItem((BindingInfo)args[0]);
			break;
		case 518020214:
			return SetEnabled(ValueConverter2.ToBoolean(args[0]));
		case 478081898:
			return GetEnabled();
		}

		return null;
	}

	public override void ListProperties(ElementList3<string> names)
	{
		// Adds six property names before the base class adds its own.
		names.Add(StringTable5.Lookup(-843719897));
		names.Add(StringTable5.Lookup(-843719886));
		names.Add(StringTable5.Lookup(-843719736));
		names.Add(StringTable5.Lookup(-843719698));
		names.Add(StringTable5.Lookup(-843719685));
		names.Add(StringTable5.Lookup(-843719786));
		base.ListProperties(names);
	}
}
