/*
 * A serializable component whose items are a fifteen-element array of new widget components. The
 * nested DefaultItems factory builds this array, and it is held in a static lazy holder shared by
 * every ItemSet. ThrowUnsupported never returns: it always throws an Exception whose message is a
 * string-table text followed by the object's runtime type name. HasMarker tests whether the value
 * held by the info's owner is a Marker.
 */
using System;

[Serializable]
internal class ItemSet : Component {
    private static LazyValue<Component[]> items = new LazyValue<Component[]>(new LazyValue<Component[]>.Factory(ItemSet.DefaultItems.Instance.CreateItems));

    public override Component[] GetItems() {
        Component[] array = items.GetValue();
        return array;
    }

    public override bool ThrowUnsupported(Info2 info) {
        string message = StringTable.GetString(-566367200);
        Type type = GetType();
        string text = type != null ? type.ToString() : null;
        throw new Exception(message + text);
    }

    protected bool HasMarker(Info2 info)
    {
        bool flag = info.GetOwner().GetValue() is Marker;
        return flag;
    }

    [Serializable]
    private sealed class DefaultItems {
        public static readonly ItemSet.DefaultItems Instance = new ItemSet.DefaultItems();

        internal Component[] CreateItems()
        {
            Component[] result = new Component[]
            {
                new Button(),
                new Label(),
                new Panel(),
                new Slider(),
                new Checkbox(),
                new TextBox(),
                new ComboBox(),
                new ListBox(),
                new Grid(),
                new Tree(),
                new Menu(),
                new Toolbar(),
                new Dialog(),
                new Tooltip(),
                new Timer()
            };
            return result;
        }
    }
}
