using System.Drawing;
using DraneZo.Text;
using SysContext = System.Windows.Media;
namespace DraneZo.Facades
{
    /// <summary>
    /// Provides information about stamp
    /// </summary>
    public sealed class StampInfo
    {
        private int stampId;
        private int indexOnPage;
        
        private StampType stampType;
        private Rectangle rectangle;
        private System.Drawing.Image image;
        private XForm form;
        private bool visible;

        /// <summary>
        /// Image-stamp form: Form stays null, so Text returns an empty string.
        /// </summary>
        internal StampInfo(int id, StampType type, int indexOnPage, Rectangle rect, System.Drawing.Image image, bool isVisible)
        {
            this.stampId = id;
            this.stampType = type;
            this.indexOnPage = indexOnPage;
            this.rectangle = rect;            
            this.image = image;
            this.visible = isVisible;
        }

        /// <summary>
        /// Form-stamp form: Image stays null.
        /// </summary>
        internal StampInfo(int id, StampType type, int indexOnPage, Rectangle rect, XForm form, bool isVisible)
        {
            this.stampId = id;
            this.stampType = type;
            this.indexOnPage = indexOnPage;
            this.rectangle = rect;                        
            this.form = form;
            this.visible = isVisible;
        }

        /// <summary>
        /// Gets stamp id
        /// </summary>
        public int StampId
        {
            get
            {
                return stampId;
            }            
        }
             
        /// <summary>
        /// Gets index of stamp on page
        /// </summary>
        public int IndexOnPage
        {
            get 
            {
                return indexOnPage;
            }            
        }
        /// <summary>
        /// Gets type of stamp (Text or Image)
        /// </summary>
        public StampType StampType
        {
            get
            {
                return stampType;
            }            
        }
        /// <summary>
        /// Gets stamp coordinates
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                return rectangle;
            }            
        }
        /// <summary>
        /// Gets Image if it is image stamp, otherwise gets null
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                return image;
            }            
        }
        /// <summary>
        /// Gets XForm object of stamp
        /// </summary>
        public XForm Form
        {
            get
            {
                return form;
            }                
        }
        /// <summary>
        /// Gets content string of stamp
        /// </summary>
        public string Text
        {
            get
            {
                // Text is extracted anew on every read by visiting the form with a TextAbsorber.
                // Nothing is cached, so repeated reads repeat the work.
                if (this.Form != null)
                {
                    DraneZo.Text.TextAbsorber ta = new DraneZo.Text.TextAbsorber();
                    ta.Visit(this.Form);
                    return ta.Text;
                }
                // Without a form the result is an empty string, never null.
                return string.Empty;
            }
        }
        /// <summary>
        /// Gets flag that  indicates that stamp is visible
        /// </summary>
        public bool Visible
        {
            get 
            {
               return visible;
            }            
        }
    }
}
