// Stand-in for the capture system's image viewer ActiveX control (KViewLib / its WinForms wrapper
// AxKViewLib), used to preview images before and after VRS processing. It shows the pages of an
// image file with System.Drawing: opening loads the file, Page selects the frame, and the fit and
// scale settings choose how the page is drawn.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace KViewLib
{
    public enum enumAction
    {
        VIEWER_ACTION_RESET = 0,
        VIEWER_ACTION_CLEAR = 1,
        VIEWER_ACTION_CLOSE = 2,
        enumOpenImage = 3,
    }

    public enum enumBandingMode
    {
        enumBandingModeNone = 0,
        enumBandingModeElectronic = 1,
    }
}

namespace AxKViewLib
{
    public class AxKView : Control, ISupportInitialize
    {
        private Image _image;
        private short _page = 1;

        public AxKView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Saved ActiveX state of the designer; the stand-in keeps no state in it.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        public string FileName { get; set; }
        public KViewLib.enumBandingMode BandingMode { get; set; }
        public KViewLib.enumBandingMode BandingRight { get; set; }
        public bool FitHeight { get; set; }
        public bool FitWidth { get; set; }
        public bool Gray { get; set; }
        public short ScaleM { get; set; } = 1;
        public short ScaleN { get; set; } = 1;

        public short MultiPageCount
        {
            get { return _image == null ? (short)0 : (short)_image.GetFrameCount(FrameDimension.Page); }
        }

        public short Page
        {
            get { return _page; }
            set
            {
                _page = value;
                if (_image != null && value >= 1 && value <= MultiPageCount)
                {
                    _image.SelectActiveFrame(FrameDimension.Page, value - 1);
                }
                Invalidate();
            }
        }

        public KViewLib.enumAction Action
        {
            get { return KViewLib.enumAction.VIEWER_ACTION_RESET; }
            set
            {
                switch (value)
                {
                    case KViewLib.enumAction.enumOpenImage:
                        Close();
                        _image = Image.FromFile(FileName);
                        _page = 1;
                        break;
                    case KViewLib.enumAction.VIEWER_ACTION_CLEAR:
                    case KViewLib.enumAction.VIEWER_ACTION_CLOSE:
                        Close();
                        break;
                }
                Invalidate();
            }
        }

        private void Close()
        {
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_image == null)
            {
                return;
            }
            float scale = ScaleN == 0 ? 1f : (float)ScaleM / ScaleN;
            if (FitWidth || FitHeight)
            {
                float sx = (float)ClientSize.Width / _image.Width;
                float sy = (float)ClientSize.Height / _image.Height;
                scale = FitWidth && FitHeight ? Math.Min(sx, sy) : FitWidth ? sx : sy;
            }
            e.Graphics.DrawImage(_image, 0, 0, _image.Width * scale, _image.Height * scale);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }
    }
}
