using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace KHWPFMatSearch
{
    /// <summary>
    /// The KH handler (fee earner) picker: a list of handlers shown by description. The list comes
    /// from the host program through Globals.GetHandlers (the handlers live in the KH database);
    /// double-click or Enter on an item raises HandlerSelected.
    /// </summary>
    public class HandlerListview : UserControl
    {
        public class HandlerListItem
        {
            public string Code { get; set; }
            public string Description { get; set; }

            public override string ToString()
            {
                return Description;
            }
        }

        public delegate void HandlerSelectedEventHandler(HandlerListItem oItem);

        public event HandlerSelectedEventHandler HandlerSelected;

        public HandlerListview()
        {
            MyListView = new ListView { DisplayMemberPath = "Description" };
            MyListView.MouseDoubleClick += (s, e) => RaiseSelected();
            MyListView.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter)
                    RaiseSelected();
            };
            Content = MyListView;
        }

        public ListView MyListView { get; private set; }

        /// <summary>Shows the handlers the host supplies and selects sCurrentHandler (by code) when present.</summary>
        public void FillHandlerlist(string sCurrentHandler)
        {
            var oList = new List<HandlerListItem>();
            Globals.RaiseGetHandlers(ref oList);
            MyListView.ItemsSource = oList;
            HandlerListItem oCurrent = oList.FirstOrDefault(h => h.Code != null && sCurrentHandler != null && h.Code.Trim() == sCurrentHandler.Trim());
            if (oCurrent != null)
            {
                MyListView.SelectedItem = oCurrent;
                MyListView.ScrollIntoView(oCurrent);
            }
        }

        private void RaiseSelected()
        {
            var oItem = MyListView.SelectedItem as HandlerListItem;
            if (oItem != null)
                HandlerSelected?.Invoke(oItem);
        }
    }

    public static class Globals
    {
        public delegate void GetHandlersEventHandler(ref List<HandlerListview.HandlerListItem> oHandlers);

        /// <summary>Asked by HandlerListview.FillHandlerlist for the handlers to list.</summary>
        public static event GetHandlersEventHandler GetHandlers;

        /// <summary>What the firm calls a case associate (shown in titles and labels).</summary>
        public static string AssociateLabel { get; set; } = "Associate";

        internal static void RaiseGetHandlers(ref List<HandlerListview.HandlerListItem> oHandlers)
        {
            GetHandlers?.Invoke(ref oHandlers);
        }
    }
}
