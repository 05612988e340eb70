using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace KHButtons
{
    /// <summary>
    /// The KH toolbar buttons: an optional image on the left of an optional caption, inside a
    /// button without (Borderless) or with (Bordered) a border. Click is raised when the button is
    /// pressed.
    /// </summary>
    public abstract class LeftImageButton : UserControl
    {
        private readonly Image moImage = new Image { Width = 16, Height = 16, Margin = new Thickness(0, 0, 4, 0) };
        private readonly TextBlock moCaption = new TextBlock { VerticalAlignment = VerticalAlignment.Center };

        protected LeftImageButton(bool bBordered)
        {
            var oPanel = new StackPanel { Orientation = Orientation.Horizontal };
            oPanel.Children.Add(moImage);
            oPanel.Children.Add(moCaption);
            var oButton = new Button { Content = oPanel, Padding = new Thickness(2) };
            if (!bBordered)
            {
                oButton.BorderThickness = new Thickness(0);
                oButton.Background = Brushes.Transparent;
            }
            oButton.Click += (s, e) => OnClick(e);
            Content = oButton;
        }

        public ImageSource Image
        {
            get { return moImage.Source; }
            set { moImage.Source = value; }
        }

        public string Text
        {
            get { return moCaption.Text; }
            set { moCaption.Text = value; }
        }

        protected abstract void OnClick(RoutedEventArgs e);
    }

    public class BorderlessLeftImageButton : LeftImageButton
    {
        public delegate void ClickEventHandler(object sender, RoutedEventArgs e);

        public event ClickEventHandler Click;

        public BorderlessLeftImageButton() : base(false)
        {
        }

        protected override void OnClick(RoutedEventArgs e)
        {
            Click?.Invoke(this, e);
        }
    }

    public class BorderedLeftImageButton : LeftImageButton
    {
        public delegate void ClickEventHandler(object sender, RoutedEventArgs e);

        public event ClickEventHandler Click;

        public BorderedLeftImageButton() : base(true)
        {
        }

        protected override void OnClick(RoutedEventArgs e)
        {
            Click?.Invoke(this, e);
        }
    }
}
