/*
 * Hands out one set of load options per input file path, in array order. MoveNext steps through
 * the paths. Each read of Current builds a new LowCodeLoadOptions that points at the current path
 * and has stream input switched off. When a template was supplied, the new object starts from a
 * copy of the template's settings; otherwise it starts from defaults.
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
using Aspose.Cells.Tables;

namespace Aspose.Cells.LowCode
{
    internal class LowCodeLoadOptionsProviderOfFiles : AbstractLowCodeLoadOptionsProvider
    {
        internal readonly string[] mFiles;
        private readonly LowCodeLoadOptions mTemplate;
        public LowCodeLoadOptionsProviderOfFiles(string[] files)
        {
            this.mFiles = files;
            this.mTemplate = null;
        }
        public LowCodeLoadOptionsProviderOfFiles(string[] files, LowCodeLoadOptions loadOptionsTemplate)
        {
            this.mFiles = files;
            this.mTemplate = loadOptionsTemplate;
        }
        /// <summary>
        /// Starts before the first path, so the first MoveNext lands on index 0; with two files
        /// MoveNext returns true, true, then false.
        /// </summary>
        int mIndex = -1;
        public override bool MoveNext()
        {
           mIndex++;
            return mIndex < this.mFiles.Length;
        }
        public override LowCodeLoadOptions Current 
        { 
            get
            {
                // A new object is built on every read, so the path assignment below never touches
                // the template, and reading Current twice gives two separate instances.
                LowCodeLoadOptions ret;
                if (this.mTemplate == null)
                {
                    ret = new LowCodeLoadOptions();
                }
                else
                {
                    ret = this.mTemplate.CreateInstance();
                    ret.Copy(this.mTemplate);
                }
                // Only valid after MoveNext has returned true; before that the index is -1.
                ret.mInputFile = this.mFiles[this.mIndex];
                ret.mUseStream = false;
                return ret;
            } 
        }
    }
}
