/*
 * An SVG rect node whose x and y default to "0" and whose Path property returns a GraphicsPath.
 * Each constructor creates a new empty path, and this class adds no figures to it.
 */
using System.Collections;
using System.Drawing.Drawing2D;
using Aspose.Cells.Svg.Model;

namespace Aspose.Cells.Svg
{
    class SvgRect : SvgNode
    {
        private GraphicsPath path;

        public SvgRect() : base()
        {
            InitShema();
            this.path = new GraphicsPath();
        }

        /// <summary>
        /// Sets name, parent and properties before registering the defaults; the parameterless
        /// constructor registers defaults without setting these.
        /// </summary>
        public SvgRect(string nodeName, Hashtable properties, SvgNode svgParent) : base()
        {
            this.SvgName = nodeName;
            this.ParentNode = svgParent;
            this.Properties = properties;
            this.path = new GraphicsPath();
            InitShema();
        }

        public SvgRect(string nodeName, string svgQualifiedNodeName, Hashtable properties, SvgNode svgParent) : base()
        {
            this.SvgQualifiedName = svgQualifiedNodeName;
            this.SvgName = nodeName;
            this.ParentNode = svgParent;
            this.Properties = properties;
            this.path = new GraphicsPath();
            InitShema();
        }

        private void InitShema()
        {
            this.DefaultProperties.Add("x", "0");
            this.DefaultProperties.Add("y", "0");
        }

        /// <summary>
        /// Gets the svg element display path.
        /// </summary>
        public override GraphicsPath Path
        {
            get
            {
                // Returns the same instance on every read, so figures a caller adds stay in this
                // node's path.
                return this.path;
            }
        }
    }
}
