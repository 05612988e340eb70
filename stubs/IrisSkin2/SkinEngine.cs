// Stand-in for the commercial WinForms skin library "IrisSkin" (not served). A skin engine draws
// every form of the program in the look of a skin file; this plain stand-in keeps the settings
// and draws nothing, so the forms keep their own look.
using System.ComponentModel;
using System.Drawing;

namespace Sunisoft.IrisSkin
{
    public class SkinEngine : Component
    {
        public bool __DrawButtonFocusRectangle { get; set; }
        public Color DisabledButtonTextColor { get; set; }
        public Color DisabledMenuFontColor { get; set; }
        public Color InactiveCaptionColor { get; set; }
        public string SerialNumber { get; set; }
        /// <summary>The skin file (.ssk); kept, not applied.</summary>
        public string SkinFile { get; set; }
    }
}
