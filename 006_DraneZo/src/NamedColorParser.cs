/// <summary>
/// Turns a token chain into a color value. ComputeValue reads the token's kind and either looks up
/// a named entry or passes the chain to one of the channel parsers. Those parsers walk forward with
/// Floor and throw PropertyHandlerBase errors when a component is missing or of the wrong kind.
/// Named lookups use two static registries that the static constructor fills once from the same
/// decoded keys: keywords holds the identifier entries that GetNamedValues exposes, and colors
/// holds the matching color values that lookups return. Numeric components pass through GetChannel
/// and GetAlpha, which clamp them to 0..255 and 0..1, and FromHsl converts hue-based input to
/// channels. ResolveValue later replaces CurrentColor with a color computed by the engine.
/// </summary>
internal abstract class NamedColorParser : NamedValueParser
{
    /// <summary>
    /// Identifier entries of ValueCatalog.Palette, keyed by decoded name. GetNamedValues returns
    /// this registry, and ComputeValue uses it only to test whether a name is known; the value it
    /// returns comes from colors.
    /// </summary>
    private static Registry2<CssValue3> keywords;
    /// <summary>
    /// Color values stored under the same keys as keywords. ComputeValue returns an entry from here
    /// only after the keywords registry has accepted the name, so the two must stay in step.
    /// </summary>
    private static Registry2<CssValue3> colors;

    /// <summary>
    /// Runs once, before the class is first used, and is the only place either registry field is
    /// assigned. Both tables are built with the same decoded keys in the same order, so one key
    /// names an identifier entry in keywords and the color value paired with it in colors.
    /// </summary>
    static NamedColorParser()
    {
        // Each entry here pairs a decoded name with the *Ident member of ValueCatalog.Palette. A
        // name added to this list without a matching Add on colors passes the membership test in
        // ComputeValue but has nothing to return.
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580679859), ValueCatalog.Palette.AliceBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580682563), ValueCatalog.Palette.AntiqueWhiteIdent);
        keywords.Add(StringDecoder2.GetString(1580682604), ValueCatalog.Palette.AquaIdent);
        keywords.Add(StringDecoder2.GetString(1580682593), ValueCatalog.Palette.AquamarineIdent);
        keywords.Add(StringDecoder2.GetString(1580682608), ValueCatalog.Palette.AzureIdent);
        keywords.Add(StringDecoder2.GetString(1580682500), ValueCatalog.Palette.BeigeIdent);
        keywords.Add(StringDecoder2.GetString(1580682520), ValueCatalog.Palette.BisqueIdent);
        keywords.Add(StringDecoder2.GetString(1580718449), ValueCatalog.Palette.BlackIdent);
        keywords.Add(StringDecoder2.GetString(1580682543), ValueCatalog.Palette.BlanchedAlmondIdent);
        keywords.Add(StringDecoder2.GetString(1580718341), ValueCatalog.Palette.BlueIdent);
        keywords.Add(StringDecoder2.GetString(1580682554), ValueCatalog.Palette.BlueVioletIdent);
        keywords.Add(StringDecoder2.GetString(1580682693), ValueCatalog.Palette.BrownIdent);
        keywords.Add(StringDecoder2.GetString(1580682713), ValueCatalog.Palette.BurlyWoodIdent);
        keywords.Add(StringDecoder2.GetString(1580682729), ValueCatalog.Palette.CadetBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580682745), ValueCatalog.Palette.ChartreuseIdent);
        keywords.Add(StringDecoder2.GetString(1580682632), ValueCatalog.Palette.ChocolateIdent);
        keywords.Add(StringDecoder2.GetString(1580682648), ValueCatalog.Palette.CoralIdent);
        keywords.Add(StringDecoder2.GetString(1580682668), ValueCatalog.Palette.CornflowerBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580682683), ValueCatalog.Palette.CornsilkIdent);
        keywords.Add(StringDecoder2.GetString(1580682312), ValueCatalog.Palette.CrimsonIdent);
        keywords.Add(StringDecoder2.GetString(1580682334), ValueCatalog.Palette.CyanIdent);
        keywords.Add(StringDecoder2.GetString(1580682323), ValueCatalog.Palette.DarkBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580682336), ValueCatalog.Palette.DarkCyanIdent);
        keywords.Add(StringDecoder2.GetString(1580682353), ValueCatalog.Palette.DarkGoldenrodIdent);
        keywords.Add(StringDecoder2.GetString(1580682269), ValueCatalog.Palette.DarkGrayIdent);
        keywords.Add(StringDecoder2.GetString(1580682258), ValueCatalog.Palette.DarkGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580682274), ValueCatalog.Palette.DarkGreyIdent);
        keywords.Add(StringDecoder2.GetString(1580682291), ValueCatalog.Palette.DarkKhakiIdent);
        keywords.Add(StringDecoder2.GetString(1580682435), ValueCatalog.Palette.DarkMagentaIdent);
        keywords.Add(StringDecoder2.GetString(1580682477), ValueCatalog.Palette.DarkOliveGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580682488), ValueCatalog.Palette.DarkOrangeIdent);
        keywords.Add(StringDecoder2.GetString(1580682379), ValueCatalog.Palette.DarkOrchidIdent);
        keywords.Add(StringDecoder2.GetString(1580682394), ValueCatalog.Palette.DarkRedIdent);
        keywords.Add(StringDecoder2.GetString(1580682408), ValueCatalog.Palette.DarkSalmonIdent);
        keywords.Add(StringDecoder2.GetString(1580682427), ValueCatalog.Palette.DarkSeaGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580683076), ValueCatalog.Palette.DarkSlateBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580683088), ValueCatalog.Palette.DarkSlateGrayIdent);
        keywords.Add(StringDecoder2.GetString(1580683132), ValueCatalog.Palette.DarkSlateGreyIdent);
        keywords.Add(StringDecoder2.GetString(1580683016), ValueCatalog.Palette.DarkTurquoiseIdent);
        keywords.Add(StringDecoder2.GetString(1580683028), ValueCatalog.Palette.DarkVioletIdent);
        keywords.Add(StringDecoder2.GetString(1580683047), ValueCatalog.Palette.DeepPinkIdent);
        keywords.Add(StringDecoder2.GetString(1580683060), ValueCatalog.Palette.DeepSkyBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580683206), ValueCatalog.Palette.DimGrayIdent);
        keywords.Add(StringDecoder2.GetString(1580683220), ValueCatalog.Palette.DimGreyIdent);
        keywords.Add(StringDecoder2.GetString(1580683242), ValueCatalog.Palette.DodgerBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580683253), ValueCatalog.Palette.FirebrickIdent);
        keywords.Add(StringDecoder2.GetString(1580683141), ValueCatalog.Palette.FloralWhiteIdent);
        keywords.Add(StringDecoder2.GetString(1580683159), ValueCatalog.Palette.ForestGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580683169), ValueCatalog.Palette.FuchsiaIdent);
        keywords.Add(StringDecoder2.GetString(1580683191), ValueCatalog.Palette.GainsboroIdent);
        keywords.Add(StringDecoder2.GetString(1580681996), ValueCatalog.Palette.GhostWhiteIdent);
        keywords.Add(StringDecoder2.GetString(1580682015), ValueCatalog.Palette.GoldIdent);
        keywords.Add(StringDecoder2.GetString(1580682000), ValueCatalog.Palette.GoldenrodIdent);
        keywords.Add(StringDecoder2.GetString(1580719606), ValueCatalog.Palette.GrayIdent);
        keywords.Add(StringDecoder2.GetString(1580682037), ValueCatalog.Palette.GreenIdent);
        keywords.Add(StringDecoder2.GetString(1580682185), ValueCatalog.Palette.GreenYellowIdent);
        keywords.Add(StringDecoder2.GetString(1580682016), ValueCatalog.Palette.GreyIdent);
        keywords.Add(StringDecoder2.GetString(1580682203), ValueCatalog.Palette.HoneydewIdent);
        keywords.Add(StringDecoder2.GetString(1580682216), ValueCatalog.Palette.HotPinkIdent);
        keywords.Add(StringDecoder2.GetString(1580682238), ValueCatalog.Palette.IndianRedIdent);
        keywords.Add(StringDecoder2.GetString(1580682126), ValueCatalog.Palette.IndigoIdent);
        keywords.Add(StringDecoder2.GetString(1580682141), ValueCatalog.Palette.IvoryIdent);
        keywords.Add(StringDecoder2.GetString(1580682129), ValueCatalog.Palette.KhakiIdent);
        keywords.Add(StringDecoder2.GetString(1580682149), ValueCatalog.Palette.LavenderIdent);
        keywords.Add(StringDecoder2.GetString(1580682170), ValueCatalog.Palette.LavenderBlushIdent);
        keywords.Add(StringDecoder2.GetString(1580681798), ValueCatalog.Palette.LawnGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580681814), ValueCatalog.Palette.LemonChiffonIdent);
        keywords.Add(StringDecoder2.GetString(1580681827), ValueCatalog.Palette.LightBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580681843), ValueCatalog.Palette.LightCoralIdent);
        keywords.Add(StringDecoder2.GetString(1580681730), ValueCatalog.Palette.LightCyanIdent);
        keywords.Add(StringDecoder2.GetString(1580681746), ValueCatalog.Palette.LightGoldenrodYellowIdent);
        keywords.Add(StringDecoder2.GetString(1580681783), ValueCatalog.Palette.LightGrayIdent);
        keywords.Add(StringDecoder2.GetString(1580681927), ValueCatalog.Palette.LightGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580681942), ValueCatalog.Palette.LightGreyIdent);
        keywords.Add(StringDecoder2.GetString(1580682823), ValueCatalog.Palette.LightPinkIdent);
        keywords.Add(StringDecoder2.GetString(1580682839), ValueCatalog.Palette.LightSalmonIdent);
        keywords.Add(StringDecoder2.GetString(1580682849), ValueCatalog.Palette.LightSeaGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580682765), ValueCatalog.Palette.LightSkyBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580682782), ValueCatalog.Palette.LightSlateGrayIdent);
        keywords.Add(StringDecoder2.GetString(1580682789), ValueCatalog.Palette.LightSlateGreyIdent);
        keywords.Add(StringDecoder2.GetString(1580682800), ValueCatalog.Palette.LightSteelBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580682975), ValueCatalog.Palette.LightYellowIdent);
        keywords.Add(StringDecoder2.GetString(1580682985), ValueCatalog.Palette.LimeIdent);
        keywords.Add(StringDecoder2.GetString(1580682978), ValueCatalog.Palette.LimeGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580682994), ValueCatalog.Palette.LinenIdent);
        keywords.Add(StringDecoder2.GetString(1580682886), ValueCatalog.Palette.MagentaIdent);
        keywords.Add(StringDecoder2.GetString(1580682900), ValueCatalog.Palette.MaroonIdent);
        keywords.Add(StringDecoder2.GetString(1580682923), ValueCatalog.Palette.MediumAquamarineIdent);
        keywords.Add(StringDecoder2.GetString(1580682928), ValueCatalog.Palette.MediumBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580681539), ValueCatalog.Palette.MediumOrchidIdent);
        keywords.Add(StringDecoder2.GetString(1580681580), ValueCatalog.Palette.MediumPurpleIdent);
        keywords.Add(StringDecoder2.GetString(1580681593), ValueCatalog.Palette.MediumSeaGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580681476), ValueCatalog.Palette.MediumSlateBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580681490), ValueCatalog.Palette.MediumSpringGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580681530), ValueCatalog.Palette.MediumTurquoiseIdent);
        keywords.Add(StringDecoder2.GetString(1580681664), ValueCatalog.Palette.MediumVioletRedIdent);
        keywords.Add(StringDecoder2.GetString(1580681710), ValueCatalog.Palette.MidnightBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580681723), ValueCatalog.Palette.MintCreamIdent);
        keywords.Add(StringDecoder2.GetString(1580681611), ValueCatalog.Palette.MistyRoseIdent);
        keywords.Add(StringDecoder2.GetString(1580681627), ValueCatalog.Palette.MoccasinIdent);
        keywords.Add(StringDecoder2.GetString(1580681640), ValueCatalog.Palette.NavajoWhiteIdent);
        keywords.Add(StringDecoder2.GetString(1580681658), ValueCatalog.Palette.NavyIdent);
        keywords.Add(StringDecoder2.GetString(1580681295), ValueCatalog.Palette.OldLaceIdent);
        keywords.Add(StringDecoder2.GetString(1580681309), ValueCatalog.Palette.OliveIdent);
        keywords.Add(StringDecoder2.GetString(1580681297), ValueCatalog.Palette.OliveDrabIdent);
        keywords.Add(StringDecoder2.GetString(1580681313), ValueCatalog.Palette.OrangeIdent);
        keywords.Add(StringDecoder2.GetString(1580681332), ValueCatalog.Palette.OrangeRedIdent);
        keywords.Add(StringDecoder2.GetString(1580681220), ValueCatalog.Palette.OrchidIdent);
        keywords.Add(StringDecoder2.GetString(1580681243), ValueCatalog.Palette.PaleGoldenrodIdent);
        keywords.Add(StringDecoder2.GetString(1580681255), ValueCatalog.Palette.PaleGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580681271), ValueCatalog.Palette.PaleTurquoiseIdent);
        keywords.Add(StringDecoder2.GetString(1580681411), ValueCatalog.Palette.PaleVioletRedIdent);
        keywords.Add(StringDecoder2.GetString(1580681455), ValueCatalog.Palette.PapayaWhipIdent);
        keywords.Add(StringDecoder2.GetString(1580681470), ValueCatalog.Palette.PeachPuffIdent);
        keywords.Add(StringDecoder2.GetString(1580681358), ValueCatalog.Palette.PeruIdent);
        keywords.Add(StringDecoder2.GetString(1580681347), ValueCatalog.Palette.PinkIdent);
        keywords.Add(StringDecoder2.GetString(1580681364), ValueCatalog.Palette.PlumIdent);
        keywords.Add(StringDecoder2.GetString(1580681385), ValueCatalog.Palette.PowderBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580681400), ValueCatalog.Palette.PurpleIdent);
        keywords.Add(StringDecoder2.GetString(1580718384), ValueCatalog.Palette.RedIdent);
        keywords.Add(StringDecoder2.GetString(1580682063), ValueCatalog.Palette.RosyBrownIdent);
        keywords.Add(StringDecoder2.GetString(1580682079), ValueCatalog.Palette.RoyalBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580682095), ValueCatalog.Palette.SaddleBrownIdent);
        keywords.Add(StringDecoder2.GetString(1580682105), ValueCatalog.Palette.SalmonIdent);
        keywords.Add(StringDecoder2.GetString(1580681958), ValueCatalog.Palette.SandyBrownIdent);
        keywords.Add(StringDecoder2.GetString(1580681969), ValueCatalog.Palette.SeaGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580681862), ValueCatalog.Palette.SeaShellIdent);
        keywords.Add(StringDecoder2.GetString(1580681879), ValueCatalog.Palette.SiennaIdent);
        keywords.Add(StringDecoder2.GetString(1580681898), ValueCatalog.Palette.SilverIdent);
        keywords.Add(StringDecoder2.GetString(1580681913), ValueCatalog.Palette.SkyBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580684623), ValueCatalog.Palette.SlateBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580684639), ValueCatalog.Palette.SlateGrayIdent);
        keywords.Add(StringDecoder2.GetString(1580684655), ValueCatalog.Palette.SlateGreyIdent);
        keywords.Add(StringDecoder2.GetString(1580684671), ValueCatalog.Palette.SnowIdent);
        keywords.Add(StringDecoder2.GetString(1580684656), ValueCatalog.Palette.SpringGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580684546), ValueCatalog.Palette.SteelBlueIdent);
        keywords.Add(StringDecoder2.GetString(1580684562), ValueCatalog.Palette.TanIdent);
        keywords.Add(StringDecoder2.GetString(1580684580), ValueCatalog.Palette.TealIdent);
        keywords.Add(StringDecoder2.GetString(1580684601), ValueCatalog.Palette.ThistleIdent);
        keywords.Add(StringDecoder2.GetString(1580684751), ValueCatalog.Palette.TomatoIdent);
        keywords.Add(StringDecoder2.GetString(1580684738), ValueCatalog.Palette.TurquoiseIdent);
        keywords.Add(StringDecoder2.GetString(1580684754), ValueCatalog.Palette.VioletIdent);
        keywords.Add(StringDecoder2.GetString(1580684769), ValueCatalog.Palette.WheatIdent);
        keywords.Add(StringDecoder2.GetString(1580718553), ValueCatalog.Palette.WhiteIdent);
        keywords.Add(StringDecoder2.GetString(1580684789), ValueCatalog.Palette.WhiteSmokeIdent);
        keywords.Add(StringDecoder2.GetString(1580718538), ValueCatalog.Palette.YellowIdent);
        keywords.Add(StringDecoder2.GetString(1580684676), ValueCatalog.Palette.YellowGreenIdent);
        keywords.Add(StringDecoder2.GetString(1580718173), ValueCatalog.Palette.TransparentIdent);
        keywords.Add(StringDecoder2.GetString(1580412682), ValueCatalog.Palette.ActiveBorderIdent);
        keywords.Add(StringDecoder2.GetString(1580412695), ValueCatalog.Palette.ActiveCaptionIdent);
        keywords.Add(StringDecoder2.GetString(1580412707), ValueCatalog.Palette.AppWorkspaceIdent);
        keywords.Add(StringDecoder2.GetString(1580655000), ValueCatalog.Palette.BackgroundIdent);
        keywords.Add(StringDecoder2.GetString(1580412876), ValueCatalog.Palette.ButtonFaceIdent);
        keywords.Add(StringDecoder2.GetString(1580412895), ValueCatalog.Palette.ButtonHighlightIdent);
        keywords.Add(StringDecoder2.GetString(1580412901), ValueCatalog.Palette.ButtonShadowIdent);
        keywords.Add(StringDecoder2.GetString(1580412918), ValueCatalog.Palette.ButtonTextIdent);
        keywords.Add(StringDecoder2.GetString(1580412801), ValueCatalog.Palette.CaptionTextIdent);
        keywords.Add(StringDecoder2.GetString(1580412819), ValueCatalog.Palette.GrayTextIdent);
        keywords.Add(StringDecoder2.GetString(1580674466), ValueCatalog.Palette.HighlightIdent);
        keywords.Add(StringDecoder2.GetString(1580412832), ValueCatalog.Palette.HighlightTextIdent);
        keywords.Add(StringDecoder2.GetString(1580412492), ValueCatalog.Palette.InactiveBorderIdent);
        keywords.Add(StringDecoder2.GetString(1580412507), ValueCatalog.Palette.InactiveCaptionIdent);
        keywords.Add(StringDecoder2.GetString(1580412513), ValueCatalog.Palette.InactiveCaptionTextIdent);
        keywords.Add(StringDecoder2.GetString(1580412427), ValueCatalog.Palette.InfoBackgroundIdent);
        keywords.Add(StringDecoder2.GetString(1580412438), ValueCatalog.Palette.InfoTextIdent);
        keywords.Add(StringDecoder2.GetString(1580411990), ValueCatalog.Palette.MenuIdent);
        keywords.Add(StringDecoder2.GetString(1580412455), ValueCatalog.Palette.MenuTextIdent);
        keywords.Add(StringDecoder2.GetString(1580412468), ValueCatalog.Palette.ScrollbarIdent);
        keywords.Add(StringDecoder2.GetString(1580412612), ValueCatalog.Palette.ThreeDDarkShadowIdent);
        keywords.Add(StringDecoder2.GetString(1580412653), ValueCatalog.Palette.ThreeDFaceIdent);
        keywords.Add(StringDecoder2.GetString(1580412668), ValueCatalog.Palette.ThreeDHighlightIdent);
        keywords.Add(StringDecoder2.GetString(1580412554), ValueCatalog.Palette.ThreeDLightShadowIdent);
        keywords.Add(StringDecoder2.GetString(1580412562), ValueCatalog.Palette.ThreeDShadowIdent);
        keywords.Add(StringDecoder2.GetString(1580440342), ValueCatalog.Palette.WindowIdent);
        keywords.Add(StringDecoder2.GetString(1580412607), ValueCatalog.Palette.WindowFrameIdent);
        keywords.Add(StringDecoder2.GetString(1580411209), ValueCatalog.Palette.WindowTextIdent);

        // Repeats the keys used for keywords, in the same order, but maps each one to the plain
        // color member instead of its *Ident counterpart. When changing either list, edit both
        // together so that each key gives the pair it is meant to give.
        colors = new Registry2<CssValue3>();
        colors.Add(StringDecoder2.GetString(1580679859), ValueCatalog.Palette.AliceBlue);
        colors.Add(StringDecoder2.GetString(1580682563), ValueCatalog.Palette.AntiqueWhite);
        colors.Add(StringDecoder2.GetString(1580682604), ValueCatalog.Palette.Aqua);
        colors.Add(StringDecoder2.GetString(1580682593), ValueCatalog.Palette.Aquamarine);
        colors.Add(StringDecoder2.GetString(1580682608), ValueCatalog.Palette.Azure);
        colors.Add(StringDecoder2.GetString(1580682500), ValueCatalog.Palette.Beige);
        colors.Add(StringDecoder2.GetString(1580682520), ValueCatalog.Palette.Bisque);
        colors.Add(StringDecoder2.GetString(1580718449), ValueCatalog.Palette.Black);
        colors.Add(StringDecoder2.GetString(1580682543), ValueCatalog.Palette.BlanchedAlmond);
        colors.Add(StringDecoder2.GetString(1580718341), ValueCatalog.Palette.Blue);
        colors.Add(StringDecoder2.GetString(1580682554), ValueCatalog.Palette.BlueViolet);
        colors.Add(StringDecoder2.GetString(1580682693), ValueCatalog.Palette.Brown);
        colors.Add(StringDecoder2.GetString(1580682713), ValueCatalog.Palette.BurlyWood);
        colors.Add(StringDecoder2.GetString(1580682729), ValueCatalog.Palette.CadetBlue);
        colors.Add(StringDecoder2.GetString(1580682745), ValueCatalog.Palette.Chartreuse);
        colors.Add(StringDecoder2.GetString(1580682632), ValueCatalog.Palette.Chocolate);
        colors.Add(StringDecoder2.GetString(1580682648), ValueCatalog.Palette.Coral);
        colors.Add(StringDecoder2.GetString(1580682668), ValueCatalog.Palette.CornflowerBlue);
        colors.Add(StringDecoder2.GetString(1580682683), ValueCatalog.Palette.Cornsilk);
        colors.Add(StringDecoder2.GetString(1580682312), ValueCatalog.Palette.Crimson);
        colors.Add(StringDecoder2.GetString(1580682334), ValueCatalog.Palette.Cyan);
        colors.Add(StringDecoder2.GetString(1580682323), ValueCatalog.Palette.DarkBlue);
        colors.Add(StringDecoder2.GetString(1580682336), ValueCatalog.Palette.DarkCyan);
        colors.Add(StringDecoder2.GetString(1580682353), ValueCatalog.Palette.DarkGoldenrod);
        colors.Add(StringDecoder2.GetString(1580682269), ValueCatalog.Palette.DarkGray);
        colors.Add(StringDecoder2.GetString(1580682258), ValueCatalog.Palette.DarkGreen);
        colors.Add(StringDecoder2.GetString(1580682274), ValueCatalog.Palette.DarkGrey);
        colors.Add(StringDecoder2.GetString(1580682291), ValueCatalog.Palette.DarkKhaki);
        colors.Add(StringDecoder2.GetString(1580682435), ValueCatalog.Palette.DarkMagenta);
        colors.Add(StringDecoder2.GetString(1580682477), ValueCatalog.Palette.DarkOliveGreen);
        colors.Add(StringDecoder2.GetString(1580682488), ValueCatalog.Palette.DarkOrange);
        colors.Add(StringDecoder2.GetString(1580682379), ValueCatalog.Palette.DarkOrchid);
        colors.Add(StringDecoder2.GetString(1580682394), ValueCatalog.Palette.DarkRed);
        colors.Add(StringDecoder2.GetString(1580682408), ValueCatalog.Palette.DarkSalmon);
        colors.Add(StringDecoder2.GetString(1580682427), ValueCatalog.Palette.DarkSeaGreen);
        colors.Add(StringDecoder2.GetString(1580683076), ValueCatalog.Palette.DarkSlateBlue);
        colors.Add(StringDecoder2.GetString(1580683088), ValueCatalog.Palette.DarkSlateGray);
        colors.Add(StringDecoder2.GetString(1580683132), ValueCatalog.Palette.DarkSlateGrey);
        colors.Add(StringDecoder2.GetString(1580683016), ValueCatalog.Palette.DarkTurquoise);
        colors.Add(StringDecoder2.GetString(1580683028), ValueCatalog.Palette.DarkViolet);
        colors.Add(StringDecoder2.GetString(1580683047), ValueCatalog.Palette.DeepPink);
        colors.Add(StringDecoder2.GetString(1580683060), ValueCatalog.Palette.DeepSkyBlue);
        colors.Add(StringDecoder2.GetString(1580683206), ValueCatalog.Palette.DimGray);
        colors.Add(StringDecoder2.GetString(1580683220), ValueCatalog.Palette.DimGrey);
        colors.Add(StringDecoder2.GetString(1580683242), ValueCatalog.Palette.DodgerBlue);
        colors.Add(StringDecoder2.GetString(1580683253), ValueCatalog.Palette.Firebrick);
        colors.Add(StringDecoder2.GetString(1580683141), ValueCatalog.Palette.FloralWhite);
        colors.Add(StringDecoder2.GetString(1580683159), ValueCatalog.Palette.ForestGreen);
        colors.Add(StringDecoder2.GetString(1580683169), ValueCatalog.Palette.Fuchsia);
        colors.Add(StringDecoder2.GetString(1580683191), ValueCatalog.Palette.Gainsboro);
        colors.Add(StringDecoder2.GetString(1580681996), ValueCatalog.Palette.GhostWhite);
        colors.Add(StringDecoder2.GetString(1580682015), ValueCatalog.Palette.Gold);
        colors.Add(StringDecoder2.GetString(1580682000), ValueCatalog.Palette.Goldenrod);
        colors.Add(StringDecoder2.GetString(1580719606), ValueCatalog.Palette.Gray);
        colors.Add(StringDecoder2.GetString(1580682037), ValueCatalog.Palette.Green);
        colors.Add(StringDecoder2.GetString(1580682185), ValueCatalog.Palette.GreenYellow);
        colors.Add(StringDecoder2.GetString(1580682016), ValueCatalog.Palette.Grey);
        colors.Add(StringDecoder2.GetString(1580682203), ValueCatalog.Palette.Honeydew);
        colors.Add(StringDecoder2.GetString(1580682216), ValueCatalog.Palette.HotPink);
        colors.Add(StringDecoder2.GetString(1580682238), ValueCatalog.Palette.IndianRed);
        colors.Add(StringDecoder2.GetString(1580682126), ValueCatalog.Palette.Indigo);
        colors.Add(StringDecoder2.GetString(1580682141), ValueCatalog.Palette.Ivory);
        colors.Add(StringDecoder2.GetString(1580682129), ValueCatalog.Palette.Khaki);
        colors.Add(StringDecoder2.GetString(1580682149), ValueCatalog.Palette.Lavender);
        colors.Add(StringDecoder2.GetString(1580682170), ValueCatalog.Palette.LavenderBlush);
        colors.Add(StringDecoder2.GetString(1580681798), ValueCatalog.Palette.LawnGreen);
        colors.Add(StringDecoder2.GetString(1580681814), ValueCatalog.Palette.LemonChiffon);
        colors.Add(StringDecoder2.GetString(1580681827), ValueCatalog.Palette.LightBlue);
        colors.Add(StringDecoder2.GetString(1580681843), ValueCatalog.Palette.LightCoral);
        colors.Add(StringDecoder2.GetString(1580681730), ValueCatalog.Palette.LightCyan);
        colors.Add(StringDecoder2.GetString(1580681746), ValueCatalog.Palette.LightGoldenrodYellow);
        colors.Add(StringDecoder2.GetString(1580681783), ValueCatalog.Palette.LightGray);
        colors.Add(StringDecoder2.GetString(1580681927), ValueCatalog.Palette.LightGreen);
        colors.Add(StringDecoder2.GetString(1580681942), ValueCatalog.Palette.LightGrey);
        colors.Add(StringDecoder2.GetString(1580682823), ValueCatalog.Palette.LightPink);
        colors.Add(StringDecoder2.GetString(1580682839), ValueCatalog.Palette.LightSalmon);
        colors.Add(StringDecoder2.GetString(1580682849), ValueCatalog.Palette.LightSeaGreen);
        colors.Add(StringDecoder2.GetString(1580682765), ValueCatalog.Palette.LightSkyBlue);
        colors.Add(StringDecoder2.GetString(1580682782), ValueCatalog.Palette.LightSlateGray);
        colors.Add(StringDecoder2.GetString(1580682789), ValueCatalog.Palette.LightSlateGrey);
        colors.Add(StringDecoder2.GetString(1580682800), ValueCatalog.Palette.LightSteelBlue);
        colors.Add(StringDecoder2.GetString(1580682975), ValueCatalog.Palette.LightYellow);
        colors.Add(StringDecoder2.GetString(1580682985), ValueCatalog.Palette.Lime);
        colors.Add(StringDecoder2.GetString(1580682978), ValueCatalog.Palette.LimeGreen);
        colors.Add(StringDecoder2.GetString(1580682994), ValueCatalog.Palette.Linen);
        colors.Add(StringDecoder2.GetString(1580682886), ValueCatalog.Palette.Magenta);
        colors.Add(StringDecoder2.GetString(1580682900), ValueCatalog.Palette.Maroon);
        colors.Add(StringDecoder2.GetString(1580682923), ValueCatalog.Palette.MediumAquamarine);
        colors.Add(StringDecoder2.GetString(1580682928), ValueCatalog.Palette.MediumBlue);
        colors.Add(StringDecoder2.GetString(1580681539), ValueCatalog.Palette.MediumOrchid);
        colors.Add(StringDecoder2.GetString(1580681580), ValueCatalog.Palette.MediumPurple);
        colors.Add(StringDecoder2.GetString(1580681593), ValueCatalog.Palette.MediumSeaGreen);
        colors.Add(StringDecoder2.GetString(1580681476), ValueCatalog.Palette.MediumSlateBlue);
        colors.Add(StringDecoder2.GetString(1580681490), ValueCatalog.Palette.MediumSpringGreen);
        colors.Add(StringDecoder2.GetString(1580681530), ValueCatalog.Palette.MediumTurquoise);
        colors.Add(StringDecoder2.GetString(1580681664), ValueCatalog.Palette.MediumVioletRed);
        colors.Add(StringDecoder2.GetString(1580681710), ValueCatalog.Palette.MidnightBlue);
        colors.Add(StringDecoder2.GetString(1580681723), ValueCatalog.Palette.MintCream);
        colors.Add(StringDecoder2.GetString(1580681611), ValueCatalog.Palette.MistyRose);
        colors.Add(StringDecoder2.GetString(1580681627), ValueCatalog.Palette.Moccasin);
        colors.Add(StringDecoder2.GetString(1580681640), ValueCatalog.Palette.NavajoWhite);
        colors.Add(StringDecoder2.GetString(1580681658), ValueCatalog.Palette.Navy);
        colors.Add(StringDecoder2.GetString(1580681295), ValueCatalog.Palette.OldLace);
        colors.Add(StringDecoder2.GetString(1580681309), ValueCatalog.Palette.Olive);
        colors.Add(StringDecoder2.GetString(1580681297), ValueCatalog.Palette.OliveDrab);
        colors.Add(StringDecoder2.GetString(1580681313), ValueCatalog.Palette.Orange);
        colors.Add(StringDecoder2.GetString(1580681332), ValueCatalog.Palette.OrangeRed);
        colors.Add(StringDecoder2.GetString(1580681220), ValueCatalog.Palette.Orchid);
        colors.Add(StringDecoder2.GetString(1580681243), ValueCatalog.Palette.PaleGoldenrod);
        colors.Add(StringDecoder2.GetString(1580681255), ValueCatalog.Palette.PaleGreen);
        colors.Add(StringDecoder2.GetString(1580681271), ValueCatalog.Palette.PaleTurquoise);
        colors.Add(StringDecoder2.GetString(1580681411), ValueCatalog.Palette.PaleVioletRed);
        colors.Add(StringDecoder2.GetString(1580681455), ValueCatalog.Palette.PapayaWhip);
        colors.Add(StringDecoder2.GetString(1580681470), ValueCatalog.Palette.PeachPuff);
        colors.Add(StringDecoder2.GetString(1580681358), ValueCatalog.Palette.Peru);
        colors.Add(StringDecoder2.GetString(1580681347), ValueCatalog.Palette.Pink);
        colors.Add(StringDecoder2.GetString(1580681364), ValueCatalog.Palette.Plum);
        colors.Add(StringDecoder2.GetString(1580681385), ValueCatalog.Palette.PowderBlue);
        colors.Add(StringDecoder2.GetString(1580681400), ValueCatalog.Palette.Purple);
        colors.Add(StringDecoder2.GetString(1580718384), ValueCatalog.Palette.Red);
        colors.Add(StringDecoder2.GetString(1580682063), ValueCatalog.Palette.RosyBrown);
        colors.Add(StringDecoder2.GetString(1580682079), ValueCatalog.Palette.RoyalBlue);
        colors.Add(StringDecoder2.GetString(1580682095), ValueCatalog.Palette.SaddleBrown);
        colors.Add(StringDecoder2.GetString(1580682105), ValueCatalog.Palette.Salmon);
        colors.Add(StringDecoder2.GetString(1580681958), ValueCatalog.Palette.SandyBrown);
        colors.Add(StringDecoder2.GetString(1580681969), ValueCatalog.Palette.SeaGreen);
        colors.Add(StringDecoder2.GetString(1580681862), ValueCatalog.Palette.SeaShell);
        colors.Add(StringDecoder2.GetString(1580681879), ValueCatalog.Palette.Sienna);
        colors.Add(StringDecoder2.GetString(1580681898), ValueCatalog.Palette.Silver);
        colors.Add(StringDecoder2.GetString(1580681913), ValueCatalog.Palette.SkyBlue);
        colors.Add(StringDecoder2.GetString(1580684623), ValueCatalog.Palette.SlateBlue);
        colors.Add(StringDecoder2.GetString(1580684639), ValueCatalog.Palette.SlateGray);
        colors.Add(StringDecoder2.GetString(1580684655), ValueCatalog.Palette.SlateGrey);
        colors.Add(StringDecoder2.GetString(1580684671), ValueCatalog.Palette.Snow);
        colors.Add(StringDecoder2.GetString(1580684656), ValueCatalog.Palette.SpringGreen);
        colors.Add(StringDecoder2.GetString(1580684546), ValueCatalog.Palette.SteelBlue);
        colors.Add(StringDecoder2.GetString(1580684562), ValueCatalog.Palette.Tan);
        colors.Add(StringDecoder2.GetString(1580684580), ValueCatalog.Palette.Teal);
        colors.Add(StringDecoder2.GetString(1580684601), ValueCatalog.Palette.Thistle);
        colors.Add(StringDecoder2.GetString(1580684751), ValueCatalog.Palette.Tomato);
        colors.Add(StringDecoder2.GetString(1580684738), ValueCatalog.Palette.Turquoise);
        colors.Add(StringDecoder2.GetString(1580684754), ValueCatalog.Palette.Violet);
        colors.Add(StringDecoder2.GetString(1580684769), ValueCatalog.Palette.Wheat);
        colors.Add(StringDecoder2.GetString(1580718553), ValueCatalog.Palette.White);
        colors.Add(StringDecoder2.GetString(1580684789), ValueCatalog.Palette.WhiteSmoke);
        colors.Add(StringDecoder2.GetString(1580718538), ValueCatalog.Palette.Yellow);
        colors.Add(StringDecoder2.GetString(1580684676), ValueCatalog.Palette.YellowGreen);
        colors.Add(StringDecoder2.GetString(1580718173), ValueCatalog.Palette.Transparent);
        colors.Add(StringDecoder2.GetString(1580412682), ValueCatalog.Palette.ActiveBorder);
        colors.Add(StringDecoder2.GetString(1580412695), ValueCatalog.Palette.ActiveCaption);
        colors.Add(StringDecoder2.GetString(1580412707), ValueCatalog.Palette.AppWorkspace);
        colors.Add(StringDecoder2.GetString(1580655000), ValueCatalog.Palette.Background);
        colors.Add(StringDecoder2.GetString(1580412876), ValueCatalog.Palette.ButtonFace);
        colors.Add(StringDecoder2.GetString(1580412895), ValueCatalog.Palette.ButtonHighlight);
        colors.Add(StringDecoder2.GetString(1580412901), ValueCatalog.Palette.ButtonShadow);
        colors.Add(StringDecoder2.GetString(1580412918), ValueCatalog.Palette.ButtonText);
        colors.Add(StringDecoder2.GetString(1580412801), ValueCatalog.Palette.CaptionText);
        colors.Add(StringDecoder2.GetString(1580412819), ValueCatalog.Palette.GrayText);
        colors.Add(StringDecoder2.GetString(1580674466), ValueCatalog.Palette.Highlight);
        colors.Add(StringDecoder2.GetString(1580412832), ValueCatalog.Palette.HighlightText);
        colors.Add(StringDecoder2.GetString(1580412492), ValueCatalog.Palette.InactiveBorder);
        colors.Add(StringDecoder2.GetString(1580412507), ValueCatalog.Palette.InactiveCaption);
        colors.Add(StringDecoder2.GetString(1580412513), ValueCatalog.Palette.InactiveCaptionText);
        colors.Add(StringDecoder2.GetString(1580412427), ValueCatalog.Palette.InfoBackground);
        colors.Add(StringDecoder2.GetString(1580412438), ValueCatalog.Palette.InfoText);
        colors.Add(StringDecoder2.GetString(1580411990), ValueCatalog.Palette.Menu);
        colors.Add(StringDecoder2.GetString(1580412455), ValueCatalog.Palette.MenuText);
        colors.Add(StringDecoder2.GetString(1580412468), ValueCatalog.Palette.Scrollbar);
        colors.Add(StringDecoder2.GetString(1580412612), ValueCatalog.Palette.ThreeDDarkShadow);
        colors.Add(StringDecoder2.GetString(1580412653), ValueCatalog.Palette.ThreeDFace);
        colors.Add(StringDecoder2.GetString(1580412668), ValueCatalog.Palette.ThreeDHighlight);
        colors.Add(StringDecoder2.GetString(1580412554), ValueCatalog.Palette.ThreeDLightShadow);
        colors.Add(StringDecoder2.GetString(1580412562), ValueCatalog.Palette.ThreeDShadow);
        colors.Add(StringDecoder2.GetString(1580440342), ValueCatalog.Palette.Window);
        colors.Add(StringDecoder2.GetString(1580412607), ValueCatalog.Palette.WindowFrame);
        colors.Add(StringDecoder2.GetString(1580411209), ValueCatalog.Palette.WindowText);
    }

    /// <summary>
    /// Returns the shared static keywords registry, not colors. ComputeValue calls this method for
    /// its membership test as well, so a subclass that overrides it also changes which labels the
    /// named branch accepts.
    /// </summary>
    public override Registry2<CssValue3> GetNamedValues()
    {
        return keywords;
    }

    /// <summary>
    /// Dispatches on the token's kind from GetInt16. Kinds 27 and 50 go straight to ParseRgb and
    /// ParseRgba, kind 56 to ParseRgbaCompact, kind 35 to the named lookup, and kind 41 to a choice
    /// made by function name. Any other kind throws CreateShort carrying that kind. Each parser
    /// starts from token.Invert(), not from the token itself. The engine argument is not read by
    /// any branch.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement token, StyleEngine engine)
    {
        short kind = token.GetInt16();
        switch (kind)
        {
            case 27:
                return ParseRgb(token.Invert());
            case 35:
                {
                    // The named branch accepts only a lone token: if Floor finds another token
                    // after this one, the label is rejected with CreateIdent before any lookup is
                    // done.
                    if (token.Floor() != null)
                        throw PropertyHandlerBase.CreateIdent(token.GetLabel());
                    // Lowercased with the invariant culture, so both the registry lookup and the
                    // comparison below give the same result whatever the current culture is.
                    string attName = token.GetLabel().ToLowerInvariant();
                    // Membership is tested through GetNamedValues, which gives keywords, but the
                    // value comes from colors under the same key. For example, a label stored in
                    // keywords as the decoded key for AliceBlueIdent returns
                    // ValueCatalog.Palette.AliceBlue, not the identifier entry.
                    if (GetNamedValues().Get(attName) != null)
                        return colors.Get(attName);
                    // This decoded name is checked only after the registry lookup fails. It yields
                    // the CurrentColor marker, which stays unresolved here and is swapped for a
                    // real color in ResolveValue.
                    if (attName == StringDecoder2.GetString(1580411224))
                        return ValueCatalog.Palette.CurrentColor;
                    // Any label that matches neither a registry key nor the name above is
                    // rejected. The error carries the original label from GetLabel, not the
                    // lowercased copy.
                    throw PropertyHandlerBase.CreateIdent(token.GetLabel());
                }

            case 41:
                {
                    // The function name from GetTitle is lowercased and compared with four decoded
                    // names in turn, and the first match picks the parser. A name that matches
                    // none of them throws CreateShort with the token's kind, which is 41 on this
                    // path.
                    string functionName = token.GetTitle().ToLowerInvariant();
                    if (functionName == StringDecoder2.GetString(1580382020))
                        return ParseRgb(token.Invert());
                    if (functionName == StringDecoder2.GetString(1580382046))
                        return ParseRgba(token.Invert());
                    if (functionName == StringDecoder2.GetString(1580382035))
                        return ParseHsl(token.Invert());
                    if (functionName == StringDecoder2.GetString(1580382053))
                        return ParseHsla(token.Invert());
                    throw PropertyHandlerBase.CreateShort(token.GetInt16());
                }

            // Kind 50 skips the name check and goes straight to ParseRgba, the same parser one of
            // the function names selects.
            case 50:
                return ParseRgba(token.Invert());
            // Kind 56 uses the compact reader, which expects four consecutive components and does
            // not skip separators.
            case 56:
                return ParseRgbaCompact(token.Invert());
            default:
                throw PropertyHandlerBase.CreateShort(token.GetInt16());
        }
    }

    /// <summary>
    /// Only CurrentColor needs work here; every other value goes to the base resolver unchanged.
    /// The color used for CurrentColor is the computed value of the property at the color index,
    /// taken either from this element or from its parent.
    /// </summary>
    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int propertyIndex)
    {
        if (ValueCatalog.Palette.CurrentColor == value)
        {
            {
                // Looks up the slot of the color property so it can be compared with the property
                // being resolved now.
                var index = engine.GetPropertyIndex(ValueKind2.Color);
                // When the property being resolved is the color property itself, its CurrentColor
                // comes from the parent element. The color property therefore never takes its
                // value from its own slot on the same element. An element without a parent falls
                // back to GetInitialValue.
                if (propertyIndex == index)
                {
                    Element6 parentElement = element.ParentElement;
                    if (parentElement == null)
                        return GetInitialValue();
                    return engine.ComputeValue(parentElement, boundary, index);
                }
                else
                {
                    // For any other property, CurrentColor becomes this element's own computed
                    // color. A property that names CurrentColor therefore follows whatever the
                    // color property resolves to on the same element.
                    return engine.ComputeValue(element, boundary, index);
                }
            }
        }

        return base.ResolveValue(element, engine, boundary, declaration, value, propertyIndex);
    }

    /// <summary>
    /// Reads exactly three components. The first is the token passed in. For the second and third,
    /// Floor moves forward, and one kind-0 token found there is skipped. Accepted kinds are 13, 14,
    /// 23 and 66; a missing token or any other kind throws CreateShort(0). Tokens after the third
    /// are not read. As a worked case, components 10, 50 of kind 23, and 300 give channels 10, 127
    /// and 255. The result is built with the three-argument Create.
    /// </summary>
    private static CssValue3 ParseRgb(IMeasurement token)
    {
        int[] values = new int[3];
        for (int indie = 0; 3 > indie; indie++)
        {
            if (indie > 0)
            {
                // Advancing past the previous component; reaching the end of the chain before
                // three values have been read is an error.
                token = token.Floor();
                if (token == null)
                    throw PropertyHandlerBase.CreateShort(0);
                // Only one kind-0 token is skipped per step. A second one in a row would reach the
                // kind check below and be rejected.
                if (token.GetInt16() == 0)
                    token = token.Floor();
            }

            // Guards the skipped case: if the token after a kind-0 token is missing, the chain
            // ends here.
            if (token == null)
                throw PropertyHandlerBase.CreateShort(0);
            // GetChannel treats kind 23 as a percentage and kind 66 as a value to resolve. The
            // other two accepted kinds are read as plain numbers.
            if (token.GetInt16() != 13 && token.GetInt16() != 14 && token.GetInt16() != 23 && token.GetInt16() != 66)
                throw PropertyHandlerBase.CreateShort(0);
            values[indie] = GetChannel(token);
        }

        return CssColorValue.Create(values[0], values[1], values[2]);
    }

    /// <summary>
    /// Reads red, green, blue and alpha from four consecutive tokens, with no separator skipping
    /// and no kind check. Each step calls Floor and throws CreateShort(0) when the chain runs out.
    /// The alpha value goes through GetAlpha and is passed first to Create.
    /// </summary>
    private static CssValue3 ParseRgbaCompact(IMeasurement token)
    {
        int r = GetChannel(token);
        token = token.Floor();
        if (token == null)
            throw PropertyHandlerBase.CreateShort(0);
        int g = GetChannel(token);
        token = token.Floor();
        if (token == null)
            throw PropertyHandlerBase.CreateShort(0);
        int b = GetChannel(token);
        token = token.Floor();
        if (token == null)
            throw PropertyHandlerBase.CreateShort(0);
        return CssColorValue.Create(GetAlpha(token), r, g, b);
    }

    /// <summary>
    /// Rejects a null start or a start of kind 41 with CreateString before reading anything. It
    /// then reads three channels and an alpha, moving between them with NextComponent. Tokens after
    /// the alpha are not read.
    /// </summary>
    private static CssValue3 ParseRgba(IMeasurement token)
    {
        if (token == null || token.GetInt16() == 41)
            throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580382046));
        int r = GetChannel(token);
        token = NextComponent(token);
        int g = GetChannel(token);
        token = NextComponent(token);
        int b = GetChannel(token);
        token = NextComponent(token);
        return CssColorValue.Create(GetAlpha(token), r, g, b);
    }

    /// <summary>
    /// Moves to the next token, and if that token is of kind 62, 0 or 4 it steps once more. At most
    /// one such token is therefore skipped between components: with two in a row, the second is
    /// returned and read as the component. Either missing token throws CreateString with the same
    /// decoded name ParseRgba uses.
    /// </summary>
    private static IMeasurement NextComponent(IMeasurement token)
    {
        token = token.Floor();
        if (token == null)
            throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580382046));
        if (token.GetInt16() == 62 || token.GetInt16() == 0 || token.GetInt16() == 4)
        {
            token = token.Floor();
            if (token == null)
                throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580382046));
        }

        return token;
    }

    /// <summary>
    /// In percent mode the value is clamped to 0..100 and then divided by 100, so 40 gives 0.4, 150
    /// gives 1.0 and -5 gives 0. Otherwise it is clamped to 0..1 directly. FromHsl also uses this
    /// method, in non-percent mode, to clamp saturation and lightness.
    /// </summary>
    private static float ClampAlpha(float a, bool percent)
    {
        if (percent)
        {
            if (a < 0)
                a = 0.0f;
            if (a > 100.0f)
                a = 100.0f;
            return (a / 100.0f);
        }
        else
        {
            if (a < 0)
                return 0.0f;
            if (a > 1.0f)
                return 1.0f;
            return a;
        }
    }

    /// <summary>
    /// In percent mode the value is clamped to 0..100 and scaled to 255, and the int cast
    /// truncates: 50 gives 50*255/100 = 127.5, which becomes 127, and 100 gives 255. Otherwise the
    /// value is clamped to 0..255 and truncated, so 300 gives 255, -4 gives 0 and 12.9 gives 12.
    /// </summary>
    private static int ClampChannel(float a, bool percent)
    {
        if (percent)
        {
            if (a < 0)
                a = 0;
            if (a > 100.0)
                a = 100.0f;
            return (int)(a * 255 / 100.0f);
        }
        else
        {
            if (a < 0)
                return 0;
            if (a > 255.0)
                return 255;
            return (int)a;
        }
    }

    /// <summary>
    /// Walks the chain exactly as ParseRgb does, with the same kind checks and the same single
    /// kind-0 skip. It keeps the raw GetSingle values, so a kind-23 token and a plain number of the
    /// same size give the same result, and a kind-66 token is not resolved. Alpha is fixed at 1.
    /// </summary>
    private static CssValue3 ParseHsl(IMeasurement token)
    {
        float[] valueF = new float[3];
        for (int indie = 0; indie < 3; indie++)
        {
            if (indie > 0)
            {
                token = token.Floor();
                if (token == null)
                    throw PropertyHandlerBase.CreateShort(0);
                if (token.GetInt16() == 0)
                    token = token.Floor();
            }

            if (token == null)
                throw PropertyHandlerBase.CreateShort(0);
            if (token.GetInt16() != 13 && token.GetInt16() != 14 && token.GetInt16() != 23 && token.GetInt16() != 66)
                throw PropertyHandlerBase.CreateShort(0);
            valueF[indie] = token.GetSingle();
        }

        // Hue is scaled so that 360 maps to 1, and saturation and lightness are scaled so that 100
        // maps to 1. For example, 120, 50, 50 gives h ≈ 0.333, s = 0.5 and l = 0.5.
        float h = valueF[0] / 360.0f;
        float s = valueF[1] / 100.0f;
        float l = valueF[2] / 100.0f;
        return FromHsl(h, s, l, 1f);
    }

    /// <summary>
    /// Expects hue, saturation, lightness and alpha with exactly one token between each. Each
    /// SkipHslaSeparator step skips one separator and lands on the next number.
    /// </summary>
    private static CssValue3 ParseHsla(IMeasurement token)
    {
        // Only the starting token is null-checked here; SkipHslaSeparator checks the later ones.
        // No kind check is made, so each value is read with GetSingle whatever its kind.
        if (token == null)
            throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580382053));
        // A hue of 180 becomes 0.5. Values outside 0..360 are not clamped here; HueToChannel moves
        // its offsets back into range only once.
        float h = token.GetSingle() / 360.0f;
        token = SkipHslaSeparator(token);
        float s = token.GetSingle() / 100.0f;
        token = SkipHslaSeparator(token);
        float l = token.GetSingle() / 100.0f;
        token = SkipHslaSeparator(token);
        // The alpha goes through GetAlpha, so a percentage is divided by 100 and clamped to 0..1.
        float alpha = GetAlpha(token);
        return FromHsl(h, s, l, alpha);
    }

    /// <summary>
    /// Always advances two tokens, with no test of the token between them, and throws CreateString
    /// with the decoded name when either step runs out of tokens.
    /// </summary>
    private static IMeasurement SkipHslaSeparator(IMeasurement token)
    {
        token = token.Floor();
        if (token == null)
            throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580382053));
        token = token.Floor();
        if (token == null)
            throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580382053));
        return token;
    }

    /// <summary>
    /// Saturation and lightness are clamped to 0..1 by ClampAlpha in non-percent mode, while hue is
    /// passed on as given. As a worked case, h=0, s=0.5 and L=0.25 give q=0.375 and p=0.125. Red
    /// then uses t=1/3, which falls in the flat segment: 0.375*255 = 95.6, truncated to 95. Green
    /// uses t=0, which gives p: 0.125*255 = 31.9, truncated to 31.
    /// </summary>
    private static CssColorValue FromHsl(float h, float s, float L, float a)
    {
        byte r;
        byte g;
        byte b;
        s = ClampAlpha(s, false);
        L = ClampAlpha(L, false);
        // q takes one of two formulas depending on whether lightness is below 0.5. p mirrors q
        // around L, so the channels run between p and q: with L=0.5 and s=1, q=1 and p=0.
        float q = L < 0.5f ? L * (1 + s) : L + s - s * L;
        float p = L * 2 - q;
        // Red and blue take the hue shifted forward and back by a third of a turn, and green takes
        // the hue as it is. The byte cast truncates each scaled channel.
        r = (byte)(HueToChannel(p, q, h + 1.0f / 3.0f) * 255);
        g = (byte)(HueToChannel(p, q, h) * 255);
        b = (byte)(HueToChannel(p, q, h - 1.0f / 3.0f) * 255);
        return CssColorValue.Create(a, r, g, b);
    }

    /// <summary>
    /// Wraps t into range by adding or subtracting 1 only once, so -1/3 becomes 2/3. Below 1/6 it
    /// rises linearly from p toward q. From 1/6 to 1/2 it holds at q. From 1/2 to 2/3 it falls back
    /// toward p, and from there on it stays at p.
    /// </summary>
    private static float HueToChannel(float p, float q, float t)
    {
        if (t < 0)
            t += 1;
        if (t > 1)
            t -= 1;
        if (6 * t < 1)
            return p + (q - p) * t * 6;
        if (2 * t < 1)
            return q;
        if (3 * t < 2)
            return p + (q - p) * (2.0f / 3.0f - t) * 6;
        return p;
    }

    /// <summary>
    /// Kind 66 tokens are first parsed and resolved without an element or engine, and the resulting
    /// length supplies the number; primitive type 2 selects the percentage scale. Any other kind,
    /// or a parse that does not yield a LengthValue3, falls through to the plain read below.
    /// </summary>
    private static int GetChannel(IMeasurement token)
    {
        if (token.GetInt16() == 66)
        {
            if (CssValue2.ParseValue(token).Resolve(null, null) is LengthValue3 length)
                return ClampChannel(length.ComputeFontSize(), length.GetPrimitiveType() == 2);
        }

        // Kind 23 selects the percentage scale of ClampChannel; every other kind is treated as an
        // absolute 0..255 value.
        return ClampChannel(token.GetSingle(), token.GetInt16() == 23);
    }

    /// <summary>
    /// Works like GetChannel but ends in ClampAlpha, so the result lies between 0 and 1. A kind-23
    /// value of 50 gives 0.5, and a plain 2 gives 1.
    /// </summary>
    private static float GetAlpha(IMeasurement token)
    {
        if (token.GetInt16() == 66)
        {
            if (CssValue2.ParseValue(token).Resolve(null, null) is LengthValue3 length)
                return ClampAlpha(length.ComputeFontSize(), length.GetPrimitiveType() == 2);
        }

        // Fallback read: kind 23 divides by 100 after clamping, and anything else is clamped
        // directly to 0..1.
        return ClampAlpha(token.GetSingle(), token.GetInt16() == 23);
    }
}
