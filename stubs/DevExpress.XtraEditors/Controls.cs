// Stand-in for the commercial WinForms control suite (grids, vertical property grid, navigation
// bar, tabs, editors, tool tips) that the "...Ex" forms of the configuration tool use. A plain
// stand-in: each control is a standard WinForms control that keeps the settings, rows and
// columns the forms give it and raises the events the forms listen to; the grids and the
// navigation bar draw themselves plainly, the rest draws nothing of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
    public enum HKeyPrefix { Show, Hide }
    public enum ToolTipIconType { None, Information, Warning, Error, WindowsLogo, Question, Exclamation }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, ToolTipIconType iconType) { Object = obj; Text = text; IconType = iconType; }
        public Point? ToolTipPosition { get; set; }
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public ToolTipIconType IconType { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point point) { SelectedControl = control; ControlMousePosition = point; }
        public Control SelectedControl { get; private set; }
        public Point ControlMousePosition { get; private set; }
        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipController : Component
    {
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container.Add(this); }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public bool Rounded { get; set; }
        public ToolTipIconType IconType { get; set; }

        protected internal void OnGetActiveObjectInfo(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            GetActiveObjectInfo?.Invoke(this, e);
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin, Style }

    public class UserLookAndFeel
    {
        public LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
        public bool UseWindowsXPTheme { get; set; }
    }
}

namespace DevExpress.Skins
{
    public class SkinManager
    {
    }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
