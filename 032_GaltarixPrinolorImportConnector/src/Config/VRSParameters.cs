
/*
 * Holds one set of image-cleanup and file-output settings as plain properties, with attributes
 * describing each one. The attributes give a display category, a description string, a parameter
 * name with a default and, for integers, a minimum and maximum. Some properties also carry
 * conditions that tie them to the value of another setting. Each property only reads or writes its
 * own private field, and the setters store values without checking ranges or conditions.
 * Attributes are only metadata, so whatever code reads them decides how defaults, ranges and
 * conditions are applied. Field initializers repeat the non-zero defaults, so a new instance
 * starts with those values.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{

    /// <summary>
    /// Conditions name other settings by their parameter string, and ColorMode is the setting most
    /// of them test. With the default BlackAndWhite, the black-and-white settings' ColorMode
    /// conditions hold, and the gray and color ones do not. Renaming a parameter means updating
    /// every condition string that names it, or the link is lost silently.
    /// </summary>
    public class VRSParameters
    {
        /// <summary>
        /// The NEQ condition holds for every ColorMode except Color, so automatic brightness is
        /// offered for BlackAndWhite and GrayScale. BWBrightness and GrayContrast both require this
        /// setting to be false, so turning it on takes away their manual values.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterAutoBrigthtness")]
        [VRSParameter("AutoBrightness", Default = false)]
        [VRSCondition("ColorMode", VRSPropertyOperator.NEQ, VRSColorMode.Color)]
        public bool AutoBrightness
        {
            get { return autoBrightness; }

            set { autoBrightness = value; }
        }


        /// <summary>
        /// Two other settings depend on this one by the string "AutoCrop": SkipAutoCropOfEmailBody,
        /// and EdgeCleanup together with its other conditions.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterAutoCrop")]
        [VRSParameter("AutoCrop", Default = false)]
        public bool AutoCrop
        {
            get { return autoCrop; }

            set { autoCrop = value; }
        }


        /// <summary>
        /// Only meaningful when AutoCrop is true; the condition compares against the boolean true,
        /// not a string.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterSkipAutoCropOfEmailBody")]
        [VRSParameter("SkipAutoCropOfEmailBody", Default = false)]
        [VRSCondition("AutoCrop", VRSPropertyOperator.EQU, true)]
        public bool SkipAutoCropOfEmailBody
        {
            get { return skipAutoCropOfEmailBody; }

            set { skipAutoCropOfEmailBody = value; }
        }


        /// <summary>
        /// Referenced by EdgeCleanup's conditions; it has no condition of its own, so it is offered
        /// in every color mode.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterAutoDeskew")]
        [VRSParameter("AutoDeskew", Default = false)]
        public bool AutoDeskew
        {
            get { return autoDeskew; }

            set { autoDeskew = value; }
        }


        /// <summary>
        /// Carries three conditions. For example, with AutoDeskew true, AutoCrop true and ColorMode
        /// GrayScale, the first two hold but the third fails, because it requires BlackAndWhite.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterEdgeCleanup")]
        [VRSParameter("EdgeCleanup", Default = false)]
        [VRSCondition("AutoDeskew", VRSPropertyOperator.EQU, true)]
        [VRSCondition("AutoCrop", VRSPropertyOperator.EQU, true)]
        [VRSCondition("ColorMode", VRSPropertyOperator.EQU, VRSColorMode.BlackAndWhite)]
        public bool EdgeCleanup
        {
            get { return edgeCleanup; }

            set { edgeCleanup = value; }
        }


        /// <summary>
        /// Has no condition, so it applies in every color mode regardless of other settings.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterAutoOrientation")]
        [VRSParameter("AutoOrientation", Default = false)]
        public bool AutoOrientation
        {
            get { return autoOrientation; }

            set { autoOrientation = value; }
        }


        /// <summary>
        /// Splits the black-and-white settings into two groups. When true, AdvancedClarityPerf,
        /// IntelligentContrastPerf, AnalyzeColor and IgnorePictures have their AdvancedClarity
        /// condition met. When false, BWContrast and BWBrightness do instead. Its own condition
        /// requires BlackAndWhite, so the true branch is reachable only in that mode.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterAdvancedClarity")]
        [VRSParameter("AdvancedClarity", Default = false)]
        [VRSCondition("ColorMode", VRSPropertyOperator.EQU, VRSColorMode.BlackAndWhite)]
        public bool AdvancedClarity
        {
            get { return advancedClarity; }

            set { advancedClarity = value; }
        }


        /// <summary>
        /// Declared range is 1 to 5 with default 2, and the field initializer is also 2. The setter
        /// does not clamp, so a value such as 0 or 9 is stored as given.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterAdvancedClarityPerf")]
        [VRSParameter("AdvancedClarityPerf", Default = 2, MinValue = 1, MaxValue = 5)]
        [VRSCondition("ColorMode", VRSPropertyOperator.EQU, VRSColorMode.BlackAndWhite)]
        [VRSCondition("AdvancedClarity", VRSPropertyOperator.EQU, true)]
        public int AdvancedClarityPerf
        {
            get { return advancedClarityPerf; }

            set { advancedClarityPerf = value; }
        }


        /// <summary>
        /// Shares AdvancedClarityPerf's two conditions but defaults to 3, which is repeated in the
        /// field initializer. The range 1 to 5 is declared only in the attribute.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterIntelligentContrastPerf")]
        [VRSParameter("IntelligentContrastPerf", Default = 3, MinValue = 1, MaxValue = 5)]
        [VRSCondition("ColorMode", VRSPropertyOperator.EQU, VRSColorMode.BlackAndWhite)]
        [VRSCondition("AdvancedClarity", VRSPropertyOperator.EQU, true)]
        public int IntelligentContrastPerf
        {
            get { return intelligentContrastPerf; }

            set { intelligentContrastPerf = value; }
        }


        /// <summary>
        /// Conditioned only on AdvancedClarity being true. Because AdvancedClarity itself requires
        /// BlackAndWhite, this setting also depends on ColorMode, one level removed.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterAnalyzeColor")]
        [VRSParameter("AnalyzeColor", Default = false)]
        [VRSCondition("AdvancedClarity", VRSPropertyOperator.EQU, true)]
        public bool AnalyzeColor
        {
            get { return analyzeColor; }

            set { analyzeColor = value; }
        }


        /// <summary>
        /// Declared default is White, but the backing field has no initializer. A new instance
        /// therefore starts at the enum's zero-valued member, which matches White only if the enum
        /// defines it that way.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterBlackBG")]
        [VRSParameter("BlackBG", Default = VRSBackgroundColor.White)]
        public VRSBackgroundColor BlackBG
        {
            get { return blackBG; }

            set { blackBG = value; }
        }


        /// <summary>
        /// Enables the two settings that follow, BlnkPgCtntSensitivity and IgnoreHoles; both test
        /// this value for true.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterBlnkPgDeletion")]
        [VRSParameter("BlnkPgDeletion", Default = false)]
        public bool BlnkPgDeletion
        {
            get { return blnkPgDeletion; }

            set { blnkPgDeletion = value; }
        }


        /// <summary>
        /// Uses the 0 to 255 range with a midpoint default of 128, like most integer settings here.
        /// Its field initializer repeats the 128.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterBlnkPgCtntSensitivity")]
        [VRSParameter("BlnkPgCtntSensitivity", Default = 128, MinValue = 0, MaxValue = 255)]
        [VRSCondition("BlnkPgDeletion", VRSPropertyOperator.EQU, true)]
        public int BlnkPgCtntSensitivity
        {
            get { return blnkPgCtntSensitivity; }

            set { blnkPgCtntSensitivity = value; }
        }


        /// <summary>
        /// Applies only with blank-page deletion on, sharing BlnkPgCtntSensitivity's condition.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterIgnoreHoles")]
        [VRSParameter("IgnoreHoles", Default = false)]
        [VRSCondition("BlnkPgDeletion", VRSPropertyOperator.EQU, true)]
        public bool IgnoreHoles
        {
            get { return ignoreHoles; }

            set { ignoreHoles = value; }
        }


        /// <summary>
        /// Requires BlackAndWhite and AdvancedClarity false, the opposite AdvancedClarity branch
        /// from AdvancedClarityPerf.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterBWContrast")]
        [VRSParameter("BWContrast", Default = 128, MinValue = 0, MaxValue = 255)]
        [VRSCondition("ColorMode", VRSPropertyOperator.EQU, VRSColorMode.BlackAndWhite)]
        [VRSCondition("AdvancedClarity", VRSPropertyOperator.EQU, false)]
        public int BWContrast
        {
            get { return bWContrast; }

            set { bWContrast = value; }
        }


        /// <summary>
        /// Three conditions, one more than BWContrast. With BlackAndWhite, AdvancedClarity false
        /// and AutoBrightness true, the first two hold but the AutoBrightness condition fails.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterBWBrightness")]
        [VRSParameter("BWBrightness", Default = 128, MinValue = 0, MaxValue = 255)]
        [VRSCondition("ColorMode", VRSPropertyOperator.EQU, VRSColorMode.BlackAndWhite)]
        [VRSCondition("AutoBrightness", VRSPropertyOperator.EQU, false)]
        [VRSCondition("AdvancedClarity", VRSPropertyOperator.EQU, false)]
        public int BWBrightness
        {
            get { return bWBrightness; }

            set { bWBrightness = value; }
        }


        /// <summary>
        /// No condition, so it applies in every color mode.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterEdgeAggr")]
        [VRSParameter("EdgeAggr", Default = 128, MinValue = 0, MaxValue = 255)]
        public int EdgeAggr
        {
            get { return edgeAggr; }

            set { edgeAggr = value; }
        }


        /// <summary>
        /// Only for GrayScale; GrayBrightness shares this single condition.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterGrayGamma")]
        [VRSParameter("GrayGamma", Default = 128, MinValue = 0, MaxValue = 255)]
        [VRSCondition("ColorMode", VRSPropertyOperator.EQU, VRSColorMode.GrayScale)]
        public int GrayGamma
        {
            get { return grayGamma; }

            set { grayGamma = value; }
        }


        /// <summary>
        /// Gates DespeckleHeight and DespeckleWidth. Its own BlackAndWhite condition makes those
        /// two indirectly black-and-white only.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterDespeckleEnable")]
        [VRSParameter("DespeckleEnable", Default = false)]
        [VRSCondition("ColorMode", VRSPropertyOperator.EQU, VRSColorMode.BlackAndWhite)]
        public bool DespeckleEnable
        {
            get { return despeckleEnable; }

            set { despeckleEnable = value; }
        }


        /// <summary>
        /// Range 0 to 75 with default 0. The field needs no initializer because 0 is already an
        /// int's default.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterDespeckleHeight")]
        [VRSParameter("DespeckleHeight", Default = 0, MinValue = 0, MaxValue = 75)]
        [VRSCondition("DespeckleEnable", VRSPropertyOperator.EQU, true)]
        public int DespeckleHeight
        {
            get { return despeckleHeight; }

            set { despeckleHeight = value; }
        }


        /// <summary>
        /// Mirrors DespeckleHeight: the same range, default and condition.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterDespeckleWidth")]
        [VRSParameter("DespeckleWidth", Default = 0, MinValue = 0, MaxValue = 75)]
        [VRSCondition("DespeckleEnable", VRSPropertyOperator.EQU, true)]
        public int DespeckleWidth
        {
            get { return despeckleWidth; }

            set { despeckleWidth = value; }
        }


        /// <summary>
        /// Needs only GrayScale, unlike GrayContrast, which also needs AutoBrightness false. So in
        /// GrayScale with AutoBrightness on, this setting applies and GrayContrast does not.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterGrayBrightness")]
        [VRSParameter("GrayBrightness", Default = 128, MinValue = 0, MaxValue = 255)]
        [VRSCondition("ColorMode", VRSPropertyOperator.EQU, VRSColorMode.GrayScale)]
        public int GrayBrightness
        {
            get { return grayBrightness; }

            set { grayBrightness = value; }
        }


        /// <summary>
        /// Both conditions must be considered. In GrayScale with AutoBrightness false, both hold.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterGrayContrast")]
        [VRSParameter("GrayContrast", Default = 128, MinValue = 0, MaxValue = 255)]
        [VRSCondition("ColorMode", VRSPropertyOperator.EQU, VRSColorMode.GrayScale)]
        [VRSCondition("AutoBrightness", VRSPropertyOperator.EQU, false)]
        public int GrayContrast
        {
            get { return grayContrast; }

            set { grayContrast = value; }
        }


        /// <summary>
        /// Belongs to the AdvancedClarity-true group, alongside AdvancedClarityPerf and
        /// IntelligentContrastPerf.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterIgnorePictures")]
        [VRSParameter("IgnorePictures", Default = false)]
        [VRSCondition("ColorMode", VRSPropertyOperator.EQU, VRSColorMode.BlackAndWhite)]
        [VRSCondition("AdvancedClarity", VRSPropertyOperator.EQU, true)]
        public bool IgnorePictures
        {
            get { return ignorePictures; }

            set { ignorePictures = value; }
        }


        /// <summary>
        /// Placed in its own category string, separate from the General settings. It gates
        /// BOORTrapThreshold.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryBOOR")]
        [System.ComponentModel.Description("VRSParameterBOORTrapEnable")]
        [VRSParameter("BOORTrapEnable", Default = false)]
        public bool BOORTrapEnable
        {
            get { return bOORTrapEnable; }

            set { bOORTrapEnable = value; }
        }


        /// <summary>
        /// Its range tops out at 128 rather than 255, and it defaults to 0, so the field has no
        /// initializer.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryBOOR")]
        [System.ComponentModel.Description("VRSParameterBOORTrapThreshold")]
        [VRSParameter("BOORTrapThreshold", Default = 0, MinValue = 0, MaxValue = 128)]
        [VRSCondition("BOORTrapEnable", VRSPropertyOperator.EQU, true)]
        public int BOORTrapThreshold
        {
            get { return bOORTrapThreshold; }

            set { bOORTrapThreshold = value; }
        }


        /// <summary>
        /// Gates three settings directly: ColorContentAggr, DropBGColorForBitonalFG and
        /// ColorSmallObject. It has no ColorMode condition itself.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryColor")]
        [System.ComponentModel.Description("VRSParameterColorDetect")]
        [VRSParameter("ColorDetect", Default = false)]
        public bool ColorDetect
        {
            get { return colorDetect; }

            set { colorDetect = value; }
        }


        [System.ComponentModel.Category("VRSParameterCategoryColor")]
        [System.ComponentModel.Description("VRSParameterColorContentAggr")]
        [VRSParameter("ColorContentAggr", Default = 128, MinValue = 0, MaxValue = 255)]
        [VRSCondition("ColorDetect", VRSPropertyOperator.EQU, true)]
        public int ColorContentAggr
        {
            get { return colorContentAggr; }

            set { colorContentAggr = value; }
        }


        /// <summary>
        /// ColorBrightness and ColorContrast apply only when ColorMode is Color, the same mode
        /// where AutoBrightness is not offered.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryColor")]
        [System.ComponentModel.Description("VRSParameterColorBrightness")]
        [VRSParameter("ColorBrightness", Default = 128, MinValue = 0, MaxValue = 255)]
        [VRSCondition("ColorMode", VRSPropertyOperator.EQU, VRSColorMode.Color)]
        public int ColorBrightness
        {
            get { return colorBrightness; }

            set { colorBrightness = value; }
        }


        [System.ComponentModel.Category("VRSParameterCategoryColor")]
        [System.ComponentModel.Description("VRSParameterColorContrast")]
        [VRSParameter("ColorContrast", Default = 128, MinValue = 0, MaxValue = 255)]
        [VRSCondition("ColorMode", VRSPropertyOperator.EQU, VRSColorMode.Color)]
        public int ColorContrast
        {
            get { return colorContrast; }

            set { colorContrast = value; }
        }


        /// <summary>
        /// Uses NEQ GrayScale, so it applies in both Color and BlackAndWhite, unlike
        /// ColorBrightness and ColorContrast.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryColor")]
        [System.ComponentModel.Description("VRSParameterColorGamma")]
        [VRSParameter("ColorGamma", Default = 128, MinValue = 0, MaxValue = 255)]
        [VRSCondition("ColorMode", VRSPropertyOperator.NEQ, VRSColorMode.GrayScale)]
        public int ColorGamma
        {
            get { return colorGamma; }

            set { colorGamma = value; }
        }


        [System.ComponentModel.Category("VRSParameterCategoryColor")]
        [System.ComponentModel.Description("VRSParameterDropBGColorForBitonalFG")]
        [VRSParameter("DropBGColorForBitonalFG", Default = false)]
        [VRSCondition("ColorDetect", VRSPropertyOperator.EQU, true)]
        public bool DropBGColorForBitonalFG
        {
            get { return dropBGColorForBitonalFG; }

            set { dropBGColorForBitonalFG = value; }
        }


        /// <summary>
        /// Has no condition, so it is always editable. Its default, BlackAndWhite, is set
        /// explicitly on the field, because other settings test it in their conditions.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryColor")]
        [System.ComponentModel.Description("VRSParameterColorMode")]
        [VRSParameter("ColorMode", Default = VRSColorMode.BlackAndWhite)]
        public VRSColorMode ColorMode
        {
            get { return colorMode; }

            set { colorMode = value; }
        }


        /// <summary>
        /// Range 0 to 100 with default 0. It has no condition, so it is offered whatever ColorMode
        /// is.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryColor")]
        [System.ComponentModel.Description("VRSParameterCompressionQuality")]
        [VRSParameter("CompressionQuality", Default = 0, MinValue = 0, MaxValue = 100)]
        public int CompressionQuality
        {
            get { return compressionQuality; }

            set { compressionQuality = value; }
        }


        /// <summary>
        /// The middle link of a two-level chain: ColorSmallObjectAggr depends on this setting,
        /// which in turn depends on ColorDetect.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryColor")]
        [System.ComponentModel.Description("VRSParameterColorSmallObject")]
        [VRSParameter("ColorSmallObject", Default = false)]
        [VRSCondition("ColorDetect", VRSPropertyOperator.EQU, true)]
        public bool ColorSmallObject
        {
            get { return colorSmallObject; }

            set { colorSmallObject = value; }
        }


        [System.ComponentModel.Category("VRSParameterCategoryColor")]
        [System.ComponentModel.Description("VRSParameterColorSmallObjectAggr")]
        [VRSParameter("ColorSmallObjectAggr", Default = 128, MinValue = 0, MaxValue = 255)]
        [VRSCondition("ColorSmallObject", VRSPropertyOperator.EQU, true)]
        public int ColorSmallObjectAggr
        {
            get { return colorSmallObjectAggr; }

            set { colorSmallObjectAggr = value; }
        }


        /// <summary>
        /// Gates only FilterAlg.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterFilterEnable")]
        [VRSParameter("FilterEnable", Default = false)]
        public bool FilterEnable
        {
            get { return filterEnable; }

            set { filterEnable = value; }
        }


        /// <summary>
        /// Declared default is None, but the field has no initializer, so it starts at the enum's
        /// zero-valued member.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterFilterAlg")]
        [VRSParameter("FilterAlg", Default = VRSFilter.None)]
        [VRSCondition("FilterEnable", VRSPropertyOperator.EQU, true)]
        public VRSFilter FilterAlg
        {
            get { return filterAlg; }

            set { filterAlg = value; }
        }


        /// <summary>
        /// No condition.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterFillHoles")]
        [VRSParameter("FillHoles", Default = false)]
        public bool FillHoles
        {
            get { return fillHoles; }

            set { fillHoles = value; }
        }


        /// <summary>
        /// Gates BGSmoothingAggr and BGSmoothingColor, which both test it for true.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterBGSmoothing")]
        [VRSParameter("BGSmoothing", Default = false)]
        public bool BGSmoothing
        {
            get { return bGSmoothing; }

            set { bGSmoothing = value; }
        }


        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterBGSmoothingAggr")]
        [VRSParameter("BGSmoothingAggr", Default = 128, MinValue = 0, MaxValue = 255)]
        [VRSCondition("BGSmoothing", VRSPropertyOperator.EQU, true)]
        public int BGSmoothingAggr
        {
            get { return bGSmoothingAggr; }

            set { bGSmoothingAggr = value; }
        }


        /// <summary>
        /// Default Automatic is repeated in the field initializer, so a new instance matches the
        /// declared default without relying on the enum's zero member.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryGeneral")]
        [System.ComponentModel.Description("VRSParameterBGSmoothingColor")]
        [VRSParameter("BGSmoothingColor", Default = VRSBackgroundSmoothingColor.Automatic)]
        [VRSCondition("BGSmoothing", VRSPropertyOperator.EQU, true)]
        public VRSBackgroundSmoothingColor BGSmoothingColor
        {
            get { return bGSmoothingColor; }

            set { bGSmoothingColor = value; }
        }


        /// <summary>
        /// Marked Local, unlike every setting above. It defaults to true, and the field initializer
        /// is needed because a bool field would otherwise start false.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryFile")]
        [System.ComponentModel.Description("VRSParameterRetainFileFormat")]
        [VRSParameter("RetainFileFormat", Default = true, Local = true)]
        public bool RetainFileFormat
        {
            get { return retainFileFormat; }

            set { retainFileFormat = value; }
        }


        /// <summary>
        /// Applies only when RetainFileFormat is false. Given RetainFileFormat's default of true, a
        /// new instance leaves this setting inactive.
        /// </summary>
        [System.ComponentModel.Category("VRSParameterCategoryFile")]
        [System.ComponentModel.Description("VRSParameterNewFileFormant")]
        [VRSParameter("NewFileFormat", Default = VRSFileFormat.Tif, Local = true)]
        [VRSCondition("RetainFileFormat", VRSPropertyOperator.EQU, false)]
        public VRSFileFormat NewFileFormat
        {
            get { return newFileFormat; }

            set { newFileFormat = value; }
        }


        /// <summary>
        /// Each backing field below keeps its value only while the matching property's attribute
        /// default agrees with it. When changing a Default in an attribute, change the initializer
        /// here too, or add one if the new value is not the type's zero value.
        /// </summary>
        private bool autoBrightness;

        private bool autoCrop;

        private bool skipAutoCropOfEmailBody;

        private bool autoDeskew;

        private bool edgeCleanup;

        private bool autoOrientation;

        private bool advancedClarity;

        /// <summary>
        /// Initialized to 2 to match AdvancedClarityPerf's declared default; the default int of 0
        /// would sit outside its 1 to 5 range.
        /// </summary>
        private int advancedClarityPerf = 2;

        private int intelligentContrastPerf = 3;

        private bool analyzeColor;

        /// <summary>
        /// No initializer, so this field starts at the enum's zero-valued member rather than being
        /// set explicitly to the declared White.
        /// </summary>
        private VRSBackgroundColor blackBG;

        private bool blnkPgDeletion;

        private int blnkPgCtntSensitivity = 128;

        private bool ignoreHoles;

        private int bWContrast = 128;

        private int bWBrightness = 128;

        private int edgeAggr = 128;

        private int grayGamma = 128;

        private bool despeckleEnable;

        private int despeckleHeight;

        private int despeckleWidth;

        private int grayBrightness = 128;

        private int grayContrast = 128;

        private bool ignorePictures;

        private bool bOORTrapEnable;

        private int bOORTrapThreshold;

        private bool colorDetect;

        private int colorContentAggr = 128;

        private int colorBrightness = 128;

        private int colorContrast = 128;

        private int colorGamma = 128;

        private bool dropBGColorForBitonalFG;

        private int compressionQuality;

        /// <summary>
        /// Explicitly BlackAndWhite, matching ColorMode's declared default.
        /// </summary>
        private VRSColorMode colorMode = VRSColorMode.BlackAndWhite;

        private bool colorSmallObject;

        private int colorSmallObjectAggr = 128;

        private bool filterEnable;

        /// <summary>
        /// No initializer; it starts at the enum's zero-valued member, while the declared default
        /// is None.
        /// </summary>
        private VRSFilter filterAlg;

        private bool fillHoles;

        private bool bGSmoothing;

        private int bGSmoothingAggr = 128;

        private VRSBackgroundSmoothingColor bGSmoothingColor = VRSBackgroundSmoothingColor.Automatic;

        /// <summary>
        /// True, matching RetainFileFormat's declared default, which keeps NewFileFormat's
        /// condition unmet on a new instance.
        /// </summary>
        private bool retainFileFormat = true;

        /// <summary>
        /// No initializer, so this field starts at the enum's zero-valued member; the declared
        /// default is Tif.
        /// </summary>
        private VRSFileFormat newFileFormat;

    }

}
