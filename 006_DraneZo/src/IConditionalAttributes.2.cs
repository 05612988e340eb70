/*
 * COM-visible interface with three read-only uvk properties, script-named requiredFeatures,
 * requiredExtensions and systemLanguage, the names of SVG's conditional processing attributes.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [AccessHint]
    [Stable]
    [ComInterfaceTypeAttribute(ComponentPriority.InterfaceIsIInspectable)]
    internal interface IConditionalAttributes
    {
        [ScriptName("requiredFeatures")]
        uvk RequiredFeatures
        {
            get;
        }
        [ScriptName("requiredExtensions")]
        uvk RequiredExtensions
        {
            get;
        }
        [ScriptName("systemLanguage")]
        uvk SystemLanguage
        {
            get;
        }
    }
