/*
 * An ArgumentHandler that cannot be run itself: Process always throws, naming its runtime type.
 * Subclasses call ApplySizeAndColorChanges to push size and color entries from a settings table
 * onto the current scope, while every entry is copied into the binding table. The child handlers
 * are kept in a PerThreadCache whose factory, PrototypeHolder.CreateDefaultItems, builds an array
 * of five default handlers.
 */
using System;
using System.Drawing;

[Serializable]
internal class StyleSynchronizer : ArgumentHandler {
    private static PerThreadCache<ArgumentHandler[]> children = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(StyleSynchronizer.PrototypeHolder.Instance.CreateDefaultItems));
    public override ArgumentHandler[] GetChildren() {
        ArgumentHandler[] items = children.GetValue();
        return items;
    }
    public override bool Process(ExecutionContext context) {
        string message = StringDecoder2.GetString(1580233120);
        Type type = GetType();
        string typeName = (object)type != null ? type.ToString() : null;
        throw new Exception(message + typeName);
    }
    /// <summary>
    /// Returns true only if the scope's size or color was actually changed. Entries that match the
    /// current values, or that have other keys, are still copied but leave the result false.
    /// </summary>
    protected bool ApplySizeAndColorChanges(ExecutionContext context, ConfigTable settings) {
        bool changed;
        int[] size;
        ProtocolMessage colorValue;
        Color color;
        string colorText, key;
        ConfigTable bindings = context.GetBindingTable().__n83827bfd7fa52b74cdaed628();
        changed = false;
        foreach (ProtocolMessage entry in settings.GetKeys()) {
            // Each key is cast to StringLiteral, so a key of any other type throws
            // InvalidCastException.
            key = ((StringLiteral)(object)entry).GetText();
            bool isSize = key.Equals(StringDecoder2.GetString(1580218920));
            bool hasSize, sizeDiffers, isColor, isNullColor;
            Color currentColor;
            bool notWhite, isTextSegment, colorDiffers;
            if (isSize) {
                // A MarkerNode2 value means no size is given, so the current size is left alone.
                hasSize = !((object)settings.__n262aba43d16d80bf256e52cd(entry) is MarkerNode2);
                if (hasSize) {
                    Size currentSize = context.GetCurrentScope().__n21d7c24be265c69304790a17().__nf6c40cdd7de0e130cf106261();
                    size = ((PayloadNode2)(object)settings.__n262aba43d16d80bf256e52cd(entry)).__ncf676643927f311e818e6a93();
                    // The first two numbers of the value are compared as width and height. For
                    // example, a current 100x50 against [100, 60] differs, so the size becomes
                    // 100x60.
                    sizeDiffers = currentSize.Width != size[0] || !(currentSize.Height == size[1]);
                    if (sizeDiffers) {
                        context.GetCurrentScope().__n21d7c24be265c69304790a17().__nbf3fa6cc0cae329ce146d0cc(new Size(size[0], size[1]));
                        changed = true;
                    }
                }
            } else {
                isColor = key.Equals(StringDecoder2.GetString(1580222013));
                if (isColor) {
                    colorValue = settings.__n262aba43d16d80bf256e52cd(entry);
                    color = Color.White;
                    // A MarkerNode2 color resets the color to white, and counts as a change only
                    // when the current color is not already white.
                    isNullColor = (object)colorValue is MarkerNode2;
                    if (isNullColor) {
                        currentColor = context.GetCurrentScope().__n21d7c24be265c69304790a17().__n0716f995c74031e79e4f5c1e();
                        notWhite = !currentColor.Equals(Color.White);
                        if (notWhite) {
                            context.GetCurrentScope().__n21d7c24be265c69304790a17().__n135fbd645ffb1dad8b1d1f72(color);
                            changed = true;
                        }
                    } else {
                        colorText = null;
                        isTextSegment = (object)colorValue is TextSegment2;
                        // The color text comes from a TextSegment2 or, failing that, from a
                        // StringLiteral. It then passes through CodeTable2.ankv and
                        // ArgbColorConverter before the comparison.
                        if (isTextSegment) {
                            colorText = ((TextSegment2)(object)colorValue).ToText();
                        } else {
                            colorText = ((StringLiteral)(object)colorValue).GetText();
                        }
                        color = ArgbColorConverter.ToColor(CodeTable2.ankv(colorText));
                        currentColor = context.GetCurrentScope().__n21d7c24be265c69304790a17().__n0716f995c74031e79e4f5c1e();
                        colorDiffers = !currentColor.Equals(color);
                        if (colorDiffers) {
                            context.GetCurrentScope().__n21d7c24be265c69304790a17().__n135fbd645ffb1dad8b1d1f72(color);
                            changed = true;
                        }
                    }
                }
            }
            // Every entry, whatever its key and whether or not it changed anything, is stored in
            // the binding table as a clone of its value.
            bindings.SetEntry(entry, (ProtocolMessage)settings.__n262aba43d16d80bf256e52cd(entry).Clone());
        }
        return changed;
    }
    [Serializable]
    private sealed class PrototypeHolder {
        public static readonly StyleSynchronizer.PrototypeHolder Instance = new StyleSynchronizer.PrototypeHolder();
        internal ArgumentHandler[] CreateDefaultItems() {
            ArgumentHandler[] items = new ArgumentHandler[]{new NoOpProcessor(), new PassThroughSurrogate(), new SelectionHandler(), new EntryCloner(), new NullFilter()};
            return items;
        }
    }
}
