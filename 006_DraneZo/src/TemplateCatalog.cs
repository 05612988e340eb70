/*
 * Builds the default FormatTemplate from one name plus two option pairs, then freezes it.
 */
using System;

internal sealed partial class TemplateCatalog : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2, IComparable
{
    public sealed partial class FormatTemplate : CodeEnumBase
    {
        #region Methods
        /// <summary>
        /// Constructs with false, sets both option entries in a single SetOptions call, and freezes
        /// only after the options are in place.
        /// </summary>
        private static TemplateCatalog.FormatTemplate CreateDefault()
        {
            var localVar_template = new TemplateCatalog.FormatTemplate("InterpolationMethod_Ext", false);
            localVar_template.SetOptions(new CommandOption[] { new OptionEntry("Interpolation-Ext", new OptionValue("Interpolation_Method_Ext")), new OptionEntry("Biquadratic-filter", new OptionValue("BiquadraticFilter")) });
            localVar_template.Freeze();
            return localVar_template;
        }
        #endregion
    }
}
