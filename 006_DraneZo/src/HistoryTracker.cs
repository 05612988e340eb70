/*
 * Turns colors into resource records appended to the inherited resources collection, using two
 * separate palettes that each assign indices in first-seen order. Record keeps its own palette and
 * emits a ChannelDescriptor2 for each call. Track keeps the second palette, emits a LayoutParams
 * only for a new color, and can also emit a VersionedProperty. The index chosen by Track stays in
 * currentIndex and can be read or overwritten through the accessors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

sealed partial class HistoryTracker : ContextBase2
{
    bool initialized = false;
    List<ColorValue9> recordedColors;

    /// <summary>
    /// Index last written by Record; it starts at 0.
    /// </summary>
    int recordIndex;
    List<ColorValue9> trackedColors;
    int trackedCount;
    int currentIndex;
    public HistoryTracker(IPageContent content) : base(content)
    {
        recordedColors = new List<ColorValue9>();
        trackedColors = new List<ColorValue9>();
        trackedCount = 0;
    }

    /// <summary>
    /// Recording red, blue, then red gives the indices 0, then 1, then 0 again, because a color's
    /// index is its position in recordedColors.
    /// </summary>
    public void Record(ColorValue9 color)
    {
        if (!initialized)
        {
            Initialize(8);
        }
        ChannelDescriptor2 descriptor = new ChannelDescriptor2();
        if (recordedColors.Contains(color))
        {
            var index = recordedColors.IndexOf(color);
            // A repeat of the currently selected color sets no indices, but the descriptor is
            // still appended with only IsEnabled set.
            if (recordIndex != index)
            {
                descriptor.SetIndexR(index);
                recordIndex = index;
                descriptor.SetIndexS(recordIndex);
            }
        }
        else
        {
            descriptor.SetParameterA(color.GetRed());
            descriptor.SetParameterB(color.GetGreen());
            descriptor.SetParameterC(color.GetBlue());

            // A new color takes the list count before the Add, so the third new color gets index
            // 2.
            recordIndex = recordedColors.Count;
            descriptor.SetIndexR(recordIndex);
            descriptor.SetIndexS(recordIndex);
            recordedColors.Add(color);
        }
        descriptor.IsEnabled = true;
        resources.Append(descriptor);
    }

    public static int MaxHistory = 16;

    public int Track(ColorValue9 color, bool selectVersion)
    {
        // trackedCount grows only here and always together with trackedColors, so a new color's id
        // equals its list position.
        currentIndex = trackedCount;
        if (trackedColors.Contains(color))
        {
            currentIndex = trackedColors.IndexOf(color);
        } else
        {
            LayoutParams layout = new LayoutParams();
            layout.SetId(currentIndex);
            layout.SetScale(color.GetRed());
            layout.SetOffset(color.GetGreen());
            layout.SetWeight(color.GetBlue());
            layout.IsEnabled = true;
            resources.Append(layout);
            trackedColors.Add(color);
            trackedCount++;
        }
        // The version record points at the color's index, whether the color was just added or
        // already known.
        if (selectVersion)
        {
            VersionedProperty version = new VersionedProperty();
            version.SetVersion(currentIndex);
            version.IsEnabled = true;
            resources.Append(version);
        }
        return currentIndex;
    }

    public Int32 GetCurrentIndex()
    {
        return currentIndex;
    }

    public void SetCurrentIndex(Int32 value)
    {
         currentIndex = value;
    }

}
