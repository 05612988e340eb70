using System;

namespace Aspose.Cells
{
	//Summary description for CCustomView.
	//A type that represents the custom view book.
	internal class CustomWorkbookView
	{
		//property :@name
		internal string Name;

		//property:@activeTabId
		internal int ActiveTabId;

		//get or set @xWindow,@yWindow,@windowWidth,@windowHeight
		internal int Left = 240, Top = 120, Width = 14940, Height = 9225;

		//Gets or sets the bar expand or fold the row and column status variables
		internal int Options = 0x0001 + 0x0002 + 0x0004 + 0x0010 + 0x0020 + 0x0100 + 0x0200 + 0x10000;

		//75% by default
		internal int SheetTabBarWidth = 600;
		//property  flag  @guid
		internal Guid Guid;

		//property  flag  @mergeInterval
		internal int MergeTimeInterval;

		//Get or Set the DisplayFormulaBar flag
		internal bool DisplayFormulaBar
		{
			get
			{
				// Options starts at 0x10337 (0x1 + 0x2 + 0x4 + 0x10 + 0x20 + 0x100 + 0x200 +
				// 0x10000). That turns on the formula bar, status bar, comment indicator, both
				// scroll bars, tab bar, print and hidden row/column flags. The object bits 0xC0
				// are clear, which reads as ObjectDisplayType.All.
				return ((Options & 0x01) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x01;
				}
				else
				{
					Options &= ~0x01;
				}
			}
		}

		//get or set the DisplayStatusBar flag
		internal bool DisplayStatusBar
		{
			get
			{
				return ((Options & 0x02) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x02;
				}
				else
				{
					Options &= ~0x02;
				}
			}
		}

		//get or set the ShowCommentAndIndicator flag
		internal CommentDisplayType CommentDisplayType
		{
			get
			{
				// Bits 0x04 and 0x08 form one two-bit field. The unused combination 0x0C reads as
				// CommentAndIndicator.
				switch (Options & 0x0C)
				{
					case 0x00:
						return CommentDisplayType.None;
					case 0x04:
						return CommentDisplayType.Indicator;
					case 0x08:
						return CommentDisplayType.CommentAndIndicator;
					default:
						return CommentDisplayType.CommentAndIndicator;
				}
			}
			set
			{
				byte vOption = 0x00;
				switch (value)
				{
					case CommentDisplayType.None:
						vOption = 0x00;
						break;
					case CommentDisplayType.Indicator:
						vOption = 0x04;
						break;
					case CommentDisplayType.CommentAndIndicator:
						vOption = 0x08;
						break;
					default:
						break;
				}
				// Both bits are cleared before the new value is ORed in, so the old mode cannot
				// linger. An undefined enum value leaves 0x00, which reads as None.
				Options &= ~0x0C;
				Options |= vOption;
			}
		}

		//get or set the DisplayVScrollBar flag
		internal bool DisplayVScrollBar
		{
			get
			{
				return ((Options & 0x10) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x10;
				}
				else
				{
					Options &= ~0x10;
				}
			}
		}

		//get or set the DisplayTabBar flag
		internal bool DisplayTabBar
		{
			get
			{
				return ((Options & 0x20) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x20;
				}
				else
				{
					Options &= ~0x20;
				}
			}
		}

		//get or set the ObjectDisplayType
		internal ObjectDisplayType ObjectDisplayType
		{
			get
			{
				// 0xC0 is a two-bit field in which 0x00 means All. The unused combination 0xC0
				// reads as None.
				switch (Options & 0xC0)
				{
					case 0x80:
						return ObjectDisplayType.None;
					case 0x40:
						return ObjectDisplayType.Placeholder;
					case 0x00:
						return ObjectDisplayType.All;
					default:
						return ObjectDisplayType.None;
				}
			}
			set
			{

				byte vOption = 0x00;
				switch (value)
				{
					case ObjectDisplayType.None:
						vOption = 0x80;
						break;
					case ObjectDisplayType.Placeholder:
						vOption = 0x40;
						break;
					case ObjectDisplayType.All:
						vOption = 0x00;
						break;
					default:
						break;
				}
				// The field is cleared first. An undefined enum value stores 0x00, which reads as
				// All.
				Options &= ~0xC0;
				Options |= vOption;
			}
		}

		//get or set the enablePrint flag
		internal bool IsPrintSet
		{
			get
			{
				return ((Options & 0x100) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x100;
				}
				else
				{
					Options &= ~0x100;
				}
			}
		}

		//get or set the hiddenRowColumn flag
		internal bool HiddenRowColumn
		{
			get
			{
				return ((Options & 0x200) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x200;
				}
				else
				{
					Options &= ~0x200;
				}
			}
		}

		//get or set the IsTabIdValid flag
		internal bool IsTabIdValid
		{
			get
			{
				return ((Options & 0x400) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x400;
				}
				else
				{
					Options &= ~0x400;
				}
			}
		}

		//get or set the autoUpdate flag
		internal bool IsAutoUpdated
		{
			get
			{
				return ((Options & 0x800) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x800;
				}
				else
				{
					Options &= ~0x800;
				}
			}
		}


		//get or set the AllMergeChanges flag
		internal bool AllMergeChanges
		{
			get
			{
				return ((Options & 0x1000) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x1000;
				}
				else
				{
					Options &= ~0x1000;
				}
			}
		}

		//get or set the mergeAutomaticChanges flag
		internal bool MergeAutomaticChanges
		{
			get
			{
				return ((Options & 0x2000) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x2000;
				}
				else
				{
					Options &= ~0x2000;
				}
			}
		}

		//get or set the personalView flag
		internal bool IsPersonalView
		{
			get
			{
				return ((Options & 0x4000) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x4000;
				}
				else
				{
					Options &= ~0x4000;
				}
			}
		}

		//get or set the minimized flag
		internal bool IsMinimized
		{
			get
			{
				return ((Options & 0x8000) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x8000;
				}
				else
				{
					Options &= ~0x8000;
				}
			}
		}

		//get or set the maximized flag
		internal bool IsMaximized
		{
			get
			{
				// Maximized is 0x20000, while 0x10000 belongs to DisplayHScrollBar, so the bits do
				// not follow property order.
				return ((Options & 0x20000) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x20000;
				}
				else
				{
					Options &= ~0x20000;
				}
			}
		}

		//get or set the DisplayHScrollBar flag
		internal bool DisplayHScrollBar
		{
			get
			{
				return ((Options & 0x10000) != 0);
			}
			set
			{
				if (value)
				{
					Options |= 0x10000;
				}
				else
				{
					Options &= ~0x10000;
				}
			}
		}
	}
}
