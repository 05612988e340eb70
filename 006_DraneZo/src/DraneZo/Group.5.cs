/*
 * Wraps a page's group dictionary. The constructor reuses the dictionary returned by the page info
 * or, when there is none, builds one, registers it on the page's canvas and sets two name entries
 * and a DeviceRGB colour space. ColorSpace, IsTransparencyGroup and the knockout accessors then
 * read and write entries of that one dictionary.
 */
using System;

namespace DraneZo
{
	public sealed class Group
	{
		private readonly PdfDictionary groupDictionary = null;

		public Group(Page page)
		{
			groupDictionary = page.PageObject.GetPageInfo().GetGroupDictionary();
			if (groupDictionary == null)
			{
				groupDictionary = PdfObjectFactory.CreateDictionary(page.PageObject, null);
				page.PageObject.GetCanvas().SetValue(StringTable.GetString(-292741199), groupDictionary);
				groupDictionary.SetValue(StringTable.GetString(-293233686), PdfObjectFactory.CreateName(StringTable.GetString(-292741199)));
				groupDictionary.SetValue(StringTable.GetString(-293089301), PdfObjectFactory.CreateName(StringTable.GetString(-292715164)));
				ColorSpace = ColorSpace.DeviceRGB;
			}
		}

		public ColorSpace ColorSpace
		{
			get
			{
				IStyleContext2 colorSpaceObject = groupDictionary.GetValue(StringTable.GetString(-293374614));
				// Only a name entry is mapped; any other kind of value makes the getter throw
				// NotImplementedException.
				if (colorSpaceObject is IStringSource)
				{
					return ColorSpaceConverter.FromName(colorSpaceObject.ToString());
				}
				throw new NotImplementedException();
			}
			set
			{
				IStringSource obj = PdfObjectFactory.CreateName(ColorSpaceConverter.ToName(value));
				groupDictionary.SetValue(StringTable.GetString(-293374614), obj);
			}
		}

		internal bool IsTransparencyGroup()
		{
			return groupDictionary.GetValue(StringTable.GetString(-293089301)) is IStringSource;
		}

		internal ExtendedBoolean GetKnockout()
		{
			if (!groupDictionary.ContainsKey(StringTable.GetString(-293089349)))
			{
				return ExtendedBoolean.Undefined;
			}
			if (!groupDictionary.GetValue(StringTable.GetString(-293089349)).GetSelection().GetBooleanValue())
			{
				return ExtendedBoolean.False;
			}
			return ExtendedBoolean.True;
		}

		/// <summary>
		/// Undefined removes the entry, so GetKnockout reports Undefined again; True and False
		/// store a PDF boolean.
		/// </summary>
		internal void SetKnockout(ExtendedBoolean knockout)
		{
			if (knockout == ExtendedBoolean.Undefined)
			{
				groupDictionary.Remove(StringTable.GetString(-293089349));
				return;
			}
			bool value = knockout == ExtendedBoolean.True;
			groupDictionary.SetValue(StringTable.GetString(-293089349), new PdfBoolean(value));
		}
	}
}
