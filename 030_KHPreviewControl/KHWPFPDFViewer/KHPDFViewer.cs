using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Docnet.Core;
using Docnet.Core.Models;
using Docnet.Core.Readers;

namespace KHWPFPDFViewer
{
    /// <summary>
    /// The KH PDF viewer control: shows every page of a PDF (rendered by PDFium through Docnet.Core)
    /// one under the other in a scroll viewer, at ZoomFactor or fitted to the width. Ctrl+wheel
    /// zooms and raises ZoomSettingChanged so the host can keep the setting.
    /// </summary>
    public class KHPDFViewer : UserControl
    {
        public delegate void ZoomSettingChangedEventHandler();

        public event ZoomSettingChangedEventHandler ZoomSettingChanged;

        private const double RenderScale = 1.5;
        private readonly ScrollViewer moScroller;
        private readonly StackPanel moPages;
        private readonly ScaleTransform moScale = new ScaleTransform(1, 1);
        private double mdZoomFactor = 1;
        private bool mbFitToWidth;
        private double mdWidestPage;

        public KHPDFViewer()
        {
            moPages = new StackPanel { LayoutTransform = moScale, HorizontalAlignment = HorizontalAlignment.Center };
            moScroller = new ScrollViewer
            {
                Content = moPages,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                Background = Brushes.Gray
            };
            Content = moScroller;
            moScroller.SizeChanged += (s, e) => ApplyZoom();
            moScroller.PreviewMouseWheel += Scroller_PreviewMouseWheel;
        }

        /// <summary>Zoom as a fraction (1 = 100 %); setting it turns FitToWidth off.</summary>
        public double ZoomFactor
        {
            get { return mdZoomFactor; }
            set
            {
                mdZoomFactor = Math.Max(0.1, Math.Min(8, value));
                mbFitToWidth = false;
                ApplyZoom();
            }
        }

        public bool FitToWidth
        {
            get { return mbFitToWidth; }
            set
            {
                mbFitToWidth = value;
                ApplyZoom();
            }
        }

        /// <summary>Loads and shows the PDF at sPath; an empty path clears the viewer.</summary>
        public void SetDocument(string sPath)
        {
            moPages.Children.Clear();
            mdWidestPage = 0;
            if (string.IsNullOrEmpty(sPath))
                return;
            using (IDocReader oDoc = DocLib.Instance.GetDocReader(sPath, new PageDimensions(RenderScale)))
            {
                int nPages = oDoc.GetPageCount();
                for (int i = 0; i < nPages; i++)
                {
                    using (IPageReader oPage = oDoc.GetPageReader(i))
                    {
                        int nWidth = oPage.GetPageWidth(), nHeight = oPage.GetPageHeight();
                        byte[] aPixels = oPage.GetImage();
                        BitmapSource oBitmap = BitmapSource.Create(nWidth, nHeight, 96 * RenderScale, 96 * RenderScale, PixelFormats.Bgra32, null, aPixels, nWidth * 4);
                        oBitmap.Freeze();
                        var oImage = new Image { Source = oBitmap, Stretch = Stretch.None, Margin = new Thickness(0, 0, 0, 8) };
                        moPages.Children.Add(new Border { Background = Brushes.White, Child = oImage, Margin = new Thickness(8, 8, 8, 0) });
                        mdWidestPage = Math.Max(mdWidestPage, oBitmap.Width + 16);
                    }
                }
            }
            ApplyZoom();
        }

        private void ApplyZoom()
        {
            double dScale = mdZoomFactor;
            if (mbFitToWidth && mdWidestPage > 0 && moScroller.ViewportWidth > 0)
                dScale = moScroller.ViewportWidth / mdWidestPage;
            moScale.ScaleX = dScale;
            moScale.ScaleY = dScale;
        }

        private void Scroller_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == 0)
                return;
            double dCurrent = moScale.ScaleX;
            ZoomFactor = e.Delta > 0 ? dCurrent * 1.1 : dCurrent / 1.1;
            e.Handled = true;
            ZoomSettingChanged?.Invoke();
        }
    }
}
