using System;
using System.Windows.Forms;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Button that opens a drop-down menu. The image shown is taken from the button's ImageList by
    /// the key of its current state (normal, hover, clicked, focused, disabled).
    /// </summary>
    public class SplitButton : Button
    {
        private bool _hover;
        private bool _pressed;

        public string NormalImage { get; set; }
        public string HoverImage { get; set; }
        public string ClickedImage { get; set; }
        public string DisabledImage { get; set; }
        public string FocusedImage { get; set; }

        private void ShowStateImage()
        {
            string key;
            if (!Enabled)
                key = DisabledImage;
            else if (_pressed)
                key = ClickedImage;
            else if (_hover)
                key = HoverImage;
            else if (Focused)
                key = FocusedImage;
            else
                key = NormalImage;
            if (ImageList != null && !string.IsNullOrEmpty(key) && ImageList.Images.ContainsKey(key))
            {
                ImageKey = key;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _hover = true;
            ShowStateImage();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _hover = false;
            ShowStateImage();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            _pressed = true;
            ShowStateImage();
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            _pressed = false;
            ShowStateImage();
            base.OnMouseUp(mevent);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            ShowStateImage();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            ShowStateImage();
            base.OnLostFocus(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            ShowStateImage();
            base.OnEnabledChanged(e);
        }
    }
}
