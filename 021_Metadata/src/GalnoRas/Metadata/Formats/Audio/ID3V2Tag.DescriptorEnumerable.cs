/*
 * Lists the property descriptors of the owning ID3V2Tag one at a time, using an integer state that
 * MoveNext advances on each call. For each of fourteen frame names looked up in StringTable, it
 * yields two descriptors in a row. The first names the frame as a single Metadata property. The
 * second wraps the owner's GetFrameArray result for that same name as a MetadataArray. Every
 * descriptor has Remove access and maps to one or more property tags. The state, owner and current
 * fields carry progress between calls, so items come out in case order and the sequence ends after
 * twenty-eight of them.
 */
namespace GalnoRas.Metadata.Formats.Audio
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics;
	using GalnoRas.Metadata.Common;
	using GalnoRas.Metadata.Tagging;

	public sealed partial class ID3V2Tag : ID3Tag
	{
		private sealed partial class DescriptorEnumerable : IEnumerable<PropertyDescriptor>, IEnumerable, IEnumerator<PropertyDescriptor>, IDisposable, IEnumerator
		{
			/// <summary>
			/// DebuggerHidden keeps the debugger from stepping into this constructor.
			/// </summary>
			[DebuggerHidden]
			public DescriptorEnumerable(int initialState)
			{
				state = initialState;
				// Stores the id of the thread that builds the instance; nothing in MoveNext reads
				// it.
				initialThreadId = Environment.CurrentManagedThreadId;
			}
			bool IEnumerator.MoveNext()
			{
				int currentState = state;
				// The owner is only needed by the odd cases, which call GetFrameArray at the
				// moment that step runs. The array therefore reflects the tag's frames at that
				// point, not at construction.
				ID3V2Tag tag = owner;
				switch (currentState)
				{
				// Any state outside 0 to 28, including the -1 left after the sequence ends, yields
				// nothing. Calling MoveNext again after the end keeps returning false.
				default:
					return false;
				case 0:
					// State is set to -1 before building the descriptor. If the constructor or
					// GetFrameArray throws, no later case runs and later calls end at default.
					state = -1;
					current = new PropertyDescriptor(StringTable.GetTagName(-510283494), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Legal.Copyright });
					state = 1;
					return true;
				case 1:
					state = -1;
					// Pairs with case 0 through the same StringTable lookup. Changing one id
					// without the other splits the single and array descriptors across different
					// frames.
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283494)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Legal.Copyright });
					state = 2;
					return true;
				case 2:
					state = -1;
					// This name and the two that follow in cases 4 and 18 all map to
					// IntellectualContentCreated. A consumer grouping by tag gets several frames
					// for that one property.
					current = new PropertyDescriptor(StringTable.GetTagName(-510283545), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Time.IntellectualContentCreated });
					state = 3;
					return true;
				case 3:
					state = -1;
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283545)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Time.IntellectualContentCreated });
					state = 4;
					return true;
				case 4:
					state = -1;
					current = new PropertyDescriptor(StringTable.GetTagName(-510283540), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Time.IntellectualContentCreated });
					state = 5;
					return true;
				case 5:
					state = -1;
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283540)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Time.IntellectualContentCreated });
					state = 6;
					return true;
				case 6:
					state = -1;
					current = new PropertyDescriptor(StringTable.GetTagName(-510283527), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Person.Publisher });
					state = 7;
					return true;
				case 7:
					state = -1;
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283527)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Person.Publisher });
					state = 8;
					return true;
				case 8:
					state = -1;
					current = new PropertyDescriptor(StringTable.GetTagName(-510283578), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Content.Title });
					state = 9;
					return true;
				case 9:
					state = -1;
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283578)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Content.Title });
					state = 10;
					return true;
				case 10:
					state = -1;
					current = new PropertyDescriptor(StringTable.GetTagName(-510283565), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Origin.Source });
					state = 11;
					return true;
				case 11:
					state = -1;
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283565)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Origin.Source });
					state = 12;
					return true;
				case 12:
					state = -1;
					current = new PropertyDescriptor(StringTable.GetTagName(-510283560), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.PropertyType.Measure });
					state = 13;
					return true;
				case 13:
					state = -1;
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283560)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.PropertyType.Measure });
					state = 14;
					return true;
				case 14:
					state = -1;
					current = new PropertyDescriptor(StringTable.GetTagName(-510283611), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.PropertyType.Identifier });
					state = 15;
					return true;
				case 15:
					state = -1;
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283611)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.PropertyType.Identifier });
					state = 16;
					return true;
				case 16:
					state = -1;
					// One frame name maps to two tags, Software and Hardware, so both descriptors
					// of this pair list the two tags.
					current = new PropertyDescriptor(StringTable.GetTagName(-510283598), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Tool.Software, Tags.Tool.Hardware });
					state = 17;
					return true;
				case 17:
					state = -1;
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283598)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Tool.Software, Tags.Tool.Hardware });
					state = 18;
					return true;
				case 18:
					state = -1;
					current = new PropertyDescriptor(StringTable.GetTagName(-510283585), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Time.IntellectualContentCreated });
					state = 19;
					return true;
				case 19:
					state = -1;
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283585)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Time.IntellectualContentCreated });
					state = 20;
					return true;
				case 20:
					state = -1;
					// From here the frame ids fall outside the run used above, but the pairing
					// pattern is unchanged: a name descriptor, then its frame array.
					current = new PropertyDescriptor(StringTable.GetTagName(-510283247), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Content.Comment });
					state = 21;
					return true;
				case 21:
					state = -1;
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283247)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Content.Comment });
					state = 22;
					return true;
				case 22:
					state = -1;
					current = new PropertyDescriptor(StringTable.GetTagName(-510283119), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Content.Thumbnail });
					state = 23;
					return true;
				case 23:
					state = -1;
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283119)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Content.Thumbnail });
					state = 24;
					return true;
				case 24:
					state = -1;
					current = new PropertyDescriptor(StringTable.GetTagName(-510283644), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Person.Artist });
					state = 25;
					return true;
				case 25:
					state = -1;
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283644)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Person.Artist });
					state = 26;
					return true;
				case 26:
					state = -1;
					// The second name mapped to Artist, after the one in cases 24 and 25. Both
					// frame names feed the same tag.
					current = new PropertyDescriptor(StringTable.GetTagName(-510283631), MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Person.Artist });
					state = 27;
					return true;
				case 27:
					state = -1;
					current = new PropertyDescriptor(tag.GetFrameArray(StringTable.GetTagName(-510283631)), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Person.Artist });
					state = 28;
					return true;
				// End of the sequence. State stays -1, so every later call falls to default and
				// also returns false.
				case 28:
					state = -1;
					return false;
				}
			}
		}
	}
}
