/*
 * Presents a list of GroupItem objects as one ItemBase. Single-valued properties such as
 * visibility, lock, offsets, source, transform, opacity and sizes are read from and written to one
 * primary item, while bulk operations are forwarded to every member. Membership is recorded both
 * in the items list and on each item through brrq/brst; the add, insert, replace and remove
 * methods keep the two in step and refuse items owned by another group. Most bulk operations run
 * under a lock on dlnx, with dlom and dlon wrapping the work in try/finally. Loading reads the
 * stream with kind, then writes the members back out in list order.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ItemGroup : ItemBase
{
	/// <summary>
	/// Adapter handed to awru by both constructors. The enabled flag and current value come from
	/// the owner's primary item, and both Forward methods pass calls on to that item.
	/// </summary>
	private sealed class GroupAdapter : vuz, lgn
	{
		private ItemGroup owner;

		public GroupAdapter(ItemGroup owner)
		{
			this.owner = owner;
		}

		public bool GetIsEnabled()
		{
			return owner.primaryItem.ahha();
		}

		public dtm GetCurrent()
		{
			return owner.primaryItem.ahhb();
		}

		public void Forward(mtn page, uww target)
		{
			owner.awdk();
			// Goes through GetPrimaryItem, so this throws gna when the group has no primary item;
			// ForwardWith reads the field directly instead.
			owner.GetPrimaryItem().ahhc(page, target);
		}

		public void ForwardWith(mtn page, dtm current, twn target)
		{
			owner.awdk();
			owner.primaryItem.ahhd(page, current, target);
		}
	}

	private List<GroupItem> items;

	private fwp kind;

	private GroupItem primaryItem;

	public ItemGroup(GroupItem item)
	{
		items = new List<GroupItem>();
		// kind starts as LittleEndian and keeps that value whenever no primary item is available
		// to copy it from.
		kind = fwp.LittleEndian;
		if (item == null)
		{
			throw new ArgumentNullException(Strings.ablh(-248591572));
		}
		// AddItem has to run before SetPrimaryItem. It sets the item's owner to this group, and
		// SetPrimaryItem rejects any item whose brrq() is not this group.
		AddItem(item);
		kind = item.eqez().ckjk();
		SetPrimaryItem(item);
		awru(new GroupAdapter(this));
	}

	public ItemGroup(GroupItem[] items)
	{
		this.items = new List<GroupItem>();
		kind = fwp.LittleEndian;
		if (items == null)
		{
			throw new ArgumentNullException(Strings.ablh(-248591525));
		}
		// An empty array is accepted but leaves primaryItem null. Every member that goes through
		// GetPrimaryItem then throws until SetPrimaryItem is called.
		if (items.Length != 0)
		{
			AddItems(items);
			SetPrimaryItem(items[0]);
			kind = GetPrimaryItem().eqez().ckjk();
		}
		awru(new GroupAdapter(this));
	}

	public override bool GetIsVisible()
	{
		return GetPrimaryItem().awrr();
	}

	public override bool awrp()
	{
		return GetPrimaryItem().awrp();
	}

	/// <summary>
	/// Intentionally does nothing; visibility is taken from the primary item only.
	/// </summary>
	public override void SetIsVisible(bool value)
	{
	}

	public override ImageFormat ahfy()
	{
		return ImageFormat.Tiff;
	}

	public override bool GetIsLocked()
	{
		return GetPrimaryItem().eqez().ckix();
	}

	public override void SetIsLocked(bool value)
	{
		GetPrimaryItem().eqez().ckiy(value);
		// Sets the lock flag on the primary item's eqez() object, then calls eqff on the primary
		// item.
		GetPrimaryItem().eqff();
	}

	public fwp GetKind()
	{
		awdk();
		return kind;
	}

	public void SetKind(fwp value)
	{
		awdk();
		kind = value;
		// Changing kind marks the group through brsb(true).
		brsb(true);
	}

	public override double GetOffsetX()
	{
		// Falls back to the base offset when the primary item has no ckmn value; GetOffsetY does
		// the same with ckmr.
		if (GetPrimaryItem().eqez().ckmn() == null)
		{
			return base.GetOffsetX();
		}
		return GetPrimaryItem().eqez().ckmn().exvv();
	}

	public override void SetOffsetX(double value)
	{
		// Keeps the current Y, taken from ckmr or else from the base, so that only X changes.
		if (GetPrimaryItem().eqez().ckmr() == null)
		{
			SetPosition(value, base.GetOffsetY());
		}
		else
		{
			SetPosition(value, GetPrimaryItem().eqez().ckmr().exvv());
		}
		brsb(true);
	}

	public override double GetOffsetY()
	{
		if (GetPrimaryItem().eqez().ckmr() == null)
		{
			return base.GetOffsetY();
		}
		return GetPrimaryItem().eqez().ckmr().exvv();
	}

	public override void SetOffsetY(double value)
	{
		if (GetPrimaryItem().eqez().ckmn() == null)
		{
			SetPosition(base.GetOffsetX(), value);
		}
		else
		{
			SetPosition(GetPrimaryItem().eqez().ckmn().exvv(), value);
		}
		brsb(true);
	}

	public override sfi GetSource()
	{
		return GetPrimaryItem().blmp();
	}

	public override void SetSource(sfi value)
	{
		GetPrimaryItem().blmq(value);
	}

	public override int ahfw()
	{
		awdk();
		return GetPrimaryItem().ahfw();
	}

	public GroupItem GetPrimaryItem()
	{
		awdk();
		if (primaryItem == null)
		{
			throw new gna(Strings.ablh(-248591530));
		}
		return primaryItem;
	}

	/// <summary>
	/// null is accepted and clears the primary item; a non-null item must already belong to this
	/// group.
	/// </summary>
	public void SetPrimaryItem(GroupItem value)
	{
		awdk();
		if (value != null && value.brrq() != this)
		{
			throw new gna(Strings.ablh(-248591505));
		}
		primaryItem = value;
	}

	/// <summary>
	/// Returns a copy, so callers can loop over it while the list itself changes.
	/// </summary>
	public GroupItem[] GetItems()
	{
		awdk();
		GroupItem[] array = new GroupItem[items.Count];
		items.CopyTo(array, 0);
		return array;
	}

	public override int adtd()
	{
		awdk();
		return GetPrimaryItem().adtd();
	}

	public override int ahfv()
	{
		awdk();
		return GetPrimaryItem().ahfv();
	}

	/// <summary>
	/// Stops at the first member whose ahfp() is false. An empty group returns true.
	/// </summary>
	public sealed override bool AllItemsTrue()
	{
		GroupItem[] array = GetItems();
		bool result = true;
		for (int i = 0; i < array.Length; i++)
		{
			result = array[i].ahfp();
			if (!result)
			{
				break;
			}
		}
		return result;
	}

	public oxe GetPrimaryLink()
	{
		return primaryItem.eqfa();
	}

	public void SetPrimaryLink(oxe value)
	{
		primaryItem.eqfb(value);
	}

	public override float GetOpacity()
	{
		// Unlike the other accessors that read the primaryItem field directly, this one falls back
		// to the base opacity when no primary item is set.
		if (primaryItem != null)
		{
			return primaryItem.ahfx();
		}
		return base.GetOpacity();
	}

	public override ofy GetTransform()
	{
		return primaryItem.aiix();
	}

	public override void SetTransform(ofy value)
	{
		primaryItem.aiiy(value);
	}

	internal override bool AnyItemTrue()
	{
		int num = GetItems().Length;
		for (int i = 0; i < num; i++)
		{
			if (GetItems()[i].ahfz())
			{
				return true;
			}
		}
		// No member reported true, so the base implementation decides.
		return base.AnyItemTrue();
	}

	public void ResetAll()
	{
		GroupItem[] array = GetItems();
		foreach (GroupItem item in array)
		{
			item.eqfc();
		}
	}

	public override void ahgb(cna visitor, int indexProgress, Palette teProgress)
	{
		// The dlom/dlon pair sits in try/finally inside the lock, so dlon runs even when a member
		// throws partway through the loop.
		lock (dlnx)
		{
			try
			{
				dlom();
				foreach (GroupItem item in items)
				{
					item.awsa(visitor, indexProgress, teProgress);
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	/// <summary>
	/// Convert.ToUInt32 rounds to the nearest even integer (2.5 gives 2, 3.5 gives 4) and throws
	/// OverflowException for values that round below zero or above UInt32.MaxValue. The first
	/// argument is written through ckmo and the second through ckms.
	/// </summary>
	public override void SetPosition(double width, double height)
	{
		GetPrimaryItem().eqez().ckmo(new thx(Convert.ToUInt32(width)));
		GetPrimaryItem().eqez().ckms(new thx(Convert.ToUInt32(height)));
	}

	public sealed override void CommitAll()
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				GroupItem[] array = GetItems();
				foreach (GroupItem item in array)
				{
					item.ahgd();
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	/// <summary>
	/// Affects only the primary item; ApplyToAll applies the same rotator to every member.
	/// </summary>
	public override void ApplyStyle(ilx rotator)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				GetPrimaryItem().ahge(rotator);
			}
			finally
			{
				dlon();
			}
		}
	}

	public void ApplyToAll(ilx rotator)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				GroupItem[] array = GetItems();
				foreach (GroupItem item in array)
				{
					item.ahge(rotator);
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void ahgg(float additionalHeight, bool preserveContentHeight, sfi align)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				GroupItem[] array = GetItems();
				foreach (GroupItem item in array)
				{
					item.ahgg(additionalHeight, preserveContentHeight, align);
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void ApplyFlagToAll(bool preserveContentHeight, sfi align)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				GroupItem[] array = GetItems();
				foreach (GroupItem item in array)
				{
					item.awta(preserveContentHeight, align);
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public void AddItem(GroupItem item)
	{
		awdk();
		// An item already owned by this group passes this check, so adding it again puts a second
		// entry for it in the list.
		if (item.brrq() != null && item.brrq() != this)
		{
			throw new gna(Strings.ablh(-248592224));
		}
		item.brst(this);
		items.Add(item);
	}

	/// <summary>
	/// Each non-null member of the other group is copied with GroupItem.eqfd before being added,
	/// because the originals are still owned by the other group and AddItem would reject them.
	/// </summary>
	public void AddItemsFrom(ItemGroup other)
	{
		int count = other.items.Count;
		for (int i = 0; i < count; i++)
		{
			GroupItem source = other.items[i];
			if (source != null)
			{
				GroupItem item = GroupItem.eqfd(source);
				AddItem(item);
			}
		}
	}

	public void AddItems(GroupItem[] newItems)
	{
		awdk();
		if (newItems == null)
		{
			throw new gna(Strings.ablh(-248592185));
		}
		// The whole array is checked before any owner is assigned, so one bad element leaves the
		// group unchanged.
		for (int i = 0; i < newItems.Length; i++)
		{
			if (newItems[i] == null)
			{
				throw new gna(Strings.ablh(-248592154));
			}
			if (newItems[i].brrq() != this && newItems[i].brrq() != null)
			{
				throw new gna(Strings.ablh(-248592224));
			}
		}
		foreach (GroupItem item in newItems)
		{
			item.brst(this);
		}
		items.AddRange(newItems);
	}

	public void InsertItem(int index, GroupItem item)
	{
		awdk();
		if (item == null)
		{
			throw new gna(Strings.ablh(-248592324));
		}
		if (item.brrq() != this && item.brrq() != null)
		{
			throw new gna(Strings.ablh(-248592224));
		}
		// index must be below Count. Appending at index == Count is refused, and so is any insert
		// into an empty group.
		if (items.Count > index && index >= 0)
		{
			items.Insert(index, item);
			item.brst(this);
			return;
		}
		throw new gna(Strings.ablh(-248592352));
	}

	public GroupItem ReplaceItem(int index, GroupItem item)
	{
		awdk();
		if (item == null)
		{
			throw new gna(Strings.ablh(-248592324));
		}
		if (item.brrq() != this && item.brrq() != null)
		{
			throw new gna(Strings.ablh(-248592224));
		}
		if (items.Count <= index || index < 0)
		{
			throw new gna(Strings.ablh(-248592315));
		}
		// The new item is claimed before the swap. If the replaced item was the primary one,
		// items[0] becomes primary: replacing index 2 of three items makes the first item primary,
		// and replacing index 0 makes the new item primary.
		item.brst(this);
		GroupItem val = items[index];
		items.RemoveAt(index);
		items.Insert(index, item);
		if (GetPrimaryItem() == val)
		{
			SetPrimaryItem(items[0]);
		}
		val.brst(null);
		return val;
	}

	public GroupItem RemoveItemAt(int index)
	{
		awdk();
		if (index < 0 || index >= items.Count)
		{
			throw new gna(Strings.ablh(-248592315));
		}
		GroupItem result = items[index];
		// The primary check comes before the count check. A group that holds only its primary item
		// therefore reports the primary-item error, not the last-item error.
		if (GetPrimaryItem() == result)
		{
			throw new gna(Strings.ablh(-248592279));
		}
		if (items.Count > 1)
		{
			items.RemoveAt(index);
		}
		else
		{
			throw new gna(Strings.ablh(-248591998));
		}
		result.brst(null);
		return result;
	}

	public void RemoveItem(GroupItem item)
	{
		awdk();
		if (item == null)
		{
			throw new ArgumentNullException(Strings.ablh(-248591968));
		}
		// Membership is judged from the item's owner, not by searching the list.
		if (item.brrq() != this)
		{
			throw new ArgumentOutOfRangeException(Strings.ablh(-248591905), Strings.ablh(-248591926));
		}
		if (GetPrimaryItem() == item)
		{
			throw new gna(Strings.ablh(-248592279));
		}
		if (items.Count > 1)
		{
			items.Remove(item);
			item.brst(null);
			return;
		}
		throw new gna(Strings.ablh(-248591998));
	}

	public override void ApplySize(int left, int top, hck page)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				awdk();
				foreach (GroupItem item in items)
				{
					item.brsl(left, top, page);
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void ahgh(int left, int top, hpx alignment)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				awdk();
				foreach (GroupItem item in items)
				{
					item.brsl(left, top, alignment);
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void ahgi(int index, hck p)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				awdk();
				foreach (GroupItem item in items)
				{
					item.brso(index, p);
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void ApplyOffset(int index, hck page)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				awdk();
				foreach (GroupItem item in items)
				{
					item.brsp(index, page);
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	/// <summary>
	/// Scales each member by the ratio of the table size to the group's own ahfv/adtd, rounding
	/// half up. With tableWidth 150 and a group ahfv of 100, the ratio is 1.5, and a member with
	/// ahfv 33 gets left = (int)(49.5 + 0.5) = 50. A zero ahfv or adtd makes the ratio infinite or
	/// NaN. Unlike the other layout methods, this one takes no lock.
	/// </summary>
	public void ApplyScaled(int tableWidth, int tableHeight, hck align)
	{
		double num = (double)tableWidth / (double)ahfv();
		double num2 = (double)tableHeight / (double)adtd();
		foreach (GroupItem item in items)
		{
			int left = (int)(num * (double)item.ahfv() + 0.5);
			int top = (int)(num2 * (double)item.adtd() + 0.5);
			item.brsl(left, top, align);
		}
	}

	public override void ValidateAndApply(mtn drawProperties)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				awdk();
				// The whole request is rejected before any member is touched if desh() is true or
				// any of the four values is negative.
				if (drawProperties.desh() || drawProperties.derr() < 0 || drawProperties.dert() < 0 || drawProperties.derv() < 0 || drawProperties.derx() < 0)
				{
					throw new ArgumentException(Strings.ablh(-248628472), Strings.ablh(-248592111));
				}
				for (int i = 0; i < items.Count; i++)
				{
					try
					{
						items[i].ahgl(drawProperties);
					}
					catch (Exception e)
					{
						// A failing member is reported with its index appended to the message.
						// Members earlier in the list have already been changed by then.
						throw new dzs(Strings.ablh(-248628446) + i, e);
					}
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void RefreshAll()
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				awdk();
				for (int i = 0; i < items.Count; i++)
				{
					try
					{
						items[i].ahgm();
					}
					catch (Exception e)
					{
						throw new dzs(Strings.ablh(-248628412) + i, e);
					}
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void ahgn(byte fill)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				awdk();
				for (int i = 0; i < items.Count; i++)
				{
					try
					{
						items[i].ahgn(fill);
					}
					catch (Exception e)
					{
						throw new dzs(Strings.ablh(-248629100) + i, e);
					}
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void ahgo()
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				awdk();
				for (int i = 0; i < items.Count; i++)
				{
					try
					{
						items[i].ahgo();
					}
					catch (Exception e)
					{
						throw new dzs(Strings.ablh(-248629100) + i, e);
					}
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void ahgp(double extraWidthPerCharacter, int startingCharacterIndex)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				awdk();
				for (int i = 0; i < items.Count; i++)
				{
					try
					{
						items[i].ahgp(extraWidthPerCharacter, startingCharacterIndex);
					}
					catch (Exception e)
					{
						throw new dzs(Strings.ablh(-248629100) + i, e);
					}
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void ahgp(double extraWidthPerCharacter)
	{
		// -1 is passed as the starting index to the two-argument overload.
		ahgp(extraWidthPerCharacter, -1);
	}

	public override void ahgl(int left, int top, int width, int height)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				awdk();
				for (int i = 0; i < items.Count; i++)
				{
					try
					{
						items[i].ahgl(left, top, width, height);
					}
					catch (Exception e)
					{
						throw new dzs(Strings.ablh(-248628446) + i, e);
					}
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void ahgq(int segmentsCount)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				awdk();
				for (int i = 0; i < items.Count; i++)
				{
					try
					{
						items[i].ahgq(segmentsCount);
					}
					catch (Exception e)
					{
						throw new dzs(Strings.ablh(-248629026) + i, e);
					}
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void ahgr(float thickness)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				awdk();
				for (int i = 0; i < items.Count; i++)
				{
					try
					{
						items[i].ahgr(thickness);
					}
					catch (Exception e)
					{
						throw new dzs(Strings.ablh(-248629013) + i, e);
					}
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void ahgs(float red, float green, float blue)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				awdk();
				for (int i = 0; i < items.Count; i++)
				{
					try
					{
						items[i].ahgs(red, green, blue);
					}
					catch (Exception e)
					{
						throw new dzs(Strings.ablh(-248629242) + i, e);
					}
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	public override void ahgs(float grayScale)
	{
		// One gray value is applied as equal red, green and blue.
		ahgs(grayScale, grayScale, grayScale);
	}

	public override void ApplyRender(mtn drawProperties, xrp strokeProperties)
	{
		lock (dlnx)
		{
			try
			{
				dlom();
				GroupItem[] array = GetItems();
				foreach (GroupItem item in array)
				{
					item.ahgt(drawProperties, strokeProperties);
				}
			}
			finally
			{
				dlon();
			}
		}
	}

	/// <summary>
	/// Runs without the lock and without dlom/dlon, over a copy of the list.
	/// </summary>
	public override void ApplyBytes(int x, byte data, int offset)
	{
		GroupItem[] array = GetItems();
		foreach (GroupItem item in array)
		{
			item.awtb(x, data, offset);
		}
	}

	public override void ApplyIndex(int x)
	{
		GroupItem[] array = GetItems();
		foreach (GroupItem item in array)
		{
			item.awtc(x);
		}
	}

	protected override void LoadFromStream(Stream stream)
	{
		awdk();
		awtf();
		bvz reader = new bvz(stream);
		try
		{
			// The reader is built on the caller's stream and read with the group's current kind.
			// The result is then written out by WriteItems, and the reader is disposed in finally
			// even if reading fails.
			qqy output = ikl.ceru(reader, kind);
			WriteItems(output);
		}
		finally
		{
			((IDisposable)reader).Dispose();
		}
	}

	protected override void ReleaseItems()
	{
		awdk();
		foreach (GroupItem item in items)
		{
			item.Dispose();
		}
		// After the members are disposed, the list is emptied and the primary item cleared, so
		// later calls through GetPrimaryItem throw. The base release runs last.
		items.Clear();
		primaryItem = null;
		base.ReleaseItems();
	}

	protected override void ApplyLayout(mtn visitedPage, int[] layoutInfo)
	{
		awdk();
		// Layout is applied to the primary item only.
		GetPrimaryItem().awst(visitedPage, layoutInfo);
	}

	/// <summary>
	/// Intentionally empty; change notifications are ignored by the group.
	/// </summary>
	internal override void NotifyChanged(object value)
	{
	}

	private void WriteItems(qqy output)
	{
		awdk();
		// egxd(0L) and bvv.apwt run before any member is written.
		output.egxd(0L);
		bvv.apwt(output);
		for (int i = 0; i < items.Count; i++)
		{
			GroupItem item = items[i];
			// The flag is true only for the final member. With three items it is passed as false,
			// false, true, and an empty group writes no members.
			GroupItem.eqfh(item, output, i == items.Count - 1, item.eqez(), item.eqfa(), item.aiix(), item.ajas());
		}
	}
}
