/*
 * Holds one cache field's descriptive strings, index arrays, group items and two bit-flag words,
 * with a getter and setter for each flag bit. optionFlags carries thirteen bits, and some setters
 * also force a companion bit on. modeFlags starts at 5, and IsNonDefault measures changes against
 * that value. CopyFrom clones another instance's state for reuse, and IsModified combines the
 * mode, extra-index and extent checks into one test.
 */
using System.Collections.Generic;


internal sealed class CacheFieldInfo
{
	internal int[] sourceIndexes;

	internal List<FieldGroupItem> groupItems;

	internal short optionFlags;

	internal string name;

	internal string Title;

	internal string Subtitle;

	internal string Footer;

	internal string caption;

	internal string Note;

	internal string formula;

	internal string description;

	/// <summary>
	/// -1 marks no base index; the constructor leaves it in place.
	/// </summary>
	internal int baseIndex =-1;

	internal int order;

	internal int itemCount;

	internal int parentIndex;

	internal short modeFlags;

	internal int[] extraIndexes;

	/// <summary>
	/// -1 means no extent; HasExtent tests exactly against this value.
	/// </summary>
	internal int extent =-1;

	internal CacheFieldInfo()
	{
		// 5 sets bits 0 and 2, so IsMode0 and IsMode2 start true; IsNonDefault compares against
		// this same value.
		this.modeFlags = 5;
	}

	internal void CopyFrom(CacheFieldInfo other)
	{
		// Array fields are assigned by reference, so both instances share sourceIndexes and
		// extraIndexes. baseIndex, order, itemCount and parentIndex are not copied at all.
		this.sourceIndexes = other.sourceIndexes;
		this.optionFlags = other.optionFlags;
		this.name = other.name;
		this.Title = other.Title;
		this.Subtitle = other.Subtitle;
		this.Footer = other.Footer;
		this.caption = other.caption;
		this.Note = other.Note;
		this.formula = other.formula;
		this.description = other.description;
		// Group items are copied one by one through trn into new objects. When other has no list,
		// this instance keeps whatever list it already had.
		if (other.groupItems != null)
		{
			this.groupItems = new List<FieldGroupItem>();
			foreach (FieldGroupItem item in other.groupItems)
			{
				FieldGroupItem copy = new FieldGroupItem();
				copy.trn(item);
				this.groupItems.Add(copy);
			}
		}
		this.modeFlags = other.modeFlags;
		this.extent = other.extent;
		this.extraIndexes = other.extraIndexes;
	}

	internal bool IsOption0()
	{
		return (this.optionFlags & 1) != 0;
	}

	internal void SetOption0(bool value)
	{
		if (value)
		{
			this.optionFlags |= 1;
		}
		else
		{
			// -2 is the complement of 1, so only bit 0 is cleared; each clear mask below is
			// likewise the complement of its bit.
			this.optionFlags &= -2;
		}
	}

	internal bool IsOption1()
	{
		return (this.optionFlags & 2) != 0;
	}

	internal void SetOption1(bool value)
	{
		if (value)
		{
			this.optionFlags |= 2;
		}
		else
		{
			this.optionFlags &= -3;
		}
	}

	internal bool IsOption2()
	{
		return (this.optionFlags & 4) != 0;
	}

	internal void SetOption2(bool value)
	{
		if (value)
		{
			this.optionFlags |= 4;
		}
		else
		{
			this.optionFlags &= -5;
		}
	}

	internal bool IsOption3()
	{
		return (this.optionFlags & 8) != 0;
	}

	internal void SetOption3(bool value)
	{
		if (value)
		{
			this.optionFlags |= 8;
		}
		else
		{
			this.optionFlags &= -9;
		}
	}

	internal bool IsOption4()
	{
		return (this.optionFlags & 16) != 0;
	}

	internal void SetOption4(bool value)
	{
		if (value)
		{
			this.optionFlags |= 16;
		}
		else
		{
			this.optionFlags &= -17;
		}
	}

	internal bool IsOption5()
	{
		return (this.optionFlags & 32) != 0;
	}

	internal void SetOption5(bool value)
	{
		if (value)
		{
			this.optionFlags |= 32;
		}
		else
		{
			this.optionFlags &= -33;
		}
	}

	internal bool IsOption6()
	{
		return (this.optionFlags & 64) != 0;
	}

	internal void SetOption6(bool value)
	{
		if (value)
		{
			this.optionFlags |= 64;
		}
		else
		{
			this.optionFlags &= -65;
		}
	}

	internal bool IsOption7()
	{
		return (this.optionFlags & 128) != 0;
	}

	internal void SetOption7(bool value)
	{
		if (value)
		{
			this.optionFlags |= 128;
		}
		else
		{
			this.optionFlags &= -129;
		}
	}

	internal bool IsOption8()
	{
		return (this.optionFlags & 256) != 0;
	}

	internal void SetOption8(bool value)
	{
		if (value)
		{
			this.optionFlags |= 256;
		}
		else
		{
			this.optionFlags &= -257;
		}
	}

	internal bool IsOption9()
	{
		return (this.optionFlags & 512) != 0;
	}

	internal void SetOption9(bool value)
	{
		// Any call, whether true or false, also turns bit 8 on, so bit 9 is never written without
		// bit 8 set.
		this.SetOption8(true);
		if (value)
		{
			this.optionFlags |= 512;
		}
		else
		{
			this.optionFlags &= -513;
		}
	}

	internal bool IsOption10()
	{
		return (this.optionFlags & 1024) != 0;
	}

	internal void SetOption10(bool value)
	{
		if (value)
		{
			this.optionFlags |= 1024;
		}
		else
		{
			this.optionFlags &= -1025;
		}
	}

	internal bool IsOption11()
	{
		return (this.optionFlags & 2048) != 0;
	}

	internal void SetOption11(bool value)
	{
		// Same pairing as SetOption9: bit 10 is forced on before bit 11 is written.
		this.SetOption10(true);
		if (value)
		{
			this.optionFlags |= 2048;
		}
		else
		{
			this.optionFlags &= -2049;
		}
	}

	internal bool IsOption12()
	{
		return (this.optionFlags & 4096) != 0;
	}

	internal void SetOption12(bool value)
	{
		if (value)
		{
			this.optionFlags |= 4096;
		}
		else
		{
			this.optionFlags &= -4097;
		}
	}

	internal int GetOrder()
	{
		return this.order;
	}

	internal void SetOrder(int value)
	{
		this.order = value;
		// Assigning an order also sets bit 7 (value 128); clearing that bit takes a separate
		// SetOption7(false).
		this.SetOption7(true);
	}

	internal bool IsMode0()
	{
		return (this.modeFlags & 1) != 0;
	}

	internal void SetMode0(bool value)
	{
		if (value)
		{
			this.modeFlags |= 1;
		}
		else
		{
			this.modeFlags &= -2;
		}
	}

	internal bool IsMode1()
	{
		return (this.modeFlags & 2) != 0;
	}

	internal void SetMode1(bool value)
	{
		if (value)
		{
			this.modeFlags |= 2;
		}
		else
		{
			this.modeFlags &= -3;
		}
	}

	internal bool IsMode2()
	{
		return (this.modeFlags & 4) != 0;
	}

	internal void SetMode2(bool value)
	{
		if (value)
		{
			this.modeFlags |= 4;
		}
		else
		{
			this.modeFlags &= -5;
		}
	}

	internal bool IsMode3()
	{
		return (this.modeFlags & 8) != 0;
	}

	internal void SetMode3(bool value)
	{
		if (value)
		{
			this.modeFlags |= 8;
		}
		else
		{
			this.modeFlags &= -9;
		}
	}

	internal bool IsNonDefault()
	{
		// True when any mode bit differs from the constructor's 5, for example 7 after
		// SetMode1(true), or when extraIndexes is set.
		return this.modeFlags != 5 || this.extraIndexes != null;
	}

	internal bool HasExtent()
	{
		return this.extent != -1;
	}

	internal bool IsModified()
	{
		return this.IsNonDefault() || this.HasExtent();
	}
}
