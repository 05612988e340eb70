/*
 * Holds a set of style properties as StyleEntry objects keyed by integer ids from an atom table,
 * and exposes them through DOM-style string getters and setters. m_properties maps each id to its
 * entry, while m_propertyNames keeps the ids in first-insertion order for positional lookup.
 * Text-based writes (CSSText, SetProperty) parse a small declaration string through the atom table
 * into a temporary declaration, copy its entries in with AddEntry and then notify subscribers;
 * RemoveProperty also notifies. The integer-keyed setters write entries directly without
 * notifying, and the read-only flag blocks only the text-based writers and RemoveProperty.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This class implements the DOM 2 Style interface.
/// </summary>
internal class CssStyleDeclaration : ContextBase, ICssStyleDeclaration, IEnumerable<string>, IEnumerable, IStyleContainer2, IEnumerable<StyleEntry>, IDisposable, IScopeProvider<CssStyleDeclaration>
{
    /// <summary>
    /// Converts property names and ElementKind2 values to integer ids and back, and parses
    /// declaration text. Every lookup in this class goes through it, so ids from a different table
    /// would not match stored keys.
    /// </summary>
    internal readonly IAtomTable AtomTable;
    /// <summary>
    /// Written only through OriginalDisplayValue's private setter from SetDisplayAwareValue, and
    /// only while it is still null.
    /// </summary>
    private Element3 m_displayOriginalValue;
    /// <summary>
    /// Property ids in order of first addition. AddEntry appends an id only when it is new, so
    /// replacing an entry keeps its original position. The positional indexer reads this list.
    /// </summary>
    private readonly List<int> m_propertyNames = new List<int>();
    /// <summary>
    /// One entry per property id. Length counts this dictionary, and both enumerators walk its
    /// values.
    /// </summary>
    private Dictionary<int, StyleEntry> m_properties = new Dictionary<int, StyleEntry>();
    /// <summary>
    /// Receives this declaration after CSSText is set, after SetProperty and after a successful
    /// RemoveProperty. It becomes null once ReleaseResources runs with disposing true.
    /// </summary>
    private ChangeNotifier<CssStyleDeclaration> monitorsList = new ChangeNotifier<CssStyleDeclaration>();
    /// <summary>
    /// Starts with DefaultFlag set by the StyleFlags constructor. ReadOnlyFlag is checked by the
    /// text-based writers, and SetDeclaredValue sets ModifiedFlag.
    /// </summary>
    public readonly StyleFlags Flags = new StyleFlags();

    internal CssStyleDeclaration(IAtomTable atomTable)
    {
        // Each constructed declaration increments the context's metrics counter once, before the
        // atom table is stored.
        atomTable.GetContext().GetServices().Metrics.Increment();
        AtomTable = atomTable;
    }

    #region public properties
    /// <summary>
    /// Keeps the display value that was specified before the first SetDisplayAwareValue call for
    /// display, and stays null until such a call finds a specified entry.
    /// </summary>
    public Element3 OriginalDisplayValue
    {
        get { return m_displayOriginalValue; }
        private set { m_displayOriginalValue = value; }
    }

    // length of the style sheet declartion
    public virtual int Length
    {
        // Counts every stored entry, including entries added by GetOrCreateEntry through SetEntry,
        // even when their IsSpecified is false.
        get { return this.m_properties.Count; }
    }

    // CSSStyleDeclaration.cssRule attribute
    public virtual ICssRule ParentRule
    {
        // Always null here. The property is virtual, so derived declarations can supply a rule.
        get { return null; }
    }

    // Style declaration as string, CSSStyleDeclaration.CSSText attribute
    public string CSSText
    {
        // Serializes the whole declaration through CssSerializer. Reading then writing this text
        // rebuilds the entries by parsing.
        get { return CssSerializer.Serialize((ICssStyleDeclaration)this); }
        set
        {
            // Checked before anything is cleared, so a read-only declaration keeps its entries
            // when the throw happens.
            if (Flags.IsSet(StyleFlags.ReadOnlyFlag))
                Guards.ThrowReadOnly();

            // Both collections are cleared first, so the new text replaces the old entries rather
            // than merging with them. A null or empty value leaves the declaration empty but still
            // notifies.
            m_properties.Clear();
            m_propertyNames.Clear();

            if (!string.IsNullOrEmpty(value))
            {
                // Parses into a separate declaration with a null second argument. The cast assumes
                // the parse result is a CssStyleDeclaration. AddEntry stores the parsed StyleEntry
                // objects themselves, so both declarations hold the same entries.
                CssStyleDeclaration cssStyle = (CssStyleDeclaration)AtomTable.ParseDeclaration(value, null);
                foreach (var pair in cssStyle.m_properties)
                    AddEntry(pair.Value);
            }

            monitorsList.Notify(this);
        }
    }

    // Returns the name of the property stored at the given position.
    public string this[int index]
    {
        // Out-of-range indexes return an empty string instead of throwing. For example, with three
        // ids, index 3 makes 3 - 1 < 3 true, and index -1 fails the first test.
        get
        {
            // check if index is valid
            if ((index < 0) || (m_propertyNames.Count - 1 < index))
                return string.Empty;

            int key = m_propertyNames[index];
            // Resolves the id through the dictionary and returns an empty string if no entry is
            // found. Otherwise the atom table turns the entry's key back into a name.
            StyleEntry decl = FindEntry(key);
            if (decl == null)
                return string.Empty;

            return AtomTable.GetName(decl.GetKey());
        }
    }

    #region Public Properties

    /// <summary>
    /// Each accessor from here to ZIndex follows one pattern. The getter calls GetPropertyValue
    /// with a name fetched from StringTable, so it returns serialized text or an empty string. The
    /// setter calls SetProperty with the same name and no priority, so writes are parsed, checked
    /// against the read-only flag and notified. An empty or null value removes the property.
    /// </summary>
    public string Azimuth
    {
        get { return GetPropertyValue(StringTable.GetString(391570113)); }
        set { SetProperty(StringTable.GetString(391570113), value, string.Empty); }
    }

    public string Background
    {
        get { return GetPropertyValue(StringTable.GetString(391596015)); }
        set { SetProperty(StringTable.GetString(391596015), value, string.Empty); }
    }

    public string BackgroundAttachment
    {
        get { return GetPropertyValue(StringTable.GetString(391570171)); }
        set { SetProperty(StringTable.GetString(391570171), value, string.Empty); }
    }

    public string BackgroundColor
    {
        get { return GetPropertyValue(StringTable.GetString(391533250)); }
        set { SetProperty(StringTable.GetString(391533250), value, string.Empty); }
    }

    public string BackgroundImage
    {
        get { return GetPropertyValue(StringTable.GetString(391533269)); }
        set { SetProperty(StringTable.GetString(391533269), value, string.Empty); }
    }

    public string BackgroundPosition
    {
        get { return GetPropertyValue(StringTable.GetString(391569671)); }
        set { SetProperty(StringTable.GetString(391569671), value, string.Empty); }
    }

    public string BackgroundRepeat
    {
        get { return GetPropertyValue(StringTable.GetString(391570131)); }
        set { SetProperty(StringTable.GetString(391570131), value, string.Empty); }
    }

    public string Border
    {
        get { return GetPropertyValue(StringTable.GetString(391569183)); }
        set { SetProperty(StringTable.GetString(391569183), value, string.Empty); }
    }

    public string BorderCollapse
    {
        get { return GetPropertyValue(StringTable.GetString(391533308)); }
        set { SetProperty(StringTable.GetString(391533308), value, string.Empty); }
    }

    public string BorderColor
    {
        get { return GetPropertyValue(StringTable.GetString(391532806)); }
        set { SetProperty(StringTable.GetString(391532806), value, string.Empty); }
    }

    public string BorderSpacing
    {
        get { return GetPropertyValue(StringTable.GetString(391571163)); }
        set { SetProperty(StringTable.GetString(391571163), value, string.Empty); }
    }

    public string BorderStyle
    {
        get { return GetPropertyValue(StringTable.GetString(391532821)); }
        set { SetProperty(StringTable.GetString(391532821), value, string.Empty); }
    }

    public string BorderTop
    {
        get { return GetPropertyValue(StringTable.GetString(391532879)); }
        set { SetProperty(StringTable.GetString(391532879), value, string.Empty); }
    }

    public string BorderRight
    {
        get { return GetPropertyValue(StringTable.GetString(391532892)); }
        set { SetProperty(StringTable.GetString(391532892), value, string.Empty); }
    }

    public string BorderBottom
    {
        get { return GetPropertyValue(StringTable.GetString(391532899)); }
        set { SetProperty(StringTable.GetString(391532899), value, string.Empty); }
    }

    public string BorderLeft
    {
        get { return GetPropertyValue(StringTable.GetString(391532919)); }
        set { SetProperty(StringTable.GetString(391532919), value, string.Empty); }
    }

    public string BorderTopColor
    {
        get { return GetPropertyValue(StringTable.GetString(391566694)); }
        set { SetProperty(StringTable.GetString(391566694), value, string.Empty); }
    }

    public string BorderRightColor
    {
        get { return GetPropertyValue(StringTable.GetString(391566640)); }
        set { SetProperty(StringTable.GetString(391566640), value, string.Empty); }
    }

    public string BorderBottomColor
    {
        get { return GetPropertyValue(StringTable.GetString(391567099)); }
        set { SetProperty(StringTable.GetString(391567099), value, string.Empty); }
    }

    public string BorderLeftColor
    {
        get { return GetPropertyValue(StringTable.GetString(391566632)); }
        set { SetProperty(StringTable.GetString(391566632), value, string.Empty); }
    }

    public string BorderTopStyle
    {
        get { return GetPropertyValue(StringTable.GetString(391566395)); }
        set { SetProperty(StringTable.GetString(391566395), value, string.Empty); }
    }

    public string BorderRightStyle
    {
        get { return GetPropertyValue(StringTable.GetString(391566837)); }
        set { SetProperty(StringTable.GetString(391566837), value, string.Empty); }
    }

    public string BorderBottomStyle
    {
        get { return GetPropertyValue(StringTable.GetString(391566780)); }
        set { SetProperty(StringTable.GetString(391566780), value, string.Empty); }
    }

    public string BorderLeftStyle
    {
        get { return GetPropertyValue(StringTable.GetString(391566829)); }
        set { SetProperty(StringTable.GetString(391566829), value, string.Empty); }
    }

    public string BorderTopWidth
    {
        get { return GetPropertyValue(StringTable.GetString(391566588)); }
        set { SetProperty(StringTable.GetString(391566588), value, string.Empty); }
    }

    public string BorderRightWidth
    {
        get { return GetPropertyValue(StringTable.GetString(391566542)); }
        set { SetProperty(StringTable.GetString(391566542), value, string.Empty); }
    }

    public string BorderBottomWidth
    {
        get { return GetPropertyValue(StringTable.GetString(391566449)); }
        set { SetProperty(StringTable.GetString(391566449), value, string.Empty); }
    }

    public string BorderLeftWidth
    {
        get { return GetPropertyValue(StringTable.GetString(391566502)); }
        set { SetProperty(StringTable.GetString(391566502), value, string.Empty); }
    }

    public string BorderWidth
    {
        get { return GetPropertyValue(StringTable.GetString(391532856)); }
        set { SetProperty(StringTable.GetString(391532856), value, string.Empty); }
    }

    public string Bottom
    {
        get { return GetPropertyValue(StringTable.GetString(391543148)); }
        set { SetProperty(StringTable.GetString(391543148), value, string.Empty); }
    }

    public string CaptionSide
    {
        get { return GetPropertyValue(StringTable.GetString(391567496)); }
        set { SetProperty(StringTable.GetString(391567496), value, string.Empty); }
    }

    public string Clear
    {
        get { return GetPropertyValue(StringTable.GetString(391543377)); }
        set { SetProperty(StringTable.GetString(391543377), value, string.Empty); }
    }

    public string Clip
    {
        get { return GetPropertyValue(StringTable.GetString(391532933)); }
        set { SetProperty(StringTable.GetString(391532933), value, string.Empty); }
    }

    public string Color
    {
        get { return GetPropertyValue(StringTable.GetString(391521001)); }
        set { SetProperty(StringTable.GetString(391521001), value, string.Empty); }
    }

    public string Content
    {
        get { return GetPropertyValue(StringTable.GetString(391533466)); }
        set { SetProperty(StringTable.GetString(391533466), value, string.Empty); }
    }

    public string CounterIncrement
    {
        get { return GetPropertyValue(StringTable.GetString(391312767)); }
        set { SetProperty(StringTable.GetString(391312767), value, string.Empty); }
    }

    public string CounterReset
    {
        get { return GetPropertyValue(StringTable.GetString(391254460)); }
        set { SetProperty(StringTable.GetString(391254460), value, string.Empty); }
    }

    public string Cue
    {
        get { return GetPropertyValue(StringTable.GetString(391595759)); }
        set { SetProperty(StringTable.GetString(391595759), value, string.Empty); }
    }

    public string CueAfter
    {
        get { return GetPropertyValue(StringTable.GetString(391595749)); }
        set { SetProperty(StringTable.GetString(391595749), value, string.Empty); }
    }

    public string CueBefore
    {
        get { return GetPropertyValue(StringTable.GetString(391595765)); }
        set { SetProperty(StringTable.GetString(391595765), value, string.Empty); }
    }

    public string Cursor
    {
        get { return GetPropertyValue(StringTable.GetString(391532944)); }
        set { SetProperty(StringTable.GetString(391532944), value, string.Empty); }
    }

    public string Direction
    {
        get { return GetPropertyValue(StringTable.GetString(391532973)); }
        set { SetProperty(StringTable.GetString(391532973), value, string.Empty); }
    }

    /// <summary>
    /// Writes through this setter go through SetProperty and do not touch OriginalDisplayValue;
    /// only SetDisplayAwareValue records it.
    /// </summary>
    public string Display
    {
        get { return GetPropertyValue(StringTable.GetString(391532989)); }
        set { SetProperty(StringTable.GetString(391532989), value, string.Empty); }
    }

    public string Elevation
    {
        get { return GetPropertyValue(StringTable.GetString(391588125)); }
        set { SetProperty(StringTable.GetString(391588125), value, string.Empty); }
    }

    public string EmptyCells
    {
        get { return GetPropertyValue(StringTable.GetString(391588151)); }
        set { SetProperty(StringTable.GetString(391588151), value, string.Empty); }
    }

    public string Float
    {
        get { return GetPropertyValue(StringTable.GetString(391567782)); }
        set { SetProperty(StringTable.GetString(391567782), value, string.Empty); }
    }

    public string Font
    {
        get { return GetPropertyValue(StringTable.GetString(391520351)); }
        set { SetProperty(StringTable.GetString(391520351), value, string.Empty); }
    }

    public string FontFamily
    {
        get { return GetPropertyValue(StringTable.GetString(391533016)); }
        set { SetProperty(StringTable.GetString(391533016), value, string.Empty); }
    }

    public string FontSize
    {
        get { return GetPropertyValue(StringTable.GetString(391533038)); }
        set { SetProperty(StringTable.GetString(391533038), value, string.Empty); }
    }

    public string FontSizeAdjust
    {
        get { return GetPropertyValue(StringTable.GetString(391567021)); }
        set { SetProperty(StringTable.GetString(391567021), value, string.Empty); }
    }

    public string FontStretch
    {
        get { return GetPropertyValue(StringTable.GetString(391595355)); }
        set { SetProperty(StringTable.GetString(391595355), value, string.Empty); }
    }

    public string FontStyle
    {
        get { return GetPropertyValue(StringTable.GetString(391533054)); }
        set { SetProperty(StringTable.GetString(391533054), value, string.Empty); }
    }

    public string FontVariant
    {
        get { return GetPropertyValue(StringTable.GetString(391532559)); }
        set { SetProperty(StringTable.GetString(391532559), value, string.Empty); }
    }

    public string FontWeight
    {
        get { return GetPropertyValue(StringTable.GetString(391532562)); }
        set { SetProperty(StringTable.GetString(391532562), value, string.Empty); }
    }

    public string Height
    {
        get { return GetPropertyValue(StringTable.GetString(391532576)); }
        set { SetProperty(StringTable.GetString(391532576), value, string.Empty); }
    }

    public string Left
    {
        get { return GetPropertyValue(StringTable.GetString(391532605)); }
        set { SetProperty(StringTable.GetString(391532605), value, string.Empty); }
    }

    public string LetterSpacing
    {
        get { return GetPropertyValue(StringTable.GetString(391534131)); }
        set { SetProperty(StringTable.GetString(391534131), value, string.Empty); }
    }

    public string LineHeight
    {
        get { return GetPropertyValue(StringTable.GetString(391532616)); }
        set { SetProperty(StringTable.GetString(391532616), value, string.Empty); }
    }

    public string ListStyle
    {
        get { return GetPropertyValue(StringTable.GetString(391312775)); }
        set { SetProperty(StringTable.GetString(391312775), value, string.Empty); }
    }

    public string ListStyleImage
    {
        get { return GetPropertyValue(StringTable.GetString(391532638)); }
        set { SetProperty(StringTable.GetString(391532638), value, string.Empty); }
    }

    public string ListStylePosition
    {
        get { return GetPropertyValue(StringTable.GetString(391312788)); }
        set { SetProperty(StringTable.GetString(391312788), value, string.Empty); }
    }

    public string ListStyleType
    {
        get { return GetPropertyValue(StringTable.GetString(391532641)); }
        set { SetProperty(StringTable.GetString(391532641), value, string.Empty); }
    }

    public string Margin
    {
        get { return GetPropertyValue(StringTable.GetString(391532683)); }
        set { SetProperty(StringTable.GetString(391532683), value, string.Empty); }
    }

    public string MarginTop
    {
        get { return GetPropertyValue(StringTable.GetString(391532749)); }
        set { SetProperty(StringTable.GetString(391532749), value, string.Empty); }
    }

    public string MarginRight
    {
        get { return GetPropertyValue(StringTable.GetString(391532734)); }
        set { SetProperty(StringTable.GetString(391532734), value, string.Empty); }
    }

    public string MarginBottom
    {
        get { return GetPropertyValue(StringTable.GetString(391532676)); }
        set { SetProperty(StringTable.GetString(391532676), value, string.Empty); }
    }

    public string MarginLeft
    {
        get { return GetPropertyValue(StringTable.GetString(391532712)); }
        set { SetProperty(StringTable.GetString(391532712), value, string.Empty); }
    }

    public string MarkerOffset
    {
        get { return GetPropertyValue(StringTable.GetString(391312818)); }
        set { SetProperty(StringTable.GetString(391312818), value, string.Empty); }
    }

    public string Marks
    {
        get { return GetPropertyValue(StringTable.GetString(391259301)); }
        set { SetProperty(StringTable.GetString(391259301), value, string.Empty); }
    }

    public string MaxHeight
    {
        get { return GetPropertyValue(StringTable.GetString(391596573)); }
        set { SetProperty(StringTable.GetString(391596573), value, string.Empty); }
    }

    public string MaxWidth
    {
        get { return GetPropertyValue(StringTable.GetString(391532754)); }
        set { SetProperty(StringTable.GetString(391532754), value, string.Empty); }
    }

    public string MinHeight
    {
        get { return GetPropertyValue(StringTable.GetString(391596721)); }
        set { SetProperty(StringTable.GetString(391596721), value, string.Empty); }
    }

    public string MinWidth
    {
        get { return GetPropertyValue(StringTable.GetString(391596742)); }
        set { SetProperty(StringTable.GetString(391596742), value, string.Empty); }
    }

    public string Orphans
    {
        get { return GetPropertyValue(StringTable.GetString(391545527)); }
        set { SetProperty(StringTable.GetString(391545527), value, string.Empty); }
    }

    public string Outline
    {
        get { return GetPropertyValue(StringTable.GetString(391547820)); }
        set { SetProperty(StringTable.GetString(391547820), value, string.Empty); }
    }

    public string OutlineColor
    {
        get { return GetPropertyValue(StringTable.GetString(391312838)); }
        set { SetProperty(StringTable.GetString(391312838), value, string.Empty); }
    }

    public string OutlineStyle
    {
        get { return GetPropertyValue(StringTable.GetString(391312874)); }
        set { SetProperty(StringTable.GetString(391312874), value, string.Empty); }
    }

    public string OutlineWidth
    {
        get { return GetPropertyValue(StringTable.GetString(391312894)); }
        set { SetProperty(StringTable.GetString(391312894), value, string.Empty); }
    }

    public string Overflow
    {
        get { return GetPropertyValue(StringTable.GetString(391534336)); }
        set { SetProperty(StringTable.GetString(391534336), value, string.Empty); }
    }

    public string Padding
    {
        get { return GetPropertyValue(StringTable.GetString(391534355)); }
        set { SetProperty(StringTable.GetString(391534355), value, string.Empty); }
    }

    public string PaddingTop
    {
        get { return GetPropertyValue(StringTable.GetString(391534441)); }
        set { SetProperty(StringTable.GetString(391534441), value, string.Empty); }
    }

    public string PaddingRight
    {
        get { return GetPropertyValue(StringTable.GetString(391534405)); }
        set { SetProperty(StringTable.GetString(391534405), value, string.Empty); }
    }

    public string PaddingBottom
    {
        get { return GetPropertyValue(StringTable.GetString(391534381)); }
        set { SetProperty(StringTable.GetString(391534381), value, string.Empty); }
    }

    public string PaddingLeft
    {
        get { return GetPropertyValue(StringTable.GetString(391534390)); }
        set { SetProperty(StringTable.GetString(391534390), value, string.Empty); }
    }

    public string Page
    {
        get { return GetPropertyValue(StringTable.GetString(391543615)); }
        set { SetProperty(StringTable.GetString(391543615), value, string.Empty); }
    }

    public string PageBreakAfter
    {
        get { return GetPropertyValue(StringTable.GetString(391596370)); }
        set { SetProperty(StringTable.GetString(391596370), value, string.Empty); }
    }

    public string PageBreakBefore
    {
        get { return GetPropertyValue(StringTable.GetString(391596389)); }
        set { SetProperty(StringTable.GetString(391596389), value, string.Empty); }
    }

    public string PageBreakInside
    {
        get { return GetPropertyValue(StringTable.GetString(391596429)); }
        set { SetProperty(StringTable.GetString(391596429), value, string.Empty); }
    }

    public string Pause
    {
        get { return GetPropertyValue(StringTable.GetString(391596498)); }
        set { SetProperty(StringTable.GetString(391596498), value, string.Empty); }
    }

    public string PauseAfter
    {
        get { return GetPropertyValue(StringTable.GetString(391596526)); }
        set { SetProperty(StringTable.GetString(391596526), value, string.Empty); }
    }

    public string PauseBefore
    {
        get { return GetPropertyValue(StringTable.GetString(391596540)); }
        set { SetProperty(StringTable.GetString(391596540), value, string.Empty); }
    }

    public string Pitch
    {
        get { return GetPropertyValue(StringTable.GetString(391542842)); }
        set { SetProperty(StringTable.GetString(391542842), value, string.Empty); }
    }

    public string PitchRange
    {
        get { return GetPropertyValue(StringTable.GetString(391596035)); }
        set { SetProperty(StringTable.GetString(391596035), value, string.Empty); }
    }

    public string PlayDuring
    {
        get { return GetPropertyValue(StringTable.GetString(391596049)); }
        set { SetProperty(StringTable.GetString(391596049), value, string.Empty); }
    }

    public string Position
    {
        get { return GetPropertyValue(StringTable.GetString(391534464)); }
        set { SetProperty(StringTable.GetString(391534464), value, string.Empty); }
    }

    public string Quotes
    {
        get { return GetPropertyValue(StringTable.GetString(391261158)); }
        set { SetProperty(StringTable.GetString(391261158), value, string.Empty); }
    }

    public string Richness
    {
        get { return GetPropertyValue(StringTable.GetString(391597863)); }
        set { SetProperty(StringTable.GetString(391597863), value, string.Empty); }
    }

    public string Right
    {
        get { return GetPropertyValue(StringTable.GetString(391543161)); }
        set { SetProperty(StringTable.GetString(391543161), value, string.Empty); }
    }

    public string Size
    {
        get { return GetPropertyValue(StringTable.GetString(391541305)); }
        set { SetProperty(StringTable.GetString(391541305), value, string.Empty); }
    }

    public string Speak
    {
        get { return GetPropertyValue(StringTable.GetString(391598011)); }
        set { SetProperty(StringTable.GetString(391598011), value, string.Empty); }
    }

    public string SpeakHeader
    {
        get { return GetPropertyValue(StringTable.GetString(391598007)); }
        set { SetProperty(StringTable.GetString(391598007), value, string.Empty); }
    }

    public string SpeakNumeral
    {
        get { return GetPropertyValue(StringTable.GetString(391598042)); }
        set { SetProperty(StringTable.GetString(391598042), value, string.Empty); }
    }

    public string SpeakPunctuation
    {
        get { return GetPropertyValue(StringTable.GetString(391598062)); }
        set { SetProperty(StringTable.GetString(391598062), value, string.Empty); }
    }

    public string SpeechRate
    {
        get { return GetPropertyValue(StringTable.GetString(391598070)); }
        set { SetProperty(StringTable.GetString(391598070), value, string.Empty); }
    }

    public string Stress
    {
        get { return GetPropertyValue(StringTable.GetString(391597609)); }
        set { SetProperty(StringTable.GetString(391597609), value, string.Empty); }
    }

    public string TableLayout
    {
        get { return GetPropertyValue(StringTable.GetString(391597655)); }
        set { SetProperty(StringTable.GetString(391597655), value, string.Empty); }
    }

    public string TextAlign
    {
        get { return GetPropertyValue(StringTable.GetString(391534483)); }
        set { SetProperty(StringTable.GetString(391534483), value, string.Empty); }
    }

    public string TextDecoration
    {
        get { return GetPropertyValue(StringTable.GetString(391534496)); }
        set { SetProperty(StringTable.GetString(391534496), value, string.Empty); }
    }

    public string TextIndent
    {
        get { return GetPropertyValue(StringTable.GetString(391544429)); }
        set { SetProperty(StringTable.GetString(391544429), value, string.Empty); }
    }

    public string TextShadow
    {
        get { return GetPropertyValue(StringTable.GetString(391597371)); }
        set { SetProperty(StringTable.GetString(391597371), value, string.Empty); }
    }

    public string TextTransform
    {
        get { return GetPropertyValue(StringTable.GetString(391546335)); }
        set { SetProperty(StringTable.GetString(391546335), value, string.Empty); }
    }

    public string Top
    {
        get { return GetPropertyValue(StringTable.GetString(391524234)); }
        set { SetProperty(StringTable.GetString(391524234), value, string.Empty); }
    }

    public string UnicodeBidi
    {
        get { return GetPropertyValue(StringTable.GetString(391597399)); }
        set { SetProperty(StringTable.GetString(391597399), value, string.Empty); }
    }

    public string VerticalAlign
    {
        get { return GetPropertyValue(StringTable.GetString(391534558)); }
        set { SetProperty(StringTable.GetString(391534558), value, string.Empty); }
    }

    public string Visibility
    {
        get { return GetPropertyValue(StringTable.GetString(391534563)); }
        set { SetProperty(StringTable.GetString(391534563), value, string.Empty); }
    }

    public string VoiceFamily
    {
        get { return GetPropertyValue(StringTable.GetString(391597434)); }
        set { SetProperty(StringTable.GetString(391597434), value, string.Empty); }
    }

    public string Volume
    {
        get { return GetPropertyValue(StringTable.GetString(391597449)); }
        set { SetProperty(StringTable.GetString(391597449), value, string.Empty); }
    }

    public string WhiteSpace
    {
        get { return GetPropertyValue(StringTable.GetString(391534092)); }
        set { SetProperty(StringTable.GetString(391534092), value, string.Empty); }
    }

    public string Widows
    {
        get { return GetPropertyValue(StringTable.GetString(391545537)); }
        set { SetProperty(StringTable.GetString(391545537), value, string.Empty); }
    }

    public string Width
    {
        get { return GetPropertyValue(StringTable.GetString(391534576)); }
        set { SetProperty(StringTable.GetString(391534576), value, string.Empty); }
    }

    public string WordSpacing
    {
        get { return GetPropertyValue(StringTable.GetString(391534124)); }
        set { SetProperty(StringTable.GetString(391534124), value, string.Empty); }
    }

    /// <summary>
    /// Getter and setter share one StringTable id. A new accessor must pair both halves with the
    /// same id, or reads and writes will target different properties.
    /// </summary>
    public string ZIndex
    {
        get { return GetPropertyValue(StringTable.GetString(391534098)); }
        set { SetProperty(StringTable.GetString(391534098), value, string.Empty); }
    }
    #endregion Public Properties
    #endregion public properties

    #region public methods

    /// <summary>
    /// The observer is handed this declaration on every notification raised by CSSText, SetProperty
    /// and RemoveProperty. The returned handle comes straight from the notifier.
    /// </summary>
    public IDisposable Subscribe(IObserver2<CssStyleDeclaration> observer)
    {
        return monitorsList.Subscribe(observer);
    }

    /// <summary>
    /// Succeeds only when an entry exists and reports IsSpecified. An entry whose IsSpecified is
    /// false yields false and a null value, even if it holds a value.
    /// </summary>
    public bool TryGetPropertyValue(int key, out Element3 value)
    {
        StyleEntry entry = FindEntry(key);
        if (entry != null)
        {
            if (entry.IsSpecified())
            {
                value = entry.GetValue();
                return true;
            }
        }
        value = null;
        return false;
    }

    /// <summary>
    /// Applies the same existence and specified test as TryGetPropertyValue without returning the
    /// value.
    /// </summary>
    public bool IsPropertySet(int key)
    {
        StyleEntry entry = FindEntry(key);
        return entry != null && entry.IsSpecified();
    }

    // CSSStyleDeclaration.getPropertyValue, returns property value for given property
    public string GetPropertyValue(string name)
    {
        // Unlike TryGetPropertyValue, this path ignores the specified state: any stored non-null
        // value is serialized. A missing entry or a null value gives an empty string.
        int key = AtomTable.GetId(name);
        Element3 value = GetValue(key);
        if (value == null)
            return string.Empty;
        CssValueBuilder builder = new CssValueBuilder();
        // Uses the entry's own format when serializing, so the text follows how the value was
        // stored. The dictionary indexer relies on GetValue returning non-null only for an
        // existing entry.
        builder.SetFormat(m_properties[key].GetFormat());
        return CssSerializer.Serialize(value, builder);
    }

    /// <summary>
    /// Returns the stored value object rather than text, or null when no entry exists.
    /// </summary>
    public Element3 GetPropertyCSSValue(string name)
    {
        return GetValue(AtomTable.GetId(name));
    }

    /// <summary>
    /// Resolves the kind to an id through the atom table, then reads the same way as the id
    /// overload.
    /// </summary>
    public Element3 GetValue(ElementKind2 kind)
    {
        return GetValue(AtomTable.GetId(kind));
    }

    /// <summary>
    /// Virtual, and returns the stored value whatever the entry's specified state is. A missing id
    /// gives null.
    /// </summary>
    public virtual Element3 GetValue(int key)
    {
        StyleEntry entry = FindEntry(key);
        if (entry == null)
            return null;
        return entry.GetValue();
    }

    // CSSStyleDeclaration.removeProperty
    // removes property value from the style declaration.
    // Property is specified by its name, ie: removePropety("background-color")
    public string RemoveProperty(string name)
    {
        // Checked before the lookup, so a read-only declaration throws even for a name that is not
        // present.
        if (Flags.IsSet(StyleFlags.ReadOnlyFlag))
            Guards.ThrowReadOnly();

        // An unknown or absent name returns an empty string without notifying subscribers.
        StyleEntry decl = FindEntry(name);
        if (decl == null)
            return string.Empty;

        // The value is read before the entry is removed so its text can still be returned
        // afterwards.
        Element3 value = GetValue(decl.GetKey());
        this.m_properties.Remove(decl.GetKey());
        // List.Remove drops only the first match. AddEntry never stores an id twice, so this
        // removes the id completely.
        this.m_propertyNames.Remove(decl.GetKey());

        monitorsList.Notify(this);

        // Returns the removed value's CSSText, or an empty string if the entry held no value.
        return value == null ? string.Empty : value.CSSText;
    }

    // CSSStyleDeclaration.getPropertyPriority, returns "important" if the !important modifier is
    // written after property value. ie. "left:5px !important"
    public string GetPropertyPriority(string name)
    {
        // Returns the lowercase word "important" whenever the entry is flagged important, whatever
        // case the source text used. A missing entry gives an empty string.
        StyleEntry decl = FindEntry(name);
        if (decl == null || !decl.IsImportant())
            return string.Empty;
        return "important";
    }

    // CSSStyleDeclaration.setProperty
    public void SetProperty(string name, string value)
    {
        // Delegates with an empty priority, so the property is stored without the important
        // marker.
        this.SetProperty(name, value, string.Empty);
    }

    // CSSStyleDeclaration.setProperty
    public void SetProperty(string name, string value, string priority)
    {
        if (Flags.IsSet(StyleFlags.ReadOnlyFlag))
            Guards.ThrowReadOnly();

        // Lower-cased with the invariant culture only for the id lookup and removal. For example,
        // "Color" becomes "color", while the declaration text built below still uses the caller's
        // spelling.
        string trimName = name.ToLower(Cultures.Invariant);

        int key = AtomTable.GetId(trimName);

        // Names the atom table does not know, which come back as -1, are ignored silently: nothing
        // changes and no notification is sent.
        if (key == -1)
            return;

        // An empty or null value means removal. RemoveProperty performs its own read-only check
        // and notification, so this method returns immediately after it.
        if (string.IsNullOrEmpty(value))
        {
            RemoveProperty(trimName);
            return;
        }

        // setting priority for the style property
        if (string.IsNullOrEmpty(priority))
            priority = string.Empty;
        else if (string.Equals(priority, "important", StringComparison.OrdinalIgnoreCase))
            priority = (" !" + priority);
        else
            return;

        // Only an empty priority or a case-insensitive "important" gets this far; any other
        // priority string returns without a change. For example, name "left", value "5px" and
        // priority "important" give "left:5px !important;". The priority keeps the caller's
        // casing, so "IMPORTANT" gives " !IMPORTANT".
        string newValue = string.Format("{0}:{1}{2};", name, value, priority);

        // The parsed entries are merged into the existing ones. AddEntry replaces an entry with
        // the same id in place and leaves all other properties untouched. If parsing yields no
        // entries, nothing changes, but subscribers are still notified.
        CssStyleDeclaration style = (CssStyleDeclaration)AtomTable.ParseDeclaration(newValue, null);

        foreach (var pair in style.m_properties)
            AddEntry(pair.Value);

        monitorsList.Notify(this);
    }

    /// <summary>
    /// Yields each stored value's CSSText, or an empty string for a null value. It walks the
    /// dictionary's values, not m_propertyNames.
    /// </summary>
    public IEnumerator<string> GetEnumerator()
    {
        return new CssTextEnumerator(this);
    }

    /// <summary>
    /// Explicit implementation, so callers must cast to IEnumerable&lt;StyleEntry&gt; to enumerate
    /// the entries themselves.
    /// </summary>
    IEnumerator<StyleEntry> IEnumerable<StyleEntry>.GetEnumerator()
    {
        return new EntryEnumerator(this);
    }

    /// <summary>
    /// The non-generic enumeration yields the same CSS text strings as the public GetEnumerator.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Reports ICssStyleDeclaration, whatever the concrete type is.
    /// </summary>
    public override Type GetInterfaceType()
    {
        return typeof(ICssStyleDeclaration);
    }

    public void Dispose()
    {
        // Passes true so the notifier is disposed and both collections are emptied.
        ReleaseResources(true);
    }
    #endregion public methods

    #region internal methods

    /// <summary>
    /// Resolves the kind to an id and uses the id lookup.
    /// </summary>
    internal StyleEntry FindEntry(ElementKind2 kind)
    {
        return this.FindEntry(AtomTable.GetId(kind));
    }

    /// <summary>
    /// Resolves the name to an id with no lower-casing, so the name must match the form the atom
    /// table stores.
    /// </summary>
    internal StyleEntry FindEntry(string name)
    {
        return this.FindEntry(AtomTable.GetId(name));
    }

    /// <summary>
    /// Returns null for any id with no entry; an id of -1 is not added by any writer shown here.
    /// </summary>
    internal virtual StyleEntry FindEntry(int index)
    {
        if (this.m_properties.ContainsKey(index))
            return this.m_properties[index];
        return null;
    }

    // Method getter for stored property
    internal StyleEntry GetOrCreateEntry(int key)
    {
        // An absent id gets a fresh entry that carries only the key. It is registered through
        // AddEntry, so Length grows and the id is appended to m_propertyNames.
        StyleEntry decl = FindEntry(key);
        if (decl == null)
        {
            StyleEntry declStyleProperty = new StyleEntry(key);
            decl = declStyleProperty;
            AddEntry(declStyleProperty);
        }
        return decl;
    }

    // Method setter for property
    public void SetEntry(int key, Element3 value, bool important)
    {
        // Delegates with valueSetByUser false.
        SetEntry(key, value, important, false);
    }

    // Method setter for property
    public void SetEntry(int key, Element3 value, bool important, bool valueSetByUser)
    {
        // Neither marks the entry specified, sets ModifiedFlag nor notifies, and it ignores the
        // read-only flag. It always overwrites value, importance and the user flag.
        StyleEntry decl = GetOrCreateEntry(key);

        decl.SetValue(value);
        decl.SetImportant(important);
        decl.SetUserValue(valueSetByUser);
    }

    public void SetDeclaredValue(string name, Element3 value, bool? important)
    {
        // Resolves the name to an id and forwards to the id overload.
        SetDeclaredValue(AtomTable.GetId(name), value, important);
    }

    public void SetDeclaredValue(int key, Element3 value, bool? important)
    {
        // ModifiedFlag is set before the entry is touched, so it is set on every call. The entry
        // is always marked specified, and a null important keeps its previous importance.
        Flags.Set(StyleFlags.ModifiedFlag);
        StyleEntry decl = GetOrCreateEntry(key);
        decl.SetSpecified(true);
        decl.SetValue(value);
        if (important.HasValue)
            decl.SetImportant(important.Value);
    }

    /// <summary>
    /// Stores a value and, for the display property, remembers its first specified value.
    /// </summary>
    /// <param name="key">Property entry id.</param>
    /// <param name="token">The value</param>
    public void SetDisplayAwareValue(int key, Element3 token)
    {
        StyleEntry decl = GetOrCreateEntry(key);
        // Only the display id gets special handling; for every other id this method just creates
        // the entry if needed and applies the token.
        if (decl.GetKey() == AtomTable.GetId("display"))
        {
            // Captures the value that was already specified before ApplyValue replaces it, and
            // only while nothing has been captured yet. For example, if display holds a specified
            // value A and the calls apply B and then C, OriginalDisplayValue stays A.
            if (decl.IsSpecified() && OriginalDisplayValue == null)
                OriginalDisplayValue = decl.GetValue();
        }

        // Runs for every key, after the display capture, so the captured value is the one before
        // this update.
        decl.ApplyValue(token);
    }
    #endregion internal methods

    #region private utility methods

    /// <summary>
    /// Keeps each id at most once in m_propertyNames. A replaced entry keeps its original position
    /// and its new object takes over the dictionary slot.
    /// </summary>
    private void AddEntry(StyleEntry decl)
    {
        if (!m_properties.ContainsKey(decl.GetKey()))
            m_propertyNames.Add(decl.GetKey());
        m_properties[decl.GetKey()] = decl;
    }

    /// <summary>
    /// Empties both collections together so the id list and the dictionary never disagree.
    /// </summary>
    protected void ClearEntries()
    {
        m_properties.Clear();
        m_propertyNames.Clear();
    }

    /// <summary>
    /// bring all properties from css to current declaration.
    /// </summary>
    /// <param name="tmp">Other declaration.</param>
    public void CopyFrom(CssStyleDeclaration tmp)
    {
        // Existing entries are dropped first, so the result mirrors tmp. Each entry is passed
        // through Clone before being added, in the order of tmp's dictionary values.
        ClearEntries();
        foreach (StyleEntry prop in tmp.m_properties.Values)
        {
            AddEntry(prop.Clone());
        }

        // tmp's flags are applied after the entries are copied. No notification is sent and the
        // read-only flag is not checked.
        Flags.Set(tmp.Flags);
    }

    protected virtual void ReleaseResources(bool disposing)
    {
        // With disposing false nothing happens. The null check lets repeated disposal skip the
        // notifier, and the collections are cleared each time.
        if (disposing)
        {
            if (monitorsList != null)
            {
                monitorsList.Dispose();
                monitorsList = null;
            }
            m_properties.Clear();
            m_propertyNames.Clear();
        }
    }

    #endregion private utility methods

    /// <summary>
    /// Four named flags are registered once in a shared registry. Each instance starts with
    /// DefaultFlag set and resolves flag ids through that registry.
    /// </summary>
    internal sealed class StyleFlags : FlagSetBase
    {
        public static readonly int DefaultFlag;
        public static readonly int ReadOnlyFlag;
        public static readonly int ChangedFlag;
        public static readonly int ModifiedFlag;
        protected static readonly FlagSetBase.FlagRegistry Registry;

        static StyleFlags()
        {
            // Registration order fixes the integer stored in each static field, so reordering
            // these calls changes every flag id.
            FlagSetBase.FlagRegistry registry = new FlagSetBase.FlagRegistry();
            ReadOnlyFlag = registry.Register(StringTable.GetString(391312647));
            ModifiedFlag = registry.Register(StringTable.GetString(391312663));
            ChangedFlag = registry.Register(StringTable.GetString(391312678));
            DefaultFlag = registry.Register(StringTable.GetString(391312694));
            Registry = registry;
        }

        public StyleFlags()
        {
            Set(DefaultFlag);
        }

        /// <summary>
        /// All instances return the one static registry, so a flag id means the same thing in every
        /// StyleFlags.
        /// </summary>
        protected override FlagSetBase.FlagRegistry GetRegistry()
        {
            return Registry;
        }
    }

    /// <summary>
    /// Wraps the dictionary's value enumerator and yields the stored entries themselves. Changing
    /// the declaration during enumeration makes the dictionary enumerator throw.
    /// </summary>
    private sealed class EntryEnumerator : IEnumerator<StyleEntry>, IEnumerator, IDisposable
    {
        private readonly IEnumerator<StyleEntry> entries;

        public EntryEnumerator(CssStyleDeclaration declaration)
        {
            entries = declaration.m_properties.Values.GetEnumerator();
        }

        public void Dispose()
        {
            entries.Dispose();
        }

        public bool MoveNext()
        {
            return entries.MoveNext();
        }

        public void Reset()
        {
            // Forwards to the wrapped enumerator, which restarts it before the first value.
            entries.Reset();
        }

        public StyleEntry Current
        {
            get { return entries.Current; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }
    }

    /// <summary>
    /// Walks the same dictionary values as EntryEnumerator but yields each value's CSS text.
    /// </summary>
    private sealed class CssTextEnumerator : IEnumerator<string>, IEnumerator, IDisposable
    {
        private readonly IEnumerator<StyleEntry> entries;

        public CssTextEnumerator(CssStyleDeclaration declaration)
        {
            entries = declaration.m_properties.Values.GetEnumerator();
        }

        public void Dispose()
        {
            entries.Dispose();
        }

        public bool MoveNext()
        {
            return entries.MoveNext();
        }

        public void Reset()
        {
            entries.Reset();
        }

        public string Current
        {
            get
            {
                // A null value yields an empty string rather than null, so consumers never see a
                // null item.
                Element3 value = entries.Current.GetValue();
                if (value == null)
                    return string.Empty;
                return value.CSSText;
            }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }
    }
}
