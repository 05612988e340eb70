internal sealed partial class FontNamePresets : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
    public sealed partial class NamePreset : XmlElementRule, FontNamePresets.mhj, FilterBlock, IDescribable
    {
        /// <summary>
        /// Seven looked-up names returned by GetRequiredNames; the last key is the one WithIndex
        /// uses to name its index rule, so that rule's name is always in this list.
        /// </summary>
        private static string[] requiredNames = new string[]{StringTable5.Lookup(-844210591), StringTable5.Lookup(-844210490), StringTable5.Lookup(-844210465), StringTable5.Lookup(-844210348), StringTable5.Lookup(-844210321), StringTable5.Lookup(-844210310), StringTable5.Lookup(-844210409)};

        /// <summary>
        /// The only preset here with no records, given an empty record array rather than null.
        /// </summary>
        public static FontNamePresets.NamePreset EmptyPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-845075823), new FontNamePresets.mhi[0]).Seal();

        /// <summary>
        /// Six records, one of each kind in the order language, script, name id, form, style,
        /// platform: default language and script, the full-name id, standard form, regular style
        /// and the Unicode platform. Most presets below repeat this set and differ only in their
        /// looked-up name.
        /// </summary>
        public static FontNamePresets.NamePreset RegularPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844210394), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// Differs from RegularPreset only by selecting the subfamily name id instead of the
        /// full-name id.
        /// </summary>
        public static FontNamePresets.NamePreset SubfamilyPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844210381), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdSubfamily, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// Its record set is identical to RegularPreset's, style record included, so only the
        /// looked-up name sets it apart; the same holds for SemiBold, Light, Medium, Thin,
        /// Expanded, Outline, Shadow, SmallCaps, Subscript, Mono, Display, Text and Caption below.
        /// </summary>
        public static FontNamePresets.NamePreset BoldPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844210229), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        public static FontNamePresets.NamePreset SemiBoldPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844210212), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        public static FontNamePresets.NamePreset LightPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844210200), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        public static FontNamePresets.NamePreset MediumPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844210300), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        public static FontNamePresets.NamePreset ThinPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844210276), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// The only preset here whose name-id record is the version id; its other five records
        /// match RegularPreset's.
        /// </summary>
        public static FontNamePresets.NamePreset CondensedPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844210253), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdVersion, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        public static FontNamePresets.NamePreset ExpandedPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844212158), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        public static FontNamePresets.NamePreset OutlinePreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844212135), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        public static FontNamePresets.NamePreset ShadowPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844212119), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        public static FontNamePresets.NamePreset SmallCapsPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844212224), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// Same six records as RegularPreset, unlike SuperscriptPreset just below.
        /// </summary>
        public static FontNamePresets.NamePreset SubscriptPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844212200), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// Selects the subfamily name id, which gives it the same record set as SubfamilyPreset.
        /// </summary>
        public static FontNamePresets.NamePreset SuperscriptPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844212175), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdSubfamily, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// From here through SerifPreset each preset changes only the script record, in the order
        /// Latin, Greek, Cyrillic, Alternate and Arabic; the other five records are as in
        /// RegularPreset.
        /// </summary>
        public static FontNamePresets.NamePreset NarrowPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844212010), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptLatin, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// ScriptGreek is built from the same lookup key as LanguageSpanish, so it differs from
        /// that language record only in its kind class.
        /// </summary>
        public static FontNamePresets.NamePreset WidePreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844211991), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptGreek, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// ScriptCyrillic shares its lookup key with LanguageFrench.
        /// </summary>
        public static FontNamePresets.NamePreset RoundedPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844212087), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptCyrillic, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// ScriptAlternate shares its lookup key with LanguageGerman.
        /// </summary>
        public static FontNamePresets.NamePreset SansPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844212071), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptAlternate, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// ScriptArabic shares its lookup key with LanguageItalian.
        /// </summary>
        public static FontNamePresets.NamePreset SerifPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844212035), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptArabic, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        public static FontNamePresets.NamePreset MonoPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844211875), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// Selects the family name id and then calls WithIndex(0) before Seal, so the index rule is
        /// already part of the preset when it is sealed.
        /// </summary>
        public static FontNamePresets.NamePreset SymbolPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844211859), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFamily, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).WithIndex(0).Seal();

        /// <summary>
        /// Same records and index rule as SymbolPreset; only the looked-up name differs.
        /// </summary>
        public static FontNamePresets.NamePreset DingbatPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844211844), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFamily, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).WithIndex(0).Seal();

        /// <summary>
        /// The only preset with the extended form; like Symbol and Dingbat, it selects the family
        /// name id and adds index 0.
        /// </summary>
        public static FontNamePresets.NamePreset HeavyPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844211946), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFamily, FontNamePresets.FormKind.ExtendedForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).WithIndex(0).Seal();

        public static FontNamePresets.NamePreset DisplayPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844211935), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        public static FontNamePresets.NamePreset TextPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844211910), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// The only preset that selects the trademark name id.
        /// </summary>
        public static FontNamePresets.NamePreset HeadingPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844211759), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdTrademark, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        public static FontNamePresets.NamePreset CaptionPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844211734), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.NameIdKind.NameIdFullName, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// Five records with no name-id record, unlike every other non-empty preset; its language,
        /// script, form, style and platform are the defaults used by RegularPreset.
        /// </summary>
        public static FontNamePresets.NamePreset FallbackPreset = (FontNamePresets.NamePreset)(object)new FontNamePresets.NamePreset(StringTable5.Lookup(-844219110), new FontNamePresets.mhi[]{FontNamePresets.LanguageKind.LanguageDefault, FontNamePresets.ScriptKind.ScriptDefault, FontNamePresets.FormKind.StandardForm, FontNamePresets.StyleKind.StyleRegular, FontNamePresets.PlatformKind.UnicodePlatform}).Seal();

        /// <summary>
        /// Adds further records to this same instance and returns it, so calls chain. The mhi array
        /// reaches AddRules through an array reference conversion to FilterRule[], not a copy, so
        /// AddRules receives the caller's own array.
        /// </summary>
        public FontNamePresets.NamePreset WithRecords(FontNamePresets.mhi[] records)
        {
            FilterRule[] rules = records;
            AddRules(rules);
            return this;
        }

        public FontNamePresets.NamePreset WithIndex(int index)
        {
            // Builds one rule: a NodeGroup named by the key shared with requiredNames, holding
            // index in an IntCondition and no arguments. Every preset here that calls this passes
            // 0.
            FilterRule[] rules = new FilterRule[]{new NodeGroup(StringTable5.Lookup(-844210409), (XmlValueNode)new IntCondition(index), new FilterArgument[0])};
            AddRules(rules);
            return this;
        }

        public FontNamePresets.NamePreset Copy()
        {
            // Returns a separate NamePreset built from this one, whereas WithRecords and WithIndex
            // change and return this same object.
            return new FontNamePresets.NamePreset(this);
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override string[] GetRequiredNames()
        {
            // Returns the shared static array itself, so a write to any element would be seen
            // through every NamePreset.
            return requiredNames;
        }
    }

    public sealed partial class FormKind : NodeGroup, FontNamePresets.mhi, FilterRule, IDescribable
    {
        /// <summary>
        /// Shares its lookup key with LanguageDefault, ScriptDefault, UnicodePlatform and
        /// StyleRegular, so those five objects differ only in their kind class. Every non-empty
        /// preset uses it as its form record, except HeavyPreset.
        /// </summary>
        public static FontNamePresets.FormKind StandardForm = new FontNamePresets.FormKind(StringTable5.Lookup(-844767642));

        public static FontNamePresets.FormKind IntermediateForm = new FontNamePresets.FormKind(StringTable5.Lookup(-844211839));

        /// <summary>
        /// Used only by HeavyPreset.
        /// </summary>
        public static FontNamePresets.FormKind ExtendedForm = new FontNamePresets.FormKind(StringTable5.Lookup(-844211824));
    }

    public sealed partial class LanguageKind : NodeGroup, FontNamePresets.mhi, FilterRule, IDescribable
    {
        /// <summary>
        /// Shares its lookup key with ScriptLatin. The six language kinds and the six script kinds
        /// pair up key for key in declaration order.
        /// </summary>
        public static FontNamePresets.LanguageKind LanguageEnglish = new FontNamePresets.LanguageKind(StringTable5.Lookup(-844210565));

        public static FontNamePresets.LanguageKind LanguageSpanish = new FontNamePresets.LanguageKind(StringTable5.Lookup(-844210674));

        public static FontNamePresets.LanguageKind LanguageFrench = new FontNamePresets.LanguageKind(StringTable5.Lookup(-844210658));

        /// <summary>
        /// The language record of every non-empty preset.
        /// </summary>
        public static FontNamePresets.LanguageKind LanguageDefault = new FontNamePresets.LanguageKind(StringTable5.Lookup(-844767642));

        public static FontNamePresets.LanguageKind LanguageGerman = new FontNamePresets.LanguageKind(StringTable5.Lookup(-844210654));

        public static FontNamePresets.LanguageKind LanguageItalian = new FontNamePresets.LanguageKind(StringTable5.Lookup(-844210634));
    }

    public sealed partial class PlatformKind : NodeGroup, FontNamePresets.mhi, FilterRule, IDescribable
    {
        /// <summary>
        /// The platform record of every non-empty preset.
        /// </summary>
        public static FontNamePresets.PlatformKind UnicodePlatform = new FontNamePresets.PlatformKind(StringTable5.Lookup(-844767642));

        public static FontNamePresets.PlatformKind MacPlatform = new FontNamePresets.PlatformKind(StringTable5.Lookup(-844217189));
    }

    public sealed partial class ScriptKind : NodeGroup, FontNamePresets.mhi, FilterRule, IDescribable
    {
        /// <summary>
        /// Same lookup key as LanguageEnglish, so the kind class is all that tells this script
        /// record apart from that language record.
        /// </summary>
        public static FontNamePresets.ScriptKind ScriptLatin = new FontNamePresets.ScriptKind(StringTable5.Lookup(-844210565));

        public static FontNamePresets.ScriptKind ScriptGreek = new FontNamePresets.ScriptKind(StringTable5.Lookup(-844210674));

        public static FontNamePresets.ScriptKind ScriptCyrillic = new FontNamePresets.ScriptKind(StringTable5.Lookup(-844210658));

        /// <summary>
        /// The script record of every non-empty preset except the five from NarrowPreset to
        /// SerifPreset.
        /// </summary>
        public static FontNamePresets.ScriptKind ScriptDefault = new FontNamePresets.ScriptKind(StringTable5.Lookup(-844767642));

        public static FontNamePresets.ScriptKind ScriptAlternate = new FontNamePresets.ScriptKind(StringTable5.Lookup(-844210654));

        public static FontNamePresets.ScriptKind ScriptArabic = new FontNamePresets.ScriptKind(StringTable5.Lookup(-844210634));
    }

    public sealed partial class NameIdKind : NodeGroup, FontNamePresets.mhi, FilterRule, IDescribable
    {
        public static FontNamePresets.NameIdKind NameIdCopyright = new FontNamePresets.NameIdKind(StringTable5.Lookup(-844210452));

        /// <summary>
        /// Selected by SymbolPreset, DingbatPreset and HeavyPreset, and each of these also adds
        /// index 0.
        /// </summary>
        public static FontNamePresets.NameIdKind NameIdFamily = new FontNamePresets.NameIdKind(StringTable5.Lookup(-844210435));

        /// <summary>
        /// Selected by SubfamilyPreset and SuperscriptPreset.
        /// </summary>
        public static FontNamePresets.NameIdKind NameIdSubfamily = new FontNamePresets.NameIdKind(StringTable5.Lookup(-844210545));

        /// <summary>
        /// The name id of most presets. Only Subfamily, Condensed, Superscript, Symbol, Dingbat,
        /// Heavy and Heading choose another, and Empty and Fallback have no name-id record.
        /// </summary>
        public static FontNamePresets.NameIdKind NameIdFullName = new FontNamePresets.NameIdKind(StringTable5.Lookup(-844210543));

        /// <summary>
        /// Selected only by CondensedPreset.
        /// </summary>
        public static FontNamePresets.NameIdKind NameIdVersion = new FontNamePresets.NameIdKind(StringTable5.Lookup(-844210523));

        /// <summary>
        /// Selected only by HeadingPreset.
        /// </summary>
        public static FontNamePresets.NameIdKind NameIdTrademark = new FontNamePresets.NameIdKind(StringTable5.Lookup(-844210507));

        public static FontNamePresets.NameIdKind NameIdManufacturer = new FontNamePresets.NameIdKind(StringTable5.Lookup(-844210366));
    }

    public sealed partial class StyleKind : NodeGroup, FontNamePresets.mhi, FilterRule, IDescribable
    {
        /// <summary>
        /// The style record of every non-empty preset.
        /// </summary>
        public static FontNamePresets.StyleKind StyleRegular = new FontNamePresets.StyleKind(StringTable5.Lookup(-844767642));

        public static FontNamePresets.StyleKind StyleBold = new FontNamePresets.StyleKind(StringTable5.Lookup(-844211793));
    }
}
