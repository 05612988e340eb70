/*
 * Stores display settings for a document: a viewport node, a zoom value set to 0 by the
 * constructor, and header, footer and caption strings that start empty. The default width and
 * height are static, start at 500 and are shared by every instance, so setting them affects all
 * documents. Every setter stores its value without checks, so null strings can replace the empty
 * defaults.
 */
namespace Aspose.Cells
{
    internal sealed class ParsedDocument
    {
        private StyledNode viewport;

        private int zoom;

        private static float defaultWidth = 500f;

        private static float defaultHeight = 500f;

        private string headerText = string.Empty;

        private string footerText = string.Empty;

        private string captionText = string.Empty;

        public ParsedDocument()
        {
            // Goes through SetZoom, so the zoom reads 0 until a later SetZoom call.
            this.SetZoom((int)0);
        }

        internal StyledNode GetViewport()
        {
            return this.viewport;
        }

        internal void SetViewport(StyledNode value)
        {
            this.viewport = value;
        }

        public int GetZoom()
        {
            return this.zoom;
        }

        public void SetZoom(int value)
        {
            this.zoom = value;
        }

        public static float GetDefaultWidth()
        {
            return ParsedDocument.defaultWidth;
        }

        public static void SetDefaultWidth(float value)
        {
            ParsedDocument.defaultWidth = value;
        }

        public static float GetDefaultHeight()
        {
            return ParsedDocument.defaultHeight;
        }

        public static void SetDefaultHeight(float value)
        {
            ParsedDocument.defaultHeight = value;
        }

        public string GetHeaderText()
        {
            return this.headerText;
        }

        public void SetHeaderText(string value)
        {
            this.headerText = value;
        }

        public string GetFooterText()
        {
            return this.footerText;
        }

        public void SetFooterText(string value)
        {
            this.footerText = value;
        }

        public string GetCaptionText()
        {
            return this.captionText;
        }

        public void SetCaptionText(string value)
        {
            this.captionText = value;
        }
    }
}
