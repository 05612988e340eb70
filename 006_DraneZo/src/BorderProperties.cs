/*
 * Holds one border's style, color, line width, spacing and shadow flag, and turns them into a list
 * of named descriptor entries. The state is filled either through the setters or by decoding
 * bytes. The byte constructor first reduces both input forms to a PacketHeader: exactly four bytes
 * are read as one 32-bit value and expanded through BorderSpec2.GetHbrd, and any other length is
 * parsed by PacketHeader.ReadFrom. The header's fields are then copied into the private fields,
 * with its kind translated through the shared StyleMap. BuildEntries reads that state back out at
 * call time, treating uint.MaxValue in the width field as a width that was never set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

/// <summary>
/// Sealed, so no subclass can add fields or change the entry list built from them. Each instance
/// owns only its own fields, while StyleMap is static and shared by every instance.
/// </summary>
internal sealed class BorderProperties : IResources
{
    #region Constructors:

    /// <summary>
    /// Leaves every field at its initializer: the style is NullValue and the width is
    /// uint.MaxValue, so BuildEntries emits no width entry until SetWidth stores another value.
    /// Space, shadow, color and art keep their type defaults until something assigns them, and the
    /// shadow field has no setter at all.
    /// </summary>
    internal BorderProperties()
    {
    }

    /// <summary>
    /// Initialize the border from its binary form.
    /// </summary>
    internal BorderProperties(byte[] data)
    {
        // Both branches must leave grpprl assigned, because every later step reads from it. The
        // steps then run in this order: the kind is looked up in StyleMap, which throws
        // KeyNotFoundException for a kind without an entry. The length becomes the line width, the
        // compressed flag becomes a 1 or 0 shadow flag, the body supplies the color, and the code
        // becomes the distance.
        PacketHeader grpprl;

        // Only the byte count picks the path: exactly four bytes take the packed route, and arrays
        // of 3 or 5 bytes fall through to the stream route. A null array throws
        // NullReferenceException here, before anything is read.
        if (data.Length == 4)
        {
            // Borders stored as one 32-bit value.
            BorderSpec2 val = new BorderSpec2(BitConverter.ToInt32(data, 0));
            // BitConverter.ToInt32 reads the four bytes in the machine's byte order, so on a
            // little-endian host the bytes 01 00 00 00 give 1. GetHbrd then produces a
            // PacketHeader from that packed value, so both branches continue with the same kind of
            // object.
            grpprl = val.GetHbrd();
        }
        else
        {
            // The stream wraps the whole array. How many bytes are consumed, and what happens when
            // there are too few, is decided by ReadFrom, not here.
            BinaryReader reader = new BinaryReader(new MemoryStream(data));
            // The header is created empty and filled in place by the next line, so its getters
            // only reflect the input after ReadFrom returns.
            grpprl = new PacketHeader();
            grpprl.ReadFrom(reader);
        }

        // Convert BorderType to Border value.
        mBorderType = StyleMap[grpprl.GetKind()];

        // Store line width.
        mLineWidth = (uint)grpprl.GetLength();

        // For shadow borders.
        mShadow = new BoolFlagValue(grpprl.GetIsCompressed() ? 1 : 0);

        // Red, green and blue come from three separate GetBody calls on the same header and are
        // passed to Color2 in that order. Nothing else from the body is kept by this class.
        mColor = new Color2(grpprl.GetBody().GetRed(), grpprl.GetBody().GetGreen(), grpprl.GetBody().GetBlue());

        // Distance to surrounding text.
        mDistance = new UintValueItem((uint)grpprl.GetCode());
    }

    #endregion

    #region Properties:

    /// <summary>
    /// Returns NullValue for an instance built with the empty constructor and never given a style.
    /// A decoded border gets its value from StyleMap, which has no NullValue entry.
    /// </summary>
    public WborderValues GetStyle()
    {
        return mBorderType;
    }

    /// <summary>
    /// Any enum value is accepted without a check, including NullValue and Nil. BuildEntries passes
    /// the stored value on as it is.
    /// </summary>
    public void SetStyle(WborderValues value)
    {
        mBorderType = value;
    }

    /// <summary>
    /// Returns whatever SetColor or the byte constructor stored last. After the empty constructor
    /// the field keeps its type default.
    /// </summary>
    public Color2 GetColor()
    {
        return mColor;
    }

    /// <summary>
    /// The value is stored as given and is always emitted by BuildEntries, right after the style
    /// entry.
    /// </summary>
    public void SetColor(Color2 value)
    {
        mColor = value;
    }

    /// <summary>
    /// uint.MaxValue here means no width has been set. BuildEntries leaves the width entry out in
    /// that case rather than writing that number.
    /// </summary>
    public uint GetWidth()
    {
        return mLineWidth;
    }

    /// <summary>
    /// Storing uint.MaxValue removes the width from the next BuildEntries result, because that
    /// value doubles as the unset marker. Every other value, including 0, is written out as text.
    /// </summary>
    public void SetWidth(uint value)
    {
        mLineWidth = value;
    }

    /// <summary>
    /// Returns the distance to surrounding text. It comes from the header code on decode, or from
    /// SetSpace.
    /// </summary>
    public UintValueItem GetSpace()
    {
        return mDistance;
    }

    /// <summary>
    /// The value is stored as given, with no range check. BuildEntries always adds it, whether or
    /// not it was ever set.
    /// </summary>
    public void SetSpace(UintValueItem value)
    {
        mDistance = value;
    }


    /// <summary>
    /// Border styles, each carrying its text name in a Description attribute. Values run from Nil
    /// at 0 to NullValue at 191 with no gaps. The first 27 members are numbered implicitly, which
    /// makes Inset 26, and from Apples on every member has an explicit number.
    /// </summary>
    internal enum WborderValues
    {
#pragma warning disable 1591
        /// <summary>
        /// Nil is 0, so default(WborderValues) is Nil, not NullValue. That is why the style field
        /// is initialized to NullValue explicitly to mark an unset style.
        /// </summary>
        [Description("nil")]
        Nil = 0,
        /// <summary>
        /// None and Nil are distinct members with distinct StyleMap entries, so a decoded None kind
        /// and a decoded Nil kind stay apart.
        /// </summary>
        [Description("none")]
        None,
        [Description("single")]
        Single,
        [Description("thick")]
        Thick,
        [Description("double")]
        Double,
        [Description("dotted")]
        Dotted,
        [Description("dashed")]
        Dashed,
        [Description("dotDash")]
        Dot_dash,
        [Description("dotDotDash")]
        Dot_dot_dash,
        [Description("triple")]
        Triple,
        [Description("thinThickSmallGap")]
        Thin_thick_small_gap,
        [Description("thickThinSmallGap")]
        Thick_thin_small_gap,
        [Description("thinThickThinSmallGap")]
        Thin_thick_thin_small_gap,
        [Description("thinThickMediumGap")]
        Thin_thick_medium_gap,
        [Description("thickThinMediumGap")]
        Thick_thin_medium_gap,
        [Description("thinThickThinMediumGap")]
        Thin_thick_thin_medium_gap,
        [Description("thinThickLargeGap")]
        Thin_thick_large_gap,
        [Description("thickThinLargeGap")]
        Thick_thin_large_gap,
        [Description("thinThickThinLargeGap")]
        Thin_thick_thin_large_gap,
        [Description("wave")]
        Wave,
        [Description("doubleWave")]
        Double_wave,
        [Description("dashSmallGap")]
        Dash_small_gap,
        [Description("dashDotStroked")]
        Dash_dot_stroked,
        [Description("threeDEmboss")]
        Three_d_emboss,
        [Description("threeDEngrave")]
        Three_d_engrave,
        [Description("outset")]
        Outset,
        [Description("inset")]
        Inset,
        /// <summary>
        /// Numbering turns explicit here. Because Inset is implicitly 26, adding a member above
        /// this line would shift the implicit values to 27 and beyond and collide with Apples,
        /// while removing one would leave a gap.
        /// </summary>
        [Description("apples")]
        Apples = 27,
        [Description("archedScallops")]
        Arched_scallops = 28,
        [Description("babyPacifier")]
        Baby_pacifier = 29,
        [Description("babyRattle")]
        Baby_rattle = 30,
        [Description("balloons3Colors")]
        Balloons_3_colors = 31,
        [Description("balloonsHotAir")]
        Balloons_hot_air = 32,
        [Description("basicBlackDashes")]
        Basic_black_dashes = 33,
        [Description("basicBlackDots")]
        Basic_black_dots = 34,
        [Description("basicBlackSquares")]
        Basic_black_squares = 35,
        [Description("basicThinLines")]
        Basic_thin_lines = 36,
        [Description("basicWhiteDashes")]
        Basic_white_dashes = 37,
        [Description("basicWhiteDots")]
        Basic_white_dots = 38,
        [Description("basicWhiteSquares")]
        Basic_white_squares = 39,
        [Description("basicWideInline")]
        Basic_wide_inline = 40,
        [Description("basicWideMidline")]
        Basic_wide_midline = 41,
        [Description("basicWideOutline")]
        Basic_wide_outline = 42,
        [Description("bats")]
        Bats = 43,
        [Description("birds")]
        Birds = 44,
        [Description("birdsFlight")]
        Birds_flight = 45,
        [Description("cabins")]
        Cabins = 46,
        [Description("cakeSlice")]
        Cake_slice = 47,
        [Description("candyCorn")]
        Candy_corn = 48,
        [Description("celticKnotwork")]
        Celtic_knotwork = 49,
        [Description("certificateBanner")]
        Certificate_banner = 50,
        [Description("chainLink")]
        Chain_link = 51,
        [Description("champagneBottle")]
        Champagne_bottle = 52,
        [Description("checkedBarBlack")]
        Checked_bar_black = 53,
        [Description("checkedBarColor")]
        Checked_bar_color = 54,
        [Description("checkered")]
        Checkered = 55,
        [Description("christmasTree")]
        Christmas_tree = 56,
        [Description("circlesLines")]
        Circles_lines = 57,
        [Description("circlesRectangles")]
        Circles_rectangles = 58,
        [Description("classicalWave")]
        Classical_wave = 59,
        [Description("clocks")]
        Clocks = 60,
        [Description("compass")]
        Compass = 61,
        [Description("confetti")]
        Confetti = 62,
        [Description("confettiGrays")]
        Confetti_grays = 63,
        [Description("confettiOutline")]
        Confetti_outline = 64,
        [Description("confettiStreamers")]
        Confetti_streamers = 65,
        [Description("confettiWhite")]
        Confetti_white = 66,
        [Description("cornerTriangles")]
        Corner_triangles = 67,
        [Description("couponCutoutDashes")]
        Coupon_cutout_dashes = 68,
        [Description("couponCutoutDots")]
        Coupon_cutout_dots = 69,
        [Description("crazyMaze")]
        Crazy_maze = 70,
        [Description("creaturesButterfly")]
        Creatures_butterfly = 71,
        [Description("creaturesFish")]
        Creatures_fish = 72,
        [Description("creaturesInsects")]
        Creatures_insects = 73,
        [Description("creaturesLadyBug")]
        Creatures_lady_bug = 74,
        [Description("crossStitch")]
        Cross_stitch = 75,
        [Description("cup")]
        Cup = 76,
        [Description("decoArch")]
        Deco_arch = 77,
        [Description("decoArchColor")]
        Deco_arch_color = 78,
        [Description("decoBlocks")]
        Deco_blocks = 79,
        [Description("diamondsGray")]
        Diamonds_gray = 80,
        [Description("doubleD")]
        Double_d = 81,
        [Description("doubleDiamonds")]
        Double_diamonds = 82,
        [Description("earth1")]
        Earth1 = 83,
        [Description("earth2")]
        Earth2 = 84,
        [Description("eclipsingSquares1")]
        Eclipsing_squares_1 = 85,
        [Description("eclipsingSquares2")]
        Eclipsing_squares_2 = 86,
        [Description("eggsBlack")]
        Eggs_black = 87,
        [Description("fans")]
        Fans = 88,
        [Description("film")]
        Film = 89,
        [Description("firecrackers")]
        Firecrackers = 90,
        [Description("flowersBlockPrint")]
        Flowers_block_print = 91,
        [Description("flowersDaisies")]
        Flowers_daisies = 92,
        [Description("flowersModern1")]
        Flowers_modern_1 = 93,
        [Description("flowersModern2")]
        Flowers_modern_2 = 94,
        [Description("flowersPansy")]
        Flowers_pansy = 95,
        [Description("flowersRedRose")]
        Flowers_red_rose = 96,
        [Description("flowersRoses")]
        Flowers_roses = 97,
        [Description("flowersTeacup")]
        Flowers_teacup = 98,
        [Description("flowersTiny")]
        Flowers_tiny = 99,
        [Description("gems")]
        Gems = 100,
        [Description("gingerbreadMan")]
        Gingerbread_man = 101,
        [Description("gradient")]
        Gradient = 102,
        [Description("handmade1")]
        Handmade1 = 103,
        [Description("handmade2")]
        Handmade2 = 104,
        [Description("heartBalloon")]
        Heart_balloon = 105,
        [Description("heartGray")]
        Heart_gray = 106,
        [Description("hearts")]
        Hearts = 107,
        [Description("heebieJeebies")]
        Heebie_jeebies = 108,
        [Description("holly")]
        Holly = 109,
        [Description("houseFunky")]
        House_funky = 110,
        [Description("hypnotic")]
        Hypnotic = 111,
        [Description("iceCreamCones")]
        Ice_cream_cones = 112,
        [Description("lightBulb")]
        Light_bulb = 113,
        [Description("lightning1")]
        Lightning1 = 114,
        [Description("lightning2")]
        Lightning2 = 115,
        [Description("mapPins")]
        Map_pins = 116,
        [Description("mapleLeaf")]
        Maple_leaf = 117,
        [Description("mapleMuffins")]
        Maple_muffins = 118,
        [Description("marquee")]
        Marquee = 119,
        [Description("marqueeToothed")]
        Marquee_toothed = 120,
        [Description("moons")]
        Moons = 121,
        [Description("mosaic")]
        Mosaic = 122,
        [Description("musicNotes")]
        Music_notes = 123,
        [Description("northwest")]
        Northwest = 124,
        [Description("ovals")]
        Ovals = 125,
        [Description("packages")]
        Packages = 126,
        [Description("palmsBlack")]
        Palms_black = 127,
        [Description("palmsColor")]
        Palms_color = 128,
        [Description("paperClips")]
        Paper_clips = 129,
        [Description("papyrus")]
        Papyrus = 130,
        [Description("partyFavor")]
        Party_favor = 131,
        [Description("partyGlass")]
        Party_glass = 132,
        [Description("pencils")]
        Pencils = 133,
        [Description("people")]
        People = 134,
        [Description("peopleWaving")]
        People_waving = 135,
        [Description("peopleHats")]
        People_hats = 136,
        [Description("poinsettias")]
        Poinsettias = 137,
        [Description("postageStamp")]
        Postage_stamp = 138,
        [Description("pumpkin1")]
        Pumpkin1 = 139,
        [Description("pushPinNote2")]
        Push_pin_note_2 = 140,
        [Description("pushPinNote1")]
        Push_pin_note_1 = 141,
        [Description("pyramids")]
        Pyramids = 142,
        [Description("pyramidsAbove")]
        Pyramids_above = 143,
        [Description("quadrants")]
        Quadrants = 144,
        [Description("rings")]
        Rings = 145,
        [Description("safari")]
        Safari = 146,
        [Description("sawtooth")]
        Sawtooth = 147,
        [Description("sawtoothGray")]
        Sawtooth_gray = 148,
        [Description("scaredCat")]
        Scared_cat = 149,
        [Description("seattle")]
        Seattle = 150,
        [Description("shadowedSquares")]
        Shadowed_squares = 151,
        [Description("sharksTeeth")]
        Sharks_teeth = 152,
        [Description("shorebirdTracks")]
        Shorebird_tracks = 153,
        [Description("skyrocket")]
        Skyrocket = 154,
        [Description("snowflakeFancy")]
        Snowflake_fancy = 155,
        [Description("snowflakes")]
        Snowflakes = 156,
        [Description("sombrero")]
        Sombrero = 157,
        [Description("southwest")]
        Southwest = 158,
        [Description("stars")]
        Stars = 159,
        [Description("starsTop")]
        Stars_top = 160,
        [Description("stars3d")]
        Stars_3d = 161,
        [Description("starsBlack")]
        Stars_black = 162,
        [Description("starsShadowed")]
        Stars_shadowed = 163,
        [Description("sun")]
        Sun = 164,
        [Description("swirligig")]
        Swirligig = 165,
        [Description("tornPaper")]
        Torn_paper = 166,
        [Description("tornPaperBlack")]
        Torn_paper_black = 167,
        [Description("trees")]
        Trees = 168,
        [Description("triangleParty")]
        Triangle_party = 169,
        [Description("triangles")]
        Triangles = 170,
        [Description("tribal1")]
        Tribal1 = 171,
        [Description("tribal2")]
        Tribal2 = 172,
        [Description("tribal3")]
        Tribal3 = 173,
        [Description("tribal4")]
        Tribal4 = 174,
        [Description("tribal5")]
        Tribal5 = 175,
        [Description("tribal6")]
        Tribal6 = 176,
        [Description("twistedLines1")]
        Twisted_lines_1 = 177,
        [Description("twistedLines2")]
        Twisted_lines_2 = 178,
        [Description("vine")]
        Vine = 179,
        [Description("waveline")]
        Waveline = 180,
        [Description("weavingAngles")]
        Weaving_angles = 181,
        [Description("weavingBraid")]
        Weaving_braid = 182,
        [Description("weavingRibbon")]
        Weaving_ribbon = 183,
        [Description("weavingStrips")]
        Weaving_strips = 184,
        [Description("whiteFlowers")]
        White_flowers = 185,
        [Description("woodwork")]
        Woodwork = 186,
        [Description("xIllusions")]
        X_illusions = 187,
        [Description("zanyTriangles")]
        Zany_triangles = 188,
        [Description("zigZag")]
        ZigZag = 189,
        [Description("zigZagStitch")]
        Zig_zag_stitch = 190,
        /// <summary>
        /// NullValue marks "no style set" in the field initializer. It has no StyleMap entry, so
        /// decoding never produces it; only the initializer or SetStyle can put it in the field.
        /// </summary>
        [Description("null value")]
        NullValue = 191,
#pragma warning restore 1591
    }

    /// <summary>
    /// Pairs each PacketHeader kind with the style of the same name, so the two enums need not
    /// share numbering. Lookups ignore the order of pairs; Double and Thick, for example, are
    /// listed here in the opposite order to WborderValues. The field is static and not readonly, so
    /// any change to its contents affects every later decode in the process.
    /// </summary>
    internal static Dictionary<PacketHeader.HeaderKind, WborderValues> StyleMap = new Dictionary<PacketHeader.HeaderKind, WborderValues>()
    {
        {PacketHeader.HeaderKind.None, WborderValues.None},
        {PacketHeader.HeaderKind.Single, WborderValues.Single},
        {PacketHeader.HeaderKind.Double, WborderValues.Double},
        {PacketHeader.HeaderKind.Thick, WborderValues.Thick},
        {PacketHeader.HeaderKind.Dotted, WborderValues.Dotted},
        {PacketHeader.HeaderKind.Dashed, WborderValues.Dashed},
        {PacketHeader.HeaderKind.DotDash, WborderValues.Dot_dash},
        {PacketHeader.HeaderKind.DotDotDash, WborderValues.Dot_dot_dash},
        {PacketHeader.HeaderKind.Triple, WborderValues.Triple},
        {PacketHeader.HeaderKind.ThinThickSmallGap, WborderValues.Thin_thick_small_gap},
        {PacketHeader.HeaderKind.ThickThinSmallGap, WborderValues.Thick_thin_small_gap},
        {PacketHeader.HeaderKind.ThinThickThinSmallGap, WborderValues.Thin_thick_thin_small_gap},
        {PacketHeader.HeaderKind.ThinThickMediumGap, WborderValues.Thin_thick_medium_gap},
        {PacketHeader.HeaderKind.ThickThinMediumGap, WborderValues.Thick_thin_medium_gap},
        {PacketHeader.HeaderKind.ThinThickThinMediumGap, WborderValues.Thin_thick_thin_medium_gap},
        {PacketHeader.HeaderKind.ThinThickLargeGap, WborderValues.Thin_thick_large_gap},
        {PacketHeader.HeaderKind.ThickThinLargeGap, WborderValues.Thick_thin_large_gap},
        {PacketHeader.HeaderKind.ThinThickThinLargeGap, WborderValues.Thin_thick_thin_large_gap},
        {PacketHeader.HeaderKind.Wave, WborderValues.Wave},
        {PacketHeader.HeaderKind.DoubleWave, WborderValues.Double_wave},
        {PacketHeader.HeaderKind.DashSmallGap, WborderValues.Dash_small_gap},
        {PacketHeader.HeaderKind.DashDotStroked, WborderValues.Dash_dot_stroked},
        {PacketHeader.HeaderKind.ThreeDEmboss, WborderValues.Three_d_emboss},
        {PacketHeader.HeaderKind.ThreeDEngrave, WborderValues.Three_d_engrave},
        {PacketHeader.HeaderKind.Outset, WborderValues.Outset},
        {PacketHeader.HeaderKind.Inset, WborderValues.Inset},
        {PacketHeader.HeaderKind.Apples, WborderValues.Apples},
        {PacketHeader.HeaderKind.ArchedScallops, WborderValues.Arched_scallops},
        {PacketHeader.HeaderKind.BabyPacifier, WborderValues.Baby_pacifier},
        {PacketHeader.HeaderKind.BabyRattle, WborderValues.Baby_rattle},
        {PacketHeader.HeaderKind.Balloons3Colors, WborderValues.Balloons_3_colors},
        {PacketHeader.HeaderKind.BalloonsHotAir, WborderValues.Balloons_hot_air},
        {PacketHeader.HeaderKind.BasicBlackDashes, WborderValues.Basic_black_dashes},
        {PacketHeader.HeaderKind.BasicBlackDots, WborderValues.Basic_black_dots},
        {PacketHeader.HeaderKind.BasicBlackSquares, WborderValues.Basic_black_squares},
        {PacketHeader.HeaderKind.BasicThinLines, WborderValues.Basic_thin_lines},
        {PacketHeader.HeaderKind.BasicWhiteDashes, WborderValues.Basic_white_dashes},
        {PacketHeader.HeaderKind.BasicWhiteDots, WborderValues.Basic_white_dots},
        {PacketHeader.HeaderKind.BasicWhiteSquares, WborderValues.Basic_white_squares},
        {PacketHeader.HeaderKind.BasicWideInline, WborderValues.Basic_wide_inline},
        {PacketHeader.HeaderKind.BasicWideMidline, WborderValues.Basic_wide_midline},
        {PacketHeader.HeaderKind.BasicWideOutline, WborderValues.Basic_wide_outline},
        {PacketHeader.HeaderKind.Bats, WborderValues.Bats},
        {PacketHeader.HeaderKind.Birds, WborderValues.Birds},
        {PacketHeader.HeaderKind.BirdsFlight, WborderValues.Birds_flight},
        {PacketHeader.HeaderKind.Cabins, WborderValues.Cabins},
        {PacketHeader.HeaderKind.CakeSlice, WborderValues.Cake_slice},
        {PacketHeader.HeaderKind.CandyCorn, WborderValues.Candy_corn},
        {PacketHeader.HeaderKind.CelticKnotwork, WborderValues.Celtic_knotwork},
        {PacketHeader.HeaderKind.CertificateBanner, WborderValues.Certificate_banner},
        {PacketHeader.HeaderKind.ChainLink, WborderValues.Chain_link},
        {PacketHeader.HeaderKind.ChampagneBottle, WborderValues.Champagne_bottle},
        {PacketHeader.HeaderKind.CheckedBarBlack, WborderValues.Checked_bar_black},
        {PacketHeader.HeaderKind.CheckedBarColor, WborderValues.Checked_bar_color},
        {PacketHeader.HeaderKind.Checkered, WborderValues.Checkered},
        {PacketHeader.HeaderKind.ChristmasTree, WborderValues.Christmas_tree},
        {PacketHeader.HeaderKind.CirclesLines, WborderValues.Circles_lines},
        {PacketHeader.HeaderKind.CirclesRectangles, WborderValues.Circles_rectangles},
        {PacketHeader.HeaderKind.ClassicalWave, WborderValues.Classical_wave},
        {PacketHeader.HeaderKind.Clocks, WborderValues.Clocks},
        {PacketHeader.HeaderKind.Compass, WborderValues.Compass},
        {PacketHeader.HeaderKind.Confetti, WborderValues.Confetti},
        {PacketHeader.HeaderKind.ConfettiGrays, WborderValues.Confetti_grays},
        {PacketHeader.HeaderKind.ConfettiOutline, WborderValues.Confetti_outline},
        {PacketHeader.HeaderKind.ConfettiStreamers, WborderValues.Confetti_streamers},
        {PacketHeader.HeaderKind.ConfettiWhite, WborderValues.Confetti_white},
        {PacketHeader.HeaderKind.CornerTriangles, WborderValues.Corner_triangles},
        {PacketHeader.HeaderKind.CouponCutoutDashes, WborderValues.Coupon_cutout_dashes},
        {PacketHeader.HeaderKind.CouponCutoutDots, WborderValues.Coupon_cutout_dots},
        {PacketHeader.HeaderKind.CrazyMaze, WborderValues.Crazy_maze},
        {PacketHeader.HeaderKind.CreaturesButterfly, WborderValues.Creatures_butterfly},
        {PacketHeader.HeaderKind.CreaturesFish, WborderValues.Creatures_fish},
        {PacketHeader.HeaderKind.CreaturesInsects, WborderValues.Creatures_insects},
        {PacketHeader.HeaderKind.CreaturesLadyBug, WborderValues.Creatures_lady_bug},
        {PacketHeader.HeaderKind.CrossStitch, WborderValues.Cross_stitch},
        {PacketHeader.HeaderKind.Cup, WborderValues.Cup},
        {PacketHeader.HeaderKind.DecoArch, WborderValues.Deco_arch},
        {PacketHeader.HeaderKind.DecoArchColor, WborderValues.Deco_arch_color},
        {PacketHeader.HeaderKind.DecoBlocks, WborderValues.Deco_blocks},
        {PacketHeader.HeaderKind.DiamondsGray, WborderValues.Diamonds_gray},
        {PacketHeader.HeaderKind.DoubleD, WborderValues.Double_d},
        {PacketHeader.HeaderKind.DoubleDiamonds, WborderValues.Double_diamonds},
        {PacketHeader.HeaderKind.Earth1, WborderValues.Earth1},
        {PacketHeader.HeaderKind.Earth2, WborderValues.Earth2},
        {PacketHeader.HeaderKind.EclipsingSquares1, WborderValues.Eclipsing_squares_1},
        {PacketHeader.HeaderKind.EclipsingSquares2, WborderValues.Eclipsing_squares_2},
        {PacketHeader.HeaderKind.EggsBlack, WborderValues.Eggs_black},
        {PacketHeader.HeaderKind.Fans, WborderValues.Fans},
        {PacketHeader.HeaderKind.Film, WborderValues.Film},
        {PacketHeader.HeaderKind.Firecrackers, WborderValues.Firecrackers},
        {PacketHeader.HeaderKind.FlowersBlockPrint, WborderValues.Flowers_block_print},
        {PacketHeader.HeaderKind.FlowersDaisies, WborderValues.Flowers_daisies},
        {PacketHeader.HeaderKind.FlowersModern1, WborderValues.Flowers_modern_1},
        {PacketHeader.HeaderKind.FlowersModern2, WborderValues.Flowers_modern_2},
        {PacketHeader.HeaderKind.FlowersPansy, WborderValues.Flowers_pansy},
        {PacketHeader.HeaderKind.FlowersRedRose, WborderValues.Flowers_red_rose},
        {PacketHeader.HeaderKind.FlowersRoses, WborderValues.Flowers_roses},
        {PacketHeader.HeaderKind.FlowersTeacup, WborderValues.Flowers_teacup},
        {PacketHeader.HeaderKind.FlowersTiny, WborderValues.Flowers_tiny},
        {PacketHeader.HeaderKind.Gems, WborderValues.Gems},
        {PacketHeader.HeaderKind.GingerbreadMan, WborderValues.Gingerbread_man},
        {PacketHeader.HeaderKind.Gradient, WborderValues.Gradient},
        {PacketHeader.HeaderKind.Handmade1, WborderValues.Handmade1},
        {PacketHeader.HeaderKind.Handmade2, WborderValues.Handmade2},
        {PacketHeader.HeaderKind.HeartBalloon, WborderValues.Heart_balloon},
        {PacketHeader.HeaderKind.HeartGray, WborderValues.Heart_gray},
        {PacketHeader.HeaderKind.Hearts, WborderValues.Hearts},
        {PacketHeader.HeaderKind.HeebieJeebies, WborderValues.Heebie_jeebies},
        {PacketHeader.HeaderKind.Holly, WborderValues.Holly},
        {PacketHeader.HeaderKind.HouseFunky, WborderValues.House_funky},
        {PacketHeader.HeaderKind.Hypnotic, WborderValues.Hypnotic},
        {PacketHeader.HeaderKind.IceCreamCones, WborderValues.Ice_cream_cones},
        {PacketHeader.HeaderKind.LightBulb, WborderValues.Light_bulb},
        {PacketHeader.HeaderKind.Lightning1, WborderValues.Lightning1},
        {PacketHeader.HeaderKind.Lightning2, WborderValues.Lightning2},
        {PacketHeader.HeaderKind.MapPins, WborderValues.Map_pins},
        {PacketHeader.HeaderKind.MapleLeaf, WborderValues.Maple_leaf},
        {PacketHeader.HeaderKind.MapleMuffins, WborderValues.Maple_muffins},
        {PacketHeader.HeaderKind.Marquee, WborderValues.Marquee},
        {PacketHeader.HeaderKind.MarqueeToothed, WborderValues.Marquee_toothed},
        {PacketHeader.HeaderKind.Moons, WborderValues.Moons},
        {PacketHeader.HeaderKind.Mosaic, WborderValues.Mosaic},
        {PacketHeader.HeaderKind.MusicNotes, WborderValues.Music_notes},
        {PacketHeader.HeaderKind.Northwest, WborderValues.Northwest},
        {PacketHeader.HeaderKind.Ovals, WborderValues.Ovals},
        {PacketHeader.HeaderKind.Packages, WborderValues.Packages},
        {PacketHeader.HeaderKind.PalmsBlack, WborderValues.Palms_black},
        {PacketHeader.HeaderKind.PalmsColor, WborderValues.Palms_color},
        {PacketHeader.HeaderKind.PaperClips, WborderValues.Paper_clips},
        {PacketHeader.HeaderKind.Papyrus, WborderValues.Papyrus},
        {PacketHeader.HeaderKind.PartyFavor, WborderValues.Party_favor},
        {PacketHeader.HeaderKind.PartyGlass, WborderValues.Party_glass},
        {PacketHeader.HeaderKind.Pencils, WborderValues.Pencils},
        {PacketHeader.HeaderKind.People, WborderValues.People},
        {PacketHeader.HeaderKind.PeopleWaving, WborderValues.People_waving},
        {PacketHeader.HeaderKind.PeopleHats, WborderValues.People_hats},
        {PacketHeader.HeaderKind.Poinsettias, WborderValues.Poinsettias},
        {PacketHeader.HeaderKind.PostageStamp, WborderValues.Postage_stamp},
        {PacketHeader.HeaderKind.Pumpkin1, WborderValues.Pumpkin1},
        {PacketHeader.HeaderKind.PushPinNote2, WborderValues.Push_pin_note_2},
        {PacketHeader.HeaderKind.PushPinNote1, WborderValues.Push_pin_note_1},
        {PacketHeader.HeaderKind.Pyramids, WborderValues.Pyramids},
        {PacketHeader.HeaderKind.PyramidsAbove, WborderValues.Pyramids_above},
        {PacketHeader.HeaderKind.Quadrants, WborderValues.Quadrants},
        {PacketHeader.HeaderKind.Rings, WborderValues.Rings},
        {PacketHeader.HeaderKind.Safari, WborderValues.Safari},
        {PacketHeader.HeaderKind.Sawtooth, WborderValues.Sawtooth},
        {PacketHeader.HeaderKind.SawtoothGray, WborderValues.Sawtooth_gray},
        {PacketHeader.HeaderKind.ScaredCat, WborderValues.Scared_cat},
        {PacketHeader.HeaderKind.Seattle, WborderValues.Seattle},
        {PacketHeader.HeaderKind.ShadowedSquares, WborderValues.Shadowed_squares},
        {PacketHeader.HeaderKind.SharksTeeth, WborderValues.Sharks_teeth},
        {PacketHeader.HeaderKind.ShorebirdTracks, WborderValues.Shorebird_tracks},
        {PacketHeader.HeaderKind.Skyrocket, WborderValues.Skyrocket},
        {PacketHeader.HeaderKind.SnowflakeFancy, WborderValues.Snowflake_fancy},
        {PacketHeader.HeaderKind.Snowflakes, WborderValues.Snowflakes},
        {PacketHeader.HeaderKind.Sombrero, WborderValues.Sombrero},
        {PacketHeader.HeaderKind.Southwest, WborderValues.Southwest},
        {PacketHeader.HeaderKind.Stars, WborderValues.Stars},
        {PacketHeader.HeaderKind.StarsTop, WborderValues.Stars_top},
        {PacketHeader.HeaderKind.Stars3d, WborderValues.Stars_3d},
        {PacketHeader.HeaderKind.StarsBlack, WborderValues.Stars_black},
        {PacketHeader.HeaderKind.StarsShadowed, WborderValues.Stars_shadowed},
        {PacketHeader.HeaderKind.Sun, WborderValues.Sun},
        {PacketHeader.HeaderKind.Swirligig, WborderValues.Swirligig},
        {PacketHeader.HeaderKind.TornPaper, WborderValues.Torn_paper},
        {PacketHeader.HeaderKind.TornPaperBlack, WborderValues.Torn_paper_black},
        {PacketHeader.HeaderKind.Trees, WborderValues.Trees},
        {PacketHeader.HeaderKind.TriangleParty, WborderValues.Triangle_party},
        {PacketHeader.HeaderKind.Triangles, WborderValues.Triangles},
        {PacketHeader.HeaderKind.Tribal1, WborderValues.Tribal1},
        {PacketHeader.HeaderKind.Tribal2, WborderValues.Tribal2},
        {PacketHeader.HeaderKind.Tribal3, WborderValues.Tribal3},
        {PacketHeader.HeaderKind.Tribal4, WborderValues.Tribal4},
        {PacketHeader.HeaderKind.Tribal5, WborderValues.Tribal5},
        {PacketHeader.HeaderKind.Tribal6, WborderValues.Tribal6},
        {PacketHeader.HeaderKind.TwistedLines1, WborderValues.Twisted_lines_1},
        {PacketHeader.HeaderKind.TwistedLines2, WborderValues.Twisted_lines_2},
        {PacketHeader.HeaderKind.Vine, WborderValues.Vine},
        {PacketHeader.HeaderKind.Waveline, WborderValues.Waveline},
        {PacketHeader.HeaderKind.WeavingAngles, WborderValues.Weaving_angles},
        {PacketHeader.HeaderKind.WeavingBraid, WborderValues.Weaving_braid},
        {PacketHeader.HeaderKind.WeavingRibbon, WborderValues.Weaving_ribbon},
        {PacketHeader.HeaderKind.WeavingStrips, WborderValues.Weaving_strips},
        {PacketHeader.HeaderKind.WhiteFlowers, WborderValues.White_flowers},
        {PacketHeader.HeaderKind.Woodwork, WborderValues.Woodwork},
        {PacketHeader.HeaderKind.XIllusions, WborderValues.X_illusions},
        {PacketHeader.HeaderKind.ZanyTriangles, WborderValues.Zany_triangles},
        {PacketHeader.HeaderKind.ZigZag, WborderValues.ZigZag},
        {PacketHeader.HeaderKind.ZigZagStitch, WborderValues.Zig_zag_stitch},
        {PacketHeader.HeaderKind.Nil, WborderValues.Nil},
    };

    #endregion

    #region State:

    /// <summary>
    /// NullValue rather than the enum default Nil, so an unset style can be told apart from a
    /// decoded Nil.
    /// </summary>
    private WborderValues mBorderType = WborderValues.NullValue;
    /// <summary>
    /// uint.MaxValue is the unset marker that BuildEntries checks. A width of 0 is an ordinary
    /// value and is still written out.
    /// </summary>
    private uint mLineWidth = uint.MaxValue;
    /// <summary>
    /// Written only by the byte constructor and SetSpace, and added by BuildEntries in every case.
    /// </summary>
    private UintValueItem mDistance;
    /// <summary>
    /// Holds 1 or 0 taken from the decoded compressed flag. Nothing in this class writes it outside
    /// the byte constructor.
    /// </summary>
    private BoolFlagValue mShadow;
    /// <summary>
    /// Written by the byte constructor from the header body, or by SetColor.
    /// </summary>
    private Color2 mColor;
    /// <summary>
    /// Wrapped in the last descriptor BuildEntries creates, the one that also gets category and
    /// creator strings.
    /// </summary>
    private CounterValue2 mArt;

    #endregion

    ///<summary>
    /// Builds the entries for all attributes of the border.
    ///</summary>
    public ItemDescriptor2[] BuildEntries()
    {
        // Entries are added in a fixed order: style, color, optional width, space, shadow, then
        // the art entry. Because width is optional, every later entry shifts by one: space sits at
        // index 2 for an instance from the empty constructor, and at index 3 once a width other
        // than uint.MaxValue is stored.
        List<ItemDescriptor2> attrs = new List<ItemDescriptor2>();
        // Only the style goes through CreateDescribed with the enum type as its type argument; the
        // other entries take their values through the plain constructor. Every entry name comes
        // from StringDecoder2.GetString.
        attrs.Add(ItemDescriptor2.CreateDescribed<WborderValues>(StringDecoder2.GetString(1580719538), mBorderType));
        attrs.Add(new ItemDescriptor2(StringDecoder2.GetString(1580696711), mColor));
        // Only the unset marker is skipped. A stored width of 12 adds an entry carrying the text
        // "12", while the default uint.MaxValue adds nothing. This is the one entry whose value is
        // converted to a string before being passed.
        if (mLineWidth != uint.MaxValue)
            attrs.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719172), mLineWidth.ToString()));

        // Space and shadow are added even when unset, so for an instance from the empty
        // constructor their field defaults go into the entries unchanged.
        attrs.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719199), mDistance));
        attrs.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719187), mShadow));

        // This descriptor has Category and Creator called on it before it joins the list, so the
        // list holds it already configured. Unlike the entries above, it is kept in a local
        // variable to make those calls.
        ItemDescriptor2 osArtBorder = new ItemDescriptor2(StringDecoder2.GetString(1580719206), mArt);
        osArtBorder.Category(StringDecoder2.GetString(1580716327));
        osArtBorder.Creator(StringDecoder2.GetString(1580716350));
        attrs.Add(osArtBorder);

        // ToArray copies the list into a new array. Each call builds fresh descriptors from the
        // field values current at that moment, so setters called afterwards don't change an array
        // already returned.
        return attrs.ToArray();
    }

    ///<summary>
    /// Builds the link entries of the border; a border has none.
    ///</summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        // Returns an empty array rather than null, so callers can loop over the result without a
        // null check. A new array is created on every call.
        return new ItemDescriptor4[0];
    }
}
