/*
 * Returns one shared save-options object for every split part and needs no clean-up afterwards.
 * GetSaveOptions ignores the part it is given. Finish does nothing.
 */
using Aspose.Cells.Rendering;
using Aspose.Cells.Drawing.Charts;
using Cl = Aspose.Cells.Mathematical;
using Aspose.Cells.Utility;
using Aspose.Cells.Shapes;
using Aspose.Cells.Xml;
using Aspose.Cells.GraphicsPath;
using Aspose.Cells.Rendering.Profile;
using Aspose.Cells.Printing;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Rendering.MergedAreaCaching;

namespace Aspose.Cells.LowCode
{
    internal class LowCodeSaveOptionsProviderUnique : AbstractLowCodeSaveOptionsProvider
    {
        private readonly LowCodeSaveOptions mTemplate;
        internal LowCodeSaveOptionsProviderUnique(LowCodeSaveOptions saveOptions)
        {
            this.mTemplate = saveOptions;
        }
        /// <summary>
        /// Every call returns the same instance, so settings changed by one caller are seen by all
        /// later parts.
        /// </summary>
        public override LowCodeSaveOptions GetSaveOptions(SplitPartInfo part)
        {
            return this.mTemplate;
        }

        public override void Finish(LowCodeSaveOptions part)
        {
        }
    }
}
