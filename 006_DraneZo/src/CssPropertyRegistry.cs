/*
 * Exposes a fixed list of CSS property names and maps each one onto the string property of the
 * same name on a CssStyleDeclaration, so generic code can read and write a declaration by name.
 * BuildProperties gives the registrar one entry per property: a name looked up through
 * ResourceStrings.yfi by integer key, the ValueKind.String tag, and a getter and setter delegate.
 * Each getter reads the declaration's current string and passes it through elfy to produce a
 * CssValue. Each setter takes the object that ajoz returns, converts it to a string with
 * Convert.ChangeType and assigns it to the declaration. The class declares no fields of its own;
 * the delegates it creates are bound to this instance.
 */
using System;

/// <summary>
/// Sealed and internal, so it cannot be subclassed and is visible only inside its assembly. The
/// generic argument of StylePropertyGroupBase fixes the owner type that every getter and setter
/// delegate below receives as its first parameter. Changing that argument would mean changing the
/// parameter type of all the accessor methods and every delegate construction in BuildProperties
/// together.
/// </summary>
internal  sealed class CssPropertyRegistry : StylePropertyGroupBase<CssStyleDeclaration> {
    
    /// <summary>
    /// Takes no arguments and returns the text that ResourceStrings.yfi produces for one fixed key.
    /// The name is not written as a literal here, so changing it means changing the key or the
    /// resource behind it rather than this method.
    /// </summary>
    public override  string ElementName  () {
         return 
          ResourceStrings.yfi
          (990599331);
    }
    
    /// <summary>
    /// Adds one entry to the registrar for each supported property, in the order the calls appear.
    /// Each elgc call passes the name, the value kind, the getter and the setter in that order.
    /// Within every call, the getter and setter touch the same declaration property. To add a
    /// property, write a Get/Set pair in the same shape as the ones below and register it here. A
    /// pair that is left out of this method is never given to the registrar.
    /// </summary>
    protected override  void BuildProperties  (PropertyCollectionBase<CssStyleDeclaration>.PropertyRegistrar registrar) {
        // The integer given to yfi is only a lookup key for the property name. The key and the
        // delegate pair travel to the registrar together, so a wrong key would attach the Azimuth
        // accessors to whatever name that key yields. Every call in this method passes
        // ValueKind.String, which agrees with each setter below assigning a string.
        registrar.elgc
        (ResourceStrings.yfi
         (990503514)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetAzimuth)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetAzimuth));
        // Background is the shorthand entry, and BackgroundAttachment through BackgroundRepeat are
        // registered separately after it. Each of these entries reads and writes only its own
        // declaration property, so nothing in this class keeps the shorthand and its longhands in
        // step.
        registrar.elgc
        (ResourceStrings.yfi
         (990445789)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBackground)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBackground));
        registrar.elgc
        (ResourceStrings.yfi
         (990599320)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBackgroundAttachment)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBackgroundAttachment));
        registrar.elgc
        (ResourceStrings.yfi
         (990599411)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBackgroundColor)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBackgroundColor));
        registrar.elgc
        (ResourceStrings.yfi
         (990599401)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBackgroundImage)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBackgroundImage));
        // Each of these constructions names an instance method, so the resulting delegate captures
        // this registry object as its target. The registry must therefore stay reachable for as
        // long as the registrar keeps the delegates.
        registrar.elgc
        (ResourceStrings.yfi
         (990599367)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBackgroundPosition)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBackgroundPosition));
        registrar.elgc
        (ResourceStrings.yfi
         (990598968)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBackgroundRepeat)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBackgroundRepeat));
        // Border, BorderColor, BorderStyle, BorderWidth, the four side entries and the per-side
        // color, style and width entries are all independent registrations. Setting one of them
        // through its delegate changes only the matching declaration property.
        registrar.elgc
        (ResourceStrings.yfi
         (990505205)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorder)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorder));
        // BorderCollapse and BorderSpacing sit among the border entries but map to their own
        // separate declaration properties, like every other entry here.
        registrar.elgc
        (ResourceStrings.yfi
         (990598935)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderCollapse)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderCollapse));
        registrar.elgc
        (ResourceStrings.yfi
         (990598924)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderColor)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderColor));
        registrar.elgc
        (ResourceStrings.yfi
         (990599038)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderSpacing)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderSpacing));
        registrar.elgc
        (ResourceStrings.yfi
         (990599018)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderStyle)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderStyle));
        // The four side shorthands are registered in top, right, bottom, left order. Each group of
        // per-side color, style and width entries that follows uses that same order, as do the
        // accessor methods further down.
        registrar.elgc
        (ResourceStrings.yfi
         (990598980)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderTop)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderTop));
        registrar.elgc
        (ResourceStrings.yfi
         (990599092)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderRight)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderRight));
        registrar.elgc
        (ResourceStrings.yfi
         (990599078)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderBottom)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderBottom));
        registrar.elgc
        (ResourceStrings.yfi
         (990599057)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderLeft)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderLeft));
        // The per-side color entries pair GetBorderTopColor and its siblings with their own
        // setters. Reordering these calls changes only the order in which the registrar receives
        // them, not which name maps to which property.
        registrar.elgc
        (ResourceStrings.yfi
         (990599042)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderTopColor)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderTopColor));
        registrar.elgc
        (ResourceStrings.yfi
         (990599167)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderRightColor)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderRightColor));
        registrar.elgc
        (ResourceStrings.yfi
         (990599126)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderBottomColor)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderBottomColor));
        registrar.elgc
        (ResourceStrings.yfi
         (990599118)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderLeftColor)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderLeftColor));
        registrar.elgc
        (ResourceStrings.yfi
         (990598692)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderTopStyle)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderTopStyle));
        registrar.elgc
        (ResourceStrings.yfi
         (990598673)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderRightStyle)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderRightStyle));
        registrar.elgc
        (ResourceStrings.yfi
         (990598664)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderBottomStyle)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderBottomStyle));
        registrar.elgc
        (ResourceStrings.yfi
         (990598752)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderLeftStyle)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderLeftStyle));
        registrar.elgc
        (ResourceStrings.yfi
         (990598750)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderTopWidth)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderTopWidth));
        registrar.elgc
        (ResourceStrings.yfi
         (990598731)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderRightWidth)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderRightWidth));
        registrar.elgc
        (ResourceStrings.yfi
         (990598818)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderBottomWidth)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderBottomWidth));
        registrar.elgc
        (ResourceStrings.yfi
         (990598810)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderLeftWidth)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderLeftWidth));
        // BorderWidth is registered after the four per-side widths even though it is the grouped
        // form. Its place in the list reflects registration order only; the delegates do not
        // depend on one another.
        registrar.elgc
        (ResourceStrings.yfi
         (990598896)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBorderWidth)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBorderWidth));
        // From here on the entries cover positioning, tables, generated content, aural and paged
        // properties as well as visual ones. All of them are handled the same way: a string
        // property read through elfy and written as a converted string.
        registrar.elgc
        (ResourceStrings.yfi
         (990429250)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetBottom)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetBottom));
        registrar.elgc
        (ResourceStrings.yfi
         (990598882)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetCaptionSide)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetCaptionSide));
        registrar.elgc
        (ResourceStrings.yfi
         (990429535)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetClear)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetClear));
        registrar.elgc
        (ResourceStrings.yfi
         (990439178)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetClip)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetClip));
        // Color maps to the declaration's Color property. The setter stores whatever text the
        // conversion yields, with no color parsing or validation in this class.
        registrar.elgc
        (ResourceStrings.yfi
         (990426467)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetColor)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetColor));
        registrar.elgc
        (ResourceStrings.yfi
         (990439680)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetContent)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetContent));
        // CounterIncrement and CounterReset are two separate entries. Each carries its own key and
        // its own accessor pair.
        registrar.elgc
        (ResourceStrings.yfi
         (990598876)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetCounterIncrement)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetCounterIncrement));
        registrar.elgc
        (ResourceStrings.yfi
         (990598859)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetCounterReset)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetCounterReset));
        // Cue, CueAfter and CueBefore follow the same shorthand-then-longhand layout as Background
        // and Border. The Cue entry touches only the declaration's Cue property.
        registrar.elgc
        (ResourceStrings.yfi
         (990453725)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetCue)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetCue));
        registrar.elgc
        (ResourceStrings.yfi
         (990598438)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetCueAfter)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetCueAfter));
        registrar.elgc
        (ResourceStrings.yfi
         (990598421)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetCueBefore)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetCueBefore));
        registrar.elgc
        (ResourceStrings.yfi
         (990439293)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetCursor)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetCursor));
        registrar.elgc
        (ResourceStrings.yfi
         (990439266)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetDirection)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetDirection));
        registrar.elgc
        (ResourceStrings.yfi
         (990439250)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetDisplay)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetDisplay));
        registrar.elgc
        (ResourceStrings.yfi
         (990460442)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetElevation)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetElevation));
        registrar.elgc
        (ResourceStrings.yfi
         (990598405)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetEmptyCells)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetEmptyCells));
        // The declaration property and the accessors are named Float. This compiles in C# because
        // only the lower-case float is a keyword, so the capitalised name is an ordinary
        // identifier.
        registrar.elgc
        (ResourceStrings.yfi
         (990598518)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetFloat)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetFloat));
        // Font is registered before FontFamily, FontSize, FontSizeAdjust, FontStretch, FontStyle,
        // FontVariant and FontWeight. As with the other groups, each of these entries writes only
        // its own property.
        registrar.elgc
        (ResourceStrings.yfi
         (990426269)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetFont)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetFont));
        registrar.elgc
        (ResourceStrings.yfi
         (990598501)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetFontFamily)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetFontFamily));
        registrar.elgc
        (ResourceStrings.yfi
         (990598486)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetFontSize)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetFontSize));
        registrar.elgc
        (ResourceStrings.yfi
         (990598469)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetFontSizeAdjust)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetFontSizeAdjust));
        registrar.elgc
        (ResourceStrings.yfi
         (990598578)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetFontStretch)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetFontStretch));
        registrar.elgc
        (ResourceStrings.yfi
         (990598572)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetFontStyle)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetFontStyle));
        registrar.elgc
        (ResourceStrings.yfi
         (990598556)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetFontVariant)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetFontVariant));
        registrar.elgc
        (ResourceStrings.yfi
         (990598542)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetFontWeight)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetFontWeight));
        registrar.elgc
        (ResourceStrings.yfi
         (990439405)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetHeight)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetHeight));
        registrar.elgc
        (ResourceStrings.yfi
         (990439378)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetLeft)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetLeft));
        registrar.elgc
        (ResourceStrings.yfi
         (990598655)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetLetterSpacing)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetLetterSpacing));
        registrar.elgc
        (ResourceStrings.yfi
         (990598635)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetLineHeight)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetLineHeight));
        // ListStyle and its three longhands (image, position and type) are registered as four
        // distinct entries, each with its own key.
        registrar.elgc
        (ResourceStrings.yfi
         (990598596)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetListStyle)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetListStyle));
        registrar.elgc
        (ResourceStrings.yfi
         (990598196)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetListStyleImage)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetListStyleImage));
        registrar.elgc
        (ResourceStrings.yfi
         (990598177)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetListStylePosition)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetListStylePosition));
        registrar.elgc
        (ResourceStrings.yfi
         (990598169)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetListStyleType)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetListStyleType));
        // Margin and the four side margins follow the same top, right, bottom, left order used for
        // the border sides. Padding uses that order as well.
        registrar.elgc
        (ResourceStrings.yfi
         (990438916)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetMargin)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetMargin));
        registrar.elgc
        (ResourceStrings.yfi
         (990598261)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetMarginTop)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetMarginTop));
        registrar.elgc
        (ResourceStrings.yfi
         (990598245)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetMarginRight)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetMarginRight));
        registrar.elgc
        (ResourceStrings.yfi
         (990598231)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetMarginBottom)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetMarginBottom));
        registrar.elgc
        (ResourceStrings.yfi
         (990598210)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetMarginLeft)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetMarginLeft));
        // MarkerOffset and Marks are registered next to each other. Each one maps to the
        // declaration property of the same name.
        registrar.elgc
        (ResourceStrings.yfi
         (990598323)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetMarkerOffset)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetMarkerOffset));
        registrar.elgc
        (ResourceStrings.yfi
         (990598318)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetMarks)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetMarks));
        // MaxHeight, MaxWidth, MinHeight and MinWidth are registered in that order. The setters
        // below store whatever text they are given, without comparing a minimum against a maximum.
        registrar.elgc
        (ResourceStrings.yfi
         (990598290)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetMaxHeight)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetMaxHeight));
        registrar.elgc
        (ResourceStrings.yfi
         (990598274)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetMaxWidth)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetMaxWidth));
        registrar.elgc
        (ResourceStrings.yfi
         (990598385)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetMinHeight)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetMinHeight));
        registrar.elgc
        (ResourceStrings.yfi
         (990598369)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetMinWidth)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetMinWidth));
        // Orphans holds a count in CSS, but this entry still uses ValueKind.String. A numeric
        // value from ajoz is stored as its text, for example 2 becomes "2".
        registrar.elgc
        (ResourceStrings.yfi
         (990435832)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetOrphans)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetOrphans));
        // Outline is followed by OutlineColor, OutlineStyle and OutlineWidth, mirroring the layout
        // of the border group.
        registrar.elgc
        (ResourceStrings.yfi
         (990433952)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetOutline)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetOutline));
        registrar.elgc
        (ResourceStrings.yfi
         (990598352)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetOutlineColor)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetOutlineColor));
        registrar.elgc
        (ResourceStrings.yfi
         (990598339)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetOutlineStyle)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetOutlineStyle));
        registrar.elgc
        (ResourceStrings.yfi
         (990597950)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetOutlineWidth)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetOutlineWidth));
        registrar.elgc
        (ResourceStrings.yfi
         (990439053)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetOverflow)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetOverflow));
        registrar.elgc
        (ResourceStrings.yfi
         (990439164)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPadding)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPadding));
        registrar.elgc
        (ResourceStrings.yfi
         (990597929)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPaddingTop)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPaddingTop));
        registrar.elgc
        (ResourceStrings.yfi
         (990597914)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPaddingRight)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPaddingRight));
        registrar.elgc
        (ResourceStrings.yfi
         (990598005)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPaddingBottom)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPaddingBottom));
        registrar.elgc
        (ResourceStrings.yfi
         (990597985)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPaddingLeft)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPaddingLeft));
        // Page, PageBreakAfter, PageBreakBefore and PageBreakInside are four separate entries with
        // no link between them in this class.
        registrar.elgc
        (ResourceStrings.yfi
         (990429809)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPage)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPage));
        registrar.elgc
        (ResourceStrings.yfi
         (990597971)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPageBreakAfter)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPageBreakAfter));
        registrar.elgc
        (ResourceStrings.yfi
         (990435411)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPageBreakBefore)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPageBreakBefore));
        registrar.elgc
        (ResourceStrings.yfi
         (990597960)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPageBreakInside)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPageBreakInside));
        // The Pause group and the pitch entries that follow map to string properties like the
        // visual ones. This class makes no distinction between aural and visual properties.
        registrar.elgc
        (ResourceStrings.yfi
         (990452456)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPause)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPause));
        registrar.elgc
        (ResourceStrings.yfi
         (990598054)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPauseAfter)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPauseAfter));
        registrar.elgc
        (ResourceStrings.yfi
         (990598039)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPauseBefore)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPauseBefore));
        registrar.elgc
        (ResourceStrings.yfi
         (990437235)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPitch)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPitch));
        registrar.elgc
        (ResourceStrings.yfi
         (990598017)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPitchRange)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPitchRange));
        registrar.elgc
        (ResourceStrings.yfi
         (990598130)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPlayDuring)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPlayDuring));
        // Position is registered here, while the offsets Top, Right, Bottom and Left each have
        // their own entries elsewhere in the list. Setting Position does not touch any of them.
        registrar.elgc
        (ResourceStrings.yfi
         (990438669)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetPosition)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetPosition));
        registrar.elgc
        (ResourceStrings.yfi
         (990598115)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetQuotes)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetQuotes));
        registrar.elgc
        (ResourceStrings.yfi
         (990451717)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetRichness)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetRichness));
        registrar.elgc
        (ResourceStrings.yfi
         (990429367)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetRight)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetRight));
        // Size, Speak and the three Speak longhands (header, numeral and punctuation) are each
        // separate entries. SpeechRate and Stress follow them.
        registrar.elgc
        (ResourceStrings.yfi
         (990431720)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetSize)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetSize));
        registrar.elgc
        (ResourceStrings.yfi
         (990451841)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetSpeak)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetSpeak));
        registrar.elgc
        (ResourceStrings.yfi
         (990598096)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetSpeakHeader)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetSpeakHeader));
        registrar.elgc
        (ResourceStrings.yfi
         (990598082)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetSpeakNumeral)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetSpeakNumeral));
        registrar.elgc
        (ResourceStrings.yfi
         (990597693)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetSpeakPunctuation)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetSpeakPunctuation));
        registrar.elgc
        (ResourceStrings.yfi
         (990597652)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetSpeechRate)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetSpeechRate));
        registrar.elgc
        (ResourceStrings.yfi
         (990451475)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetStress)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetStress));
        registrar.elgc
        (ResourceStrings.yfi
         (990597637)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetTableLayout)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetTableLayout));
        // The text properties are registered as five consecutive entries: align, decoration,
        // indent, shadow and transform. Each has its own key and accessor pair.
        registrar.elgc
        (ResourceStrings.yfi
         (990597751)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetTextAlign)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetTextAlign));
        registrar.elgc
        (ResourceStrings.yfi
         (990597735)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetTextDecoration)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetTextDecoration));
        registrar.elgc
        (ResourceStrings.yfi
         (990597724)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetTextIndent)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetTextIndent));
        registrar.elgc
        (ResourceStrings.yfi
         (990597709)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetTextShadow)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetTextShadow));
        registrar.elgc
        (ResourceStrings.yfi
         (990597822)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetTextTransform)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetTextTransform));
        // Top is registered apart from Bottom, Left and Right because the list runs in
        // alphabetical order rather than by side.
        registrar.elgc
        (ResourceStrings.yfi
         (990416083)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetTop)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetTop));
        registrar.elgc
        (ResourceStrings.yfi
         (990597802)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetUnicodeBidi)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetUnicodeBidi));
        registrar.elgc
        (ResourceStrings.yfi
         (990597764)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetVerticalAlign)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetVerticalAlign));
        registrar.elgc
        (ResourceStrings.yfi
         (990438828)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetVisibility)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetVisibility));
        registrar.elgc
        (ResourceStrings.yfi
         (990597872)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetVoiceFamily)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetVoiceFamily));
        registrar.elgc
        (ResourceStrings.yfi
         (990451379)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetVolume)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetVolume));
        registrar.elgc
        (ResourceStrings.yfi
         (990597858)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetWhiteSpace)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetWhiteSpace));
        // Widows, like Orphans, holds a count in CSS but is stored as text. An integer 3 from ajoz
        // is written as "3".
        registrar.elgc
        (ResourceStrings.yfi
         (990435822)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetWidows)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetWidows));
        registrar.elgc
        (ResourceStrings.yfi
         (990438813)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetWidth)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetWidth));
        registrar.elgc
        (ResourceStrings.yfi
         (990597843)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetWordSpacing)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetWordSpacing));
        // ZIndex is the last registration. A new entry added after it reaches the registrar last,
        // and its Get/Set pair would follow SetZIndex below.
        registrar.elgc
        (ResourceStrings.yfi
         (990597837)
         , ValueKind.String,
         new PropertyGetter<CssStyleDeclaration, CssValue>(GetZIndex)
         , new PropertySetter<CssStyleDeclaration, CssValue>(SetZIndex));
        
    }
    /// <summary>
    /// Reads the declaration's Azimuth string at call time and returns whatever elfy builds from
    /// it. Nothing is cached in this class, so each call sees the property's current value. Every
    /// getter below has this same one-step shape.
    /// </summary>
    private CssValue GetAzimuth(CssStyleDeclaration style) {
        return 
        elfy(style.Azimuth);
    }
    
    /// <summary>
    /// Convert.ChangeType returns a string input as it is. For a null input it returns null, so
    /// Azimuth becomes null. For any other IConvertible it calls ToString with the current culture.
    /// An object that does not implement IConvertible raises InvalidCastException before the
    /// assignment, which leaves Azimuth unchanged.
    /// </summary>
    private void SetAzimuth(CssStyleDeclaration style, CssValue value) {
        style.Azimuth = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    /// <summary>
    /// Returns one CssValue for the whole Background string. It does not assemble anything from the
    /// background longhand getters that follow.
    /// </summary>
    private CssValue GetBackground(CssStyleDeclaration style) {
        return 
        elfy(style.Background);
    }
    
    /// <summary>
    /// Assigns only Background. Whether the declaration then adjusts BackgroundColor or the other
    /// longhands is up to CssStyleDeclaration itself; this setter does nothing about them.
    /// </summary>
    private void SetBackground(CssStyleDeclaration style, CssValue value) {
        style.Background = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBackgroundAttachment(CssStyleDeclaration style) {
        return 
        elfy(style.BackgroundAttachment);
    }
    
    private void SetBackgroundAttachment(CssStyleDeclaration style, CssValue value) {
        // An empty string from ajoz is stored as an empty string, not as null. ChangeType maps
        // only a null input to null.
        style.BackgroundAttachment = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBackgroundColor(CssStyleDeclaration style) {
        return 
        elfy(style.BackgroundColor);
    }
    
    private void SetBackgroundColor(CssStyleDeclaration style, CssValue value) {
        // A numeric color is stored as decimal text, not as a hex notation. For example, an int
        // 255 from ajoz becomes "255" through IConvertible.ToString.
        style.BackgroundColor = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBackgroundImage(CssStyleDeclaration style) {
        return 
        elfy(style.BackgroundImage);
    }
    
    private void SetBackgroundImage(CssStyleDeclaration style, CssValue value) {
        // Text such as a url(...) value passes through without trimming, quoting or escaping. The
        // declaration receives exactly the string that ajoz produced.
        style.BackgroundImage = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBackgroundPosition(CssStyleDeclaration style) {
        return 
        elfy(style.BackgroundPosition);
    }
    
    private void SetBackgroundPosition(CssStyleDeclaration style, CssValue value) {
        // A double is formatted with the current thread culture. For example, 0.5 is stored as
        // "0.5" under an invariant or English culture, but as "0,5" under a culture whose decimal
        // separator is a comma.
        style.BackgroundPosition = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBackgroundRepeat(CssStyleDeclaration style) {
        return 
        elfy(style.BackgroundRepeat);
    }
    
    private void SetBackgroundRepeat(CssStyleDeclaration style, CssValue value) {
        // The conversion adds nothing to the text. Two keywords given as one string, such as
        // "repeat no-repeat", are stored exactly as given.
        style.BackgroundRepeat = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorder(CssStyleDeclaration style) {
        return 
        elfy(style.Border);
    }
    
    private void SetBorder(CssStyleDeclaration style, CssValue value) {
        // Replaces the whole Border string in a single assignment. Previously stored text is
        // overwritten, not merged with the new value.
        style.Border = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderCollapse(CssStyleDeclaration style) {
        return 
        elfy(style.BorderCollapse);
    }
    
    private void SetBorderCollapse(CssStyleDeclaration style, CssValue value) {
        // A bool from ajoz is stored as "True" or "False", capitalised as Boolean formats itself,
        // rather than as a lower-case CSS keyword.
        style.BorderCollapse = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderColor(CssStyleDeclaration style) {
        return 
        elfy(style.BorderColor);
    }
    
    private void SetBorderColor(CssStyleDeclaration style, CssValue value) {
        // If ajoz returns an object that does not implement IConvertible and is not already a
        // string, ChangeType throws InvalidCastException. The assignment is then skipped and
        // BorderColor keeps its old value.
        style.BorderColor = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderSpacing(CssStyleDeclaration style) {
        return 
        elfy(style.BorderSpacing);
    }
    
    private void SetBorderSpacing(CssStyleDeclaration style, CssValue value) {
        // An integer spacing is stored without a unit. For example, 4 becomes "4", because
        // ChangeType appends nothing to the number.
        style.BorderSpacing = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderStyle(CssStyleDeclaration style) {
        return 
        elfy(style.BorderStyle);
    }
    
    private void SetBorderStyle(CssStyleDeclaration style, CssValue value) {
        // An enum value from ajoz is turned into its member name, because enums implement
        // IConvertible and ToString returns that name.
        style.BorderStyle = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderTop(CssStyleDeclaration style) {
        return 
        elfy(style.BorderTop);
    }
    
    private void SetBorderTop(CssStyleDeclaration style, CssValue value) {
        // Writes BorderTop only. The per-side color, style and width properties for the top side
        // are not touched by this method.
        style.BorderTop = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderRight(CssStyleDeclaration style) {
        return 
        elfy(style.BorderRight);
    }
    
    private void SetBorderRight(CssStyleDeclaration style, CssValue value) {
        // Stores the right-side border text exactly as converted. The same conversion rules as
        // SetAzimuth apply.
        style.BorderRight = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderBottom(CssStyleDeclaration style) {
        return 
        elfy(style.BorderBottom);
    }
    
    private void SetBorderBottom(CssStyleDeclaration style, CssValue value) {
        // A null result from ajoz becomes a null BorderBottom. ChangeType accepts null here
        // because string is a reference type.
        style.BorderBottom = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderLeft(CssStyleDeclaration style) {
        return 
        elfy(style.BorderLeft);
    }
    
    private void SetBorderLeft(CssStyleDeclaration style, CssValue value) {
        // Like the other side setters, this makes a single property assignment and has no effect
        // on BorderLeftColor, BorderLeftStyle or BorderLeftWidth.
        style.BorderLeft = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderTopColor(CssStyleDeclaration style) {
        return 
        elfy(style.BorderTopColor);
    }
    
    private void SetBorderTopColor(CssStyleDeclaration style, CssValue value) {
        // A char from ajoz becomes a one-character string. For example, '0' is stored as "0".
        style.BorderTopColor = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderRightColor(CssStyleDeclaration style) {
        return 
        elfy(style.BorderRightColor);
    }
    
    private void SetBorderRightColor(CssStyleDeclaration style, CssValue value) {
        // A long such as 16777215 is stored as the decimal text "16777215". No conversion to a
        // color notation takes place.
        style.BorderRightColor = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderBottomColor(CssStyleDeclaration style) {
        return 
        elfy(style.BorderBottomColor);
    }
    
    private void SetBorderBottomColor(CssStyleDeclaration style, CssValue value) {
        style.BorderBottomColor = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderLeftColor(CssStyleDeclaration style) {
        return 
        elfy(style.BorderLeftColor);
    }
    
    private void SetBorderLeftColor(CssStyleDeclaration style, CssValue value) {
        // If ajoz itself throws, the exception leaves this method before any assignment, so
        // BorderLeftColor is not changed.
        style.BorderLeftColor = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderTopStyle(CssStyleDeclaration style) {
        return 
        elfy(style.BorderTopStyle);
    }
    
    private void SetBorderTopStyle(CssStyleDeclaration style, CssValue value) {
        // Stores the top border style text. Whether the text is a valid CSS style keyword is not
        // checked in this class.
        style.BorderTopStyle = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderRightStyle(CssStyleDeclaration style) {
        return 
        elfy(style.BorderRightStyle);
    }
    
    private void SetBorderRightStyle(CssStyleDeclaration style, CssValue value) {
        style.BorderRightStyle = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderBottomStyle(CssStyleDeclaration style) {
        return 
        elfy(style.BorderBottomStyle);
    }
    
    private void SetBorderBottomStyle(CssStyleDeclaration style, CssValue value) {
        style.BorderBottomStyle = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderLeftStyle(CssStyleDeclaration style) {
        return 
        elfy(style.BorderLeftStyle);
    }
    
    private void SetBorderLeftStyle(CssStyleDeclaration style, CssValue value) {
        style.BorderLeftStyle = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderTopWidth(CssStyleDeclaration style) {
        return 
        elfy(style.BorderTopWidth);
    }
    
    private void SetBorderTopWidth(CssStyleDeclaration style, CssValue value) {
        // An int 2 becomes "2", not "2px". Any unit has to be part of the object ajoz returns, for
        // example the string "2px".
        style.BorderTopWidth = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderRightWidth(CssStyleDeclaration style) {
        return 
        elfy(style.BorderRightWidth);
    }
    
    private void SetBorderRightWidth(CssStyleDeclaration style, CssValue value) {
        // A negative width such as -1 is stored as "-1", using the current culture's negative
        // sign. This class does not check the range.
        style.BorderRightWidth = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderBottomWidth(CssStyleDeclaration style) {
        return 
        elfy(style.BorderBottomWidth);
    }
    
    private void SetBorderBottomWidth(CssStyleDeclaration style, CssValue value) {
        style.BorderBottomWidth = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderLeftWidth(CssStyleDeclaration style) {
        return 
        elfy(style.BorderLeftWidth);
    }
    
    private void SetBorderLeftWidth(CssStyleDeclaration style, CssValue value) {
        style.BorderLeftWidth = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBorderWidth(CssStyleDeclaration style) {
        return 
        elfy(style.BorderWidth);
    }
    
    private void SetBorderWidth(CssStyleDeclaration style, CssValue value) {
        // Overwrites the grouped BorderWidth string. The four per-side width properties written by
        // the setters above are separate assignments.
        style.BorderWidth = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetBottom(CssStyleDeclaration style) {
        return 
        elfy(style.Bottom);
    }
    
    private void SetBottom(CssStyleDeclaration style, CssValue value) {
        // A decimal such as 1.50m keeps its trailing zero and is stored as "1.50" under an
        // invariant culture, because decimal formatting preserves the stored scale.
        style.Bottom = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetCaptionSide(CssStyleDeclaration style) {
        return 
        elfy(style.CaptionSide);
    }
    
    private void SetCaptionSide(CssStyleDeclaration style, CssValue value) {
        // Stores the caption side text as converted. The setter does not compare it against any
        // list of keywords.
        style.CaptionSide = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetClear(CssStyleDeclaration style) {
        return 
        elfy(style.Clear);
    }
    
    private void SetClear(CssStyleDeclaration style, CssValue value) {
        style.Clear = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetClip(CssStyleDeclaration style) {
        return 
        elfy(style.Clip);
    }
    
    private void SetClip(CssStyleDeclaration style, CssValue value) {
        // A clip value such as "rect(0, 10px, 10px, 0)" passes through unchanged, since a string
        // input is returned by ChangeType as it is.
        style.Clip = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetColor(CssStyleDeclaration style) {
        return 
        elfy(style.Color);
    }
    
    private void SetColor(CssStyleDeclaration style, CssValue value) {
        // A uint or another unsigned integer type is formatted as plain decimal digits. For
        // example, 65280 becomes "65280".
        style.Color = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetContent(CssStyleDeclaration style) {
        return 
        elfy(style.Content);
    }
    
    private void SetContent(CssStyleDeclaration style, CssValue value) {
        // Content text keeps its quotes and any leading or trailing whitespace. No trimming
        // happens between ajoz and the assignment.
        style.Content = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetCounterIncrement(CssStyleDeclaration style) {
        return 
        elfy(style.CounterIncrement);
    }
    
    private void SetCounterIncrement(CssStyleDeclaration style, CssValue value) {
        // A counter step given as an int 1 is stored as "1", without a counter name. The whole
        // value must come from ajoz if a name is needed.
        style.CounterIncrement = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetCounterReset(CssStyleDeclaration style) {
        return 
        elfy(style.CounterReset);
    }
    
    private void SetCounterReset(CssStyleDeclaration style, CssValue value) {
        style.CounterReset = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetCue(CssStyleDeclaration style) {
        return 
        elfy(style.Cue);
    }
    
    private void SetCue(CssStyleDeclaration style, CssValue value) {
        // Writes the Cue shorthand only. CueAfter and CueBefore are set by their own methods
        // below.
        style.Cue = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetCueAfter(CssStyleDeclaration style) {
        return 
        elfy(style.CueAfter);
    }
    
    private void SetCueAfter(CssStyleDeclaration style, CssValue value) {
        style.CueAfter = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetCueBefore(CssStyleDeclaration style) {
        return 
        elfy(style.CueBefore);
    }
    
    private void SetCueBefore(CssStyleDeclaration style, CssValue value) {
        style.CueBefore = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetCursor(CssStyleDeclaration style) {
        return 
        elfy(style.Cursor);
    }
    
    private void SetCursor(CssStyleDeclaration style, CssValue value) {
        // Stores the cursor text without checking it against any known cursor keywords.
        style.Cursor = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetDirection(CssStyleDeclaration style) {
        return 
        elfy(style.Direction);
    }
    
    private void SetDirection(CssStyleDeclaration style, CssValue value) {
        style.Direction = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetDisplay(CssStyleDeclaration style) {
        return 
        elfy(style.Display);
    }
    
    private void SetDisplay(CssStyleDeclaration style, CssValue value) {
        // An empty string from ajoz leaves Display as the empty string. It is not treated as a
        // request to clear the property.
        style.Display = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetElevation(CssStyleDeclaration style) {
        return 
        elfy(style.Elevation);
    }
    
    private void SetElevation(CssStyleDeclaration style, CssValue value) {
        // A float such as -10f is stored as "-10". No "deg" or other unit is added.
        style.Elevation = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetEmptyCells(CssStyleDeclaration style) {
        return 
        elfy(style.EmptyCells);
    }
    
    private void SetEmptyCells(CssStyleDeclaration style, CssValue value) {
        // A bool stored here would be "True" or "False", the same formatting as in
        // SetBorderCollapse.
        style.EmptyCells = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetFloat(CssStyleDeclaration style) {
        return 
        elfy(style.Float);
    }
    
    private void SetFloat(CssStyleDeclaration style, CssValue value) {
        // The declaration property is Float with a capital F. The text stored in it follows the
        // same conversion rules as every other setter in this class.
        style.Float = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetFont(CssStyleDeclaration style) {
        return 
        elfy(style.Font);
    }
    
    private void SetFont(CssStyleDeclaration style, CssValue value) {
        // Replaces the whole Font shorthand. FontFamily, FontSize and the other font properties
        // are written only by their own setters.
        style.Font = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetFontFamily(CssStyleDeclaration style) {
        return 
        elfy(style.FontFamily);
    }
    
    private void SetFontFamily(CssStyleDeclaration style, CssValue value) {
        // A family list such as "Arial, sans-serif" is stored exactly as given, including the
        // comma and the space.
        style.FontFamily = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetFontSize(CssStyleDeclaration style) {
        return 
        elfy(style.FontSize);
    }
    
    private void SetFontSize(CssStyleDeclaration style, CssValue value) {
        // A decimal 12.50m is stored as "12.50" under an invariant culture. A double 12.5 would
        // become "12.5".
        style.FontSize = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetFontSizeAdjust(CssStyleDeclaration style) {
        return 
        elfy(style.FontSizeAdjust);
    }
    
    private void SetFontSizeAdjust(CssStyleDeclaration style, CssValue value) {
        // A double 0.58 is stored as "0.58" under an invariant culture, or as "0,58" where the
        // current culture uses a comma as the decimal separator.
        style.FontSizeAdjust = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetFontStretch(CssStyleDeclaration style) {
        return 
        elfy(style.FontStretch);
    }
    
    private void SetFontStretch(CssStyleDeclaration style, CssValue value) {
        style.FontStretch = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetFontStyle(CssStyleDeclaration style) {
        return 
        elfy(style.FontStyle);
    }
    
    private void SetFontStyle(CssStyleDeclaration style, CssValue value) {
        style.FontStyle = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetFontVariant(CssStyleDeclaration style) {
        return 
        elfy(style.FontVariant);
    }
    
    private void SetFontVariant(CssStyleDeclaration style, CssValue value) {
        style.FontVariant = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetFontWeight(CssStyleDeclaration style) {
        return 
        elfy(style.FontWeight);
    }
    
    private void SetFontWeight(CssStyleDeclaration style, CssValue value) {
        // An int 700 from ajoz is stored as "700". A keyword string such as "bold" passes through
        // unchanged.
        style.FontWeight = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetHeight(CssStyleDeclaration style) {
        return 
        elfy(style.Height);
    }
    
    private void SetHeight(CssStyleDeclaration style, CssValue value) {
        // Stores Height as text. The setter does not compare it with MinHeight or MaxHeight.
        style.Height = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetLeft(CssStyleDeclaration style) {
        return 
        elfy(style.Left);
    }
    
    private void SetLeft(CssStyleDeclaration style, CssValue value) {
        style.Left = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetLetterSpacing(CssStyleDeclaration style) {
        return 
        elfy(style.LetterSpacing);
    }
    
    private void SetLetterSpacing(CssStyleDeclaration style, CssValue value) {
        // A double -0.5 is stored as "-0.5" under an invariant culture. The culture's negative
        // sign and decimal separator both apply.
        style.LetterSpacing = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetLineHeight(CssStyleDeclaration style) {
        return 
        elfy(style.LineHeight);
    }
    
    private void SetLineHeight(CssStyleDeclaration style, CssValue value) {
        // A unitless multiplier such as 1.2 stays unitless: the stored text is the number alone,
        // formatted with the current culture.
        style.LineHeight = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetListStyle(CssStyleDeclaration style) {
        return 
        elfy(style.ListStyle);
    }
    
    private void SetListStyle(CssStyleDeclaration style, CssValue value) {
        style.ListStyle = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetListStyleImage(CssStyleDeclaration style) {
        return 
        elfy(style.ListStyleImage);
    }
    
    private void SetListStyleImage(CssStyleDeclaration style, CssValue value) {
        // Writes ListStyleImage only. The ListStyle shorthand is not changed when this is called.
        style.ListStyleImage = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetListStylePosition(CssStyleDeclaration style) {
        return 
        elfy(style.ListStylePosition);
    }
    
    private void SetListStylePosition(CssStyleDeclaration style, CssValue value) {
        style.ListStylePosition = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetListStyleType(CssStyleDeclaration style) {
        return 
        elfy(style.ListStyleType);
    }
    
    private void SetListStyleType(CssStyleDeclaration style, CssValue value) {
        style.ListStyleType = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetMargin(CssStyleDeclaration style) {
        return 
        elfy(style.Margin);
    }
    
    private void SetMargin(CssStyleDeclaration style, CssValue value) {
        // Replaces the Margin shorthand in a single assignment. The four side margins keep
        // whatever their own setters stored.
        style.Margin = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetMarginTop(CssStyleDeclaration style) {
        return 
        elfy(style.MarginTop);
    }
    
    private void SetMarginTop(CssStyleDeclaration style, CssValue value) {
        // A zero int from ajoz becomes "0". Zero is not treated as a missing value anywhere in
        // this class.
        style.MarginTop = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetMarginRight(CssStyleDeclaration style) {
        return 
        elfy(style.MarginRight);
    }
    
    private void SetMarginRight(CssStyleDeclaration style, CssValue value) {
        style.MarginRight = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetMarginBottom(CssStyleDeclaration style) {
        return 
        elfy(style.MarginBottom);
    }
    
    private void SetMarginBottom(CssStyleDeclaration style, CssValue value) {
        style.MarginBottom = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetMarginLeft(CssStyleDeclaration style) {
        return 
        elfy(style.MarginLeft);
    }
    
    private void SetMarginLeft(CssStyleDeclaration style, CssValue value) {
        style.MarginLeft = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetMarkerOffset(CssStyleDeclaration style) {
        return 
        elfy(style.MarkerOffset);
    }
    
    private void SetMarkerOffset(CssStyleDeclaration style, CssValue value) {
        // MarkerOffset follows the same path as every setter here: ajoz, then ChangeType to
        // string, then one assignment.
        style.MarkerOffset = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetMarks(CssStyleDeclaration style) {
        return 
        elfy(style.Marks);
    }
    
    private void SetMarks(CssStyleDeclaration style, CssValue value) {
        // Stores the marks text unchanged. Several keywords given in one string stay as that
        // single string.
        style.Marks = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetMaxHeight(CssStyleDeclaration style) {
        return 
        elfy(style.MaxHeight);
    }
    
    private void SetMaxHeight(CssStyleDeclaration style, CssValue value) {
        // A MaxHeight smaller than MinHeight is accepted and stored as it is, because no setter
        // here reads another property.
        style.MaxHeight = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetMaxWidth(CssStyleDeclaration style) {
        return 
        elfy(style.MaxWidth);
    }
    
    private void SetMaxWidth(CssStyleDeclaration style, CssValue value) {
        style.MaxWidth = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetMinHeight(CssStyleDeclaration style) {
        return 
        elfy(style.MinHeight);
    }
    
    private void SetMinHeight(CssStyleDeclaration style, CssValue value) {
        style.MinHeight = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetMinWidth(CssStyleDeclaration style) {
        return 
        elfy(style.MinWidth);
    }
    
    private void SetMinWidth(CssStyleDeclaration style, CssValue value) {
        style.MinWidth = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetOrphans(CssStyleDeclaration style) {
        return 
        elfy(style.Orphans);
    }
    
    private void SetOrphans(CssStyleDeclaration style, CssValue value) {
        // An int 2 from ajoz becomes "2". A non-integer such as 2.5 is stored as "2.5" and is not
        // rounded.
        style.Orphans = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetOutline(CssStyleDeclaration style) {
        return 
        elfy(style.Outline);
    }
    
    private void SetOutline(CssStyleDeclaration style, CssValue value) {
        // Writes the Outline shorthand only. The three outline longhand setters below are
        // independent of it.
        style.Outline = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetOutlineColor(CssStyleDeclaration style) {
        return 
        elfy(style.OutlineColor);
    }
    
    private void SetOutlineColor(CssStyleDeclaration style, CssValue value) {
        style.OutlineColor = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetOutlineStyle(CssStyleDeclaration style) {
        return 
        elfy(style.OutlineStyle);
    }
    
    private void SetOutlineStyle(CssStyleDeclaration style, CssValue value) {
        style.OutlineStyle = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetOutlineWidth(CssStyleDeclaration style) {
        return 
        elfy(style.OutlineWidth);
    }
    
    private void SetOutlineWidth(CssStyleDeclaration style, CssValue value) {
        style.OutlineWidth = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetOverflow(CssStyleDeclaration style) {
        return 
        elfy(style.Overflow);
    }
    
    private void SetOverflow(CssStyleDeclaration style, CssValue value) {
        // Stores the overflow keyword text. Whatever string ajoz yields is kept exactly as it is.
        style.Overflow = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPadding(CssStyleDeclaration style) {
        return 
        elfy(style.Padding);
    }
    
    private void SetPadding(CssStyleDeclaration style, CssValue value) {
        // Replaces the Padding shorthand. The four side paddings are written only by their own
        // setters.
        style.Padding = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPaddingTop(CssStyleDeclaration style) {
        return 
        elfy(style.PaddingTop);
    }
    
    private void SetPaddingTop(CssStyleDeclaration style, CssValue value) {
        style.PaddingTop = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPaddingRight(CssStyleDeclaration style) {
        return 
        elfy(style.PaddingRight);
    }
    
    private void SetPaddingRight(CssStyleDeclaration style, CssValue value) {
        style.PaddingRight = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPaddingBottom(CssStyleDeclaration style) {
        return 
        elfy(style.PaddingBottom);
    }
    
    private void SetPaddingBottom(CssStyleDeclaration style, CssValue value) {
        style.PaddingBottom = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPaddingLeft(CssStyleDeclaration style) {
        return 
        elfy(style.PaddingLeft);
    }
    
    private void SetPaddingLeft(CssStyleDeclaration style, CssValue value) {
        style.PaddingLeft = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPage(CssStyleDeclaration style) {
        return 
        elfy(style.Page);
    }
    
    private void SetPage(CssStyleDeclaration style, CssValue value) {
        // A named page given as a string passes through unchanged. A non-string IConvertible value
        // is turned into text first.
        style.Page = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPageBreakAfter(CssStyleDeclaration style) {
        return 
        elfy(style.PageBreakAfter);
    }
    
    private void SetPageBreakAfter(CssStyleDeclaration style, CssValue value) {
        style.PageBreakAfter = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPageBreakBefore(CssStyleDeclaration style) {
        return 
        elfy(style.PageBreakBefore);
    }
    
    private void SetPageBreakBefore(CssStyleDeclaration style, CssValue value) {
        style.PageBreakBefore = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPageBreakInside(CssStyleDeclaration style) {
        return 
        elfy(style.PageBreakInside);
    }
    
    private void SetPageBreakInside(CssStyleDeclaration style, CssValue value) {
        // A bool here would become "True" or "False", not a page-break keyword.
        style.PageBreakInside = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPause(CssStyleDeclaration style) {
        return 
        elfy(style.Pause);
    }
    
    private void SetPause(CssStyleDeclaration style, CssValue value) {
        // Writes the Pause shorthand only. PauseAfter and PauseBefore are separate properties with
        // their own setters.
        style.Pause = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPauseAfter(CssStyleDeclaration style) {
        return 
        elfy(style.PauseAfter);
    }
    
    private void SetPauseAfter(CssStyleDeclaration style, CssValue value) {
        style.PauseAfter = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPauseBefore(CssStyleDeclaration style) {
        return 
        elfy(style.PauseBefore);
    }
    
    private void SetPauseBefore(CssStyleDeclaration style, CssValue value) {
        style.PauseBefore = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPitch(CssStyleDeclaration style) {
        return 
        elfy(style.Pitch);
    }
    
    private void SetPitch(CssStyleDeclaration style, CssValue value) {
        // A numeric pitch such as 120 becomes "120", without the "Hz" unit.
        style.Pitch = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPitchRange(CssStyleDeclaration style) {
        return 
        elfy(style.PitchRange);
    }
    
    private void SetPitchRange(CssStyleDeclaration style, CssValue value) {
        // A double 50.0 is stored as "50", because the default double formatting drops a trailing
        // ".0".
        style.PitchRange = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPlayDuring(CssStyleDeclaration style) {
        return 
        elfy(style.PlayDuring);
    }
    
    private void SetPlayDuring(CssStyleDeclaration style, CssValue value) {
        style.PlayDuring = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetPosition(CssStyleDeclaration style) {
        return 
        elfy(style.Position);
    }
    
    private void SetPosition(CssStyleDeclaration style, CssValue value) {
        // Stores Position without changing Top, Right, Bottom or Left.
        style.Position = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetQuotes(CssStyleDeclaration style) {
        return 
        elfy(style.Quotes);
    }
    
    private void SetQuotes(CssStyleDeclaration style, CssValue value) {
        // A quotes value that contains quotation marks is stored with those characters intact.
        style.Quotes = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetRichness(CssStyleDeclaration style) {
        return 
        elfy(style.Richness);
    }
    
    private void SetRichness(CssStyleDeclaration style, CssValue value) {
        style.Richness = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetRight(CssStyleDeclaration style) {
        return 
        elfy(style.Right);
    }
    
    private void SetRight(CssStyleDeclaration style, CssValue value) {
        style.Right = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetSize(CssStyleDeclaration style) {
        return 
        elfy(style.Size);
    }
    
    private void SetSize(CssStyleDeclaration style, CssValue value) {
        // Stores the Size text. Nothing here checks that it is a keyword or a pair of lengths.
        style.Size = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetSpeak(CssStyleDeclaration style) {
        return 
        elfy(style.Speak);
    }
    
    private void SetSpeak(CssStyleDeclaration style, CssValue value) {
        style.Speak = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetSpeakHeader(CssStyleDeclaration style) {
        return 
        elfy(style.SpeakHeader);
    }
    
    private void SetSpeakHeader(CssStyleDeclaration style, CssValue value) {
        style.SpeakHeader = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetSpeakNumeral(CssStyleDeclaration style) {
        return 
        elfy(style.SpeakNumeral);
    }
    
    private void SetSpeakNumeral(CssStyleDeclaration style, CssValue value) {
        style.SpeakNumeral = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetSpeakPunctuation(CssStyleDeclaration style) {
        return 
        elfy(style.SpeakPunctuation);
    }
    
    private void SetSpeakPunctuation(CssStyleDeclaration style, CssValue value) {
        style.SpeakPunctuation = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetSpeechRate(CssStyleDeclaration style) {
        return 
        elfy(style.SpeechRate);
    }
    
    private void SetSpeechRate(CssStyleDeclaration style, CssValue value) {
        // A numeric rate such as 180 is stored as "180". Keyword strings pass through unchanged.
        style.SpeechRate = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetStress(CssStyleDeclaration style) {
        return 
        elfy(style.Stress);
    }
    
    private void SetStress(CssStyleDeclaration style, CssValue value) {
        style.Stress = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetTableLayout(CssStyleDeclaration style) {
        return 
        elfy(style.TableLayout);
    }
    
    private void SetTableLayout(CssStyleDeclaration style, CssValue value) {
        style.TableLayout = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetTextAlign(CssStyleDeclaration style) {
        return 
        elfy(style.TextAlign);
    }
    
    private void SetTextAlign(CssStyleDeclaration style, CssValue value) {
        // An enum member from ajoz is stored as its member name, with the casing the enum
        // declares, not lower-cased.
        style.TextAlign = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetTextDecoration(CssStyleDeclaration style) {
        return 
        elfy(style.TextDecoration);
    }
    
    private void SetTextDecoration(CssStyleDeclaration style, CssValue value) {
        style.TextDecoration = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetTextIndent(CssStyleDeclaration style) {
        return 
        elfy(style.TextIndent);
    }
    
    private void SetTextIndent(CssStyleDeclaration style, CssValue value) {
        // A negative indent such as -1.5 is stored as "-1.5" under an invariant culture, with no
        // unit added.
        style.TextIndent = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetTextShadow(CssStyleDeclaration style) {
        return 
        elfy(style.TextShadow);
    }
    
    private void SetTextShadow(CssStyleDeclaration style, CssValue value) {
        style.TextShadow = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetTextTransform(CssStyleDeclaration style) {
        return 
        elfy(style.TextTransform);
    }
    
    private void SetTextTransform(CssStyleDeclaration style, CssValue value) {
        style.TextTransform = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetTop(CssStyleDeclaration style) {
        return 
        elfy(style.Top);
    }
    
    private void SetTop(CssStyleDeclaration style, CssValue value) {
        // Writes Top only. The other offset properties are handled by their own setters.
        style.Top = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetUnicodeBidi(CssStyleDeclaration style) {
        return 
        elfy(style.UnicodeBidi);
    }
    
    private void SetUnicodeBidi(CssStyleDeclaration style, CssValue value) {
        style.UnicodeBidi = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetVerticalAlign(CssStyleDeclaration style) {
        return 
        elfy(style.VerticalAlign);
    }
    
    private void SetVerticalAlign(CssStyleDeclaration style, CssValue value) {
        style.VerticalAlign = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetVisibility(CssStyleDeclaration style) {
        return 
        elfy(style.Visibility);
    }
    
    private void SetVisibility(CssStyleDeclaration style, CssValue value) {
        // A bool false from ajoz would be stored as "False". It would not be turned into a
        // visibility keyword.
        style.Visibility = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetVoiceFamily(CssStyleDeclaration style) {
        return 
        elfy(style.VoiceFamily);
    }
    
    private void SetVoiceFamily(CssStyleDeclaration style, CssValue value) {
        style.VoiceFamily = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetVolume(CssStyleDeclaration style) {
        return 
        elfy(style.Volume);
    }
    
    private void SetVolume(CssStyleDeclaration style, CssValue value) {
        // A fractional double is formatted by the current culture, so the same value can be stored
        // with a dot or a comma depending on the thread that runs the setter.
        style.Volume = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetWhiteSpace(CssStyleDeclaration style) {
        return 
        elfy(style.WhiteSpace);
    }
    
    private void SetWhiteSpace(CssStyleDeclaration style, CssValue value) {
        style.WhiteSpace = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetWidows(CssStyleDeclaration style) {
        return 
        elfy(style.Widows);
    }
    
    private void SetWidows(CssStyleDeclaration style, CssValue value) {
        // An int 3 from ajoz becomes "3". As with every setter here, a null result sets Widows to
        // null.
        style.Widows = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetWidth(CssStyleDeclaration style) {
        return 
        elfy(style.Width);
    }
    
    private void SetWidth(CssStyleDeclaration style, CssValue value) {
        // Stores Width without comparing it to MinWidth or MaxWidth. Any of these can hold
        // contradicting values at the same time.
        style.Width = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetWordSpacing(CssStyleDeclaration style) {
        return 
        elfy(style.WordSpacing);
    }
    
    private void SetWordSpacing(CssStyleDeclaration style, CssValue value) {
        style.WordSpacing = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
    
    private CssValue GetZIndex(CssStyleDeclaration style) {
        // Returns the stored ZIndex text through elfy. The result is always built from the string,
        // never from a separately kept number.
        return 
        elfy(style.ZIndex);
    }
    
    private void SetZIndex(CssStyleDeclaration style, CssValue value) {
        // A negative int such as -1 is stored as "-1", using the current culture's negative sign.
        // Large values are written as full digits, for example 2147483647 as "2147483647".
        style.ZIndex = 
        (string)
        Convert.ChangeType(value.ajoz(), typeof(string));
    }
}
