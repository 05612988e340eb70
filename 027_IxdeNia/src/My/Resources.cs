// The VB "My.Resources" members the decompiled form calls: the dialog's icon, embedded as a PNG
// (Resources/EvlavelCircle32.png) and loaded once.
using System.Drawing;

namespace IxdeNia.My.Resources
{
    internal static class Resources
    {
        private static Bitmap moEvlavelCircle32;

        internal static Bitmap EvlavelCircle32
        {
            get
            {
                if (moEvlavelCircle32 == null)
                {
                    using (var oStream = typeof(Resources).Assembly.GetManifestResourceStream("IxdeNia.Resources.EvlavelCircle32.png"))
                        moEvlavelCircle32 = new Bitmap(Image.FromStream(oStream));
                }
                return moEvlavelCircle32;
            }
        }
    }
}
