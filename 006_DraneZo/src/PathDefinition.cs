/*
 * A tree node whose outline is a GraphicsPath and whose data is a fill style. Both constructors
 * fill the inherited name lists: classes, groups, events, footers, properties and keys. They also
 * add two default entries that share one value. A new empty path is made for each instance. The
 * node's tag name, parent and attributes are set only through the second constructor.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;

internal sealed class PathDefinition : TreeNode9
{
    private FillStyle5 fillStyle;
    private GraphicsPath path;
    /// <summary>
    /// The order of the two calls does not matter, because InitializeLists does not touch the path.
    /// </summary>
    public PathDefinition() { InitializeLists(); path = new GraphicsPath(); }
    /// <summary>
    /// Tag name, parent and attributes are assigned before the lists are filled. InitializeLists
    /// does not read them, so the order carries no dependency.
    /// </summary>
    public PathDefinition(string tagName, Dictionary<string, string> attributes, TreeNode9 parent) { TagName = tagName; Parent = parent; Attributes = attributes; path = new GraphicsPath(); InitializeLists(); }
    /// <summary>
    /// Each of the six lists is replaced by a new List, so anything they held before is dropped.
    /// Defaults is added to rather than replaced, so the inherited Defaults object must already
    /// exist when a constructor runs.
    /// </summary>
    private void InitializeLists()
    {
        // Classes gets five names, Groups three, Events three, Footers four and Properties ten, in
        // the order written. Keys is the longest list.
        Classes = new List<string>(new string[] { StringDecoder2.GetString(1580374427), StringDecoder2.GetString(1580318984), StringDecoder2.GetString(1580374441), StringDecoder2.GetString(1580374453), StringDecoder2.GetString(1580438273) });
        Groups = new List<string>(new string[] { StringDecoder2.GetString(1580374099), StringDecoder2.GetString(1580670177), StringDecoder2.GetString(1580717654) });
        Events = new List<string>(new string[] { StringDecoder2.GetString(1580386483), StringDecoder2.GetString(1580387160), StringDecoder2.GetString(1580387171) });
        Footers = new List<string>(new string[] { StringDecoder2.GetString(1580718051), StringDecoder2.GetString(1579631223), StringDecoder2.GetString(1580670569), StringDecoder2.GetString(1580716290) });
        Properties = new List<string>(new string[] { StringDecoder2.GetString(1579631108), StringDecoder2.GetString(1579631124), StringDecoder2.GetString(1579631143), StringDecoder2.GetString(1580445903), StringDecoder2.GetString(1580445711), StringDecoder2.GetString(1580445737), StringDecoder2.GetString(1580445932), StringDecoder2.GetString(1579631158), StringDecoder2.GetString(1580445950), StringDecoder2.GetString(1579631296) });
        Keys = new List<string>(new string[] { StringDecoder2.GetString(1580691507), StringDecoder2.GetString(1580671911), StringDecoder2.GetString(1580726051), StringDecoder2.GetString(1580376289), StringDecoder2.GetString(1580376305), StringDecoder2.GetString(1580696711), StringDecoder2.GetString(1580376227), StringDecoder2.GetString(1580376193), StringDecoder2.GetString(1580679896), StringDecoder2.GetString(1580376901), StringDecoder2.GetString(1580726068), StringDecoder2.GetString(1580726219), StringDecoder2.GetString(1580726235), StringDecoder2.GetString(1580633191), StringDecoder2.GetString(1580376629), StringDecoder2.GetString(1580674877), StringDecoder2.GetString(1580376797), StringDecoder2.GetString(1580376814), StringDecoder2.GetString(1580726249), StringDecoder2.GetString(1580379478), StringDecoder2.GetString(1580379488), StringDecoder2.GetString(1580726268), StringDecoder2.GetString(1580726158), StringDecoder2.GetString(1580691674), StringDecoder2.GetString(1580655372), StringDecoder2.GetString(1580726174), StringDecoder2.GetString(1580726185), StringDecoder2.GetString(1580726202), StringDecoder2.GetString(1580655398), StringDecoder2.GetString(1580655555), StringDecoder2.GetString(1580380133), StringDecoder2.GetString(1580379753), StringDecoder2.GetString(1580724309), StringDecoder2.GetString(1580379775), StringDecoder2.GetString(1580379808), StringDecoder2.GetString(1580379827), StringDecoder2.GetString(1580378434), StringDecoder2.GetString(1580669385), StringDecoder2.GetString(1580378549), StringDecoder2.GetString(1580725924), StringDecoder2.GetString(1580724505), StringDecoder2.GetString(1580378963), StringDecoder2.GetString(1580378882), StringDecoder2.GetString(1580378925), StringDecoder2.GetString(1580455509), StringDecoder2.GetString(1580378942), StringDecoder2.GetString(1580379079), StringDecoder2.GetString(1580379119), StringDecoder2.GetString(1580379130), StringDecoder2.GetString(1580379008), StringDecoder2.GetString(1580379048), StringDecoder2.GetString(1580377686), StringDecoder2.GetString(1580378650), StringDecoder2.GetString(1580724676), StringDecoder2.GetString(1580381690), StringDecoder2.GetString(1580657408), StringDecoder2.GetString(1580724613), StringDecoder2.GetString(1580724296), StringDecoder2.GetString(1580657631) });
        // Both default keys are given the same value string.
        Defaults.Add(StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580706923));
        Defaults.Add(StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580706923));
    }
    public override FillStyle5 GetData() { return fillStyle; }
    /// <summary>
    /// The path object itself is returned, so figures a caller adds to it change this node's
    /// outline.
    /// </summary>
    public override GraphicsPath GetOutline() { return path; }
}
