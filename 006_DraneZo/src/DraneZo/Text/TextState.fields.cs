/*
 * Declares the per-instance state of TextState: the locally stored property values, the references
 * that bind it to rendered text (stateSource, renderedText, segment, updateScope, fontSizeInfo),
 * the bitmask of explicitly set properties, and the two change handlers. Handlers are added and
 * removed with a compare-and-swap loop rather than a lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;

#pragma warning disable CS1591

namespace DraneZo.Text
{
    public partial class TextState
    {
        #region Fields
        private bool underline;
        private bool strikeOut;
        private bool bold;
        private bool italic;
        private Color backgroundColor;
        private float characterSpacing;
        private float lineSpacing;
        private bool subscript;
        private bool superscript;
        /// <summary>
        /// True while FontSize holds the 0.583-reduced sub/superscript size, so the size is reduced
        /// and restored only once.
        /// </summary>
        private bool fontSizeScaled;
        private Matrix textMatrix;
        private float wordSpacing;
        private bool invisible;
        private TextRenderingMode renderingMode;
        private FontStyles fontStyle;
        private float fontSize;
        private bool hasKerning;
        private Dictionary<int, double> kerningPairs;
        private TextStateSource stateSource;
        private RenderedText renderedText;
        private TextSegment segment;
        private TextUpdateScope updateScope;
        private double baselineOffset;
        private double tabPosition;
        /// <summary>Event indicates font change.</summary>
        private EventHandler fontChanged;
        /// <summary>Event indicates font size or scaling change.</summary>
        private EventHandler layoutChanged;
        private FontSizeInfo fontSizeInfo;
        /// <summary>
        /// Per-string widths from MeasureText; null after ClearMeasureCache until GetMeasureCache
        /// creates a new one.
        /// </summary>
        private Dictionary<string, double> measureCache;
        /// <summary>
        /// Holds invisibility's set flag outside propertySetFlags.
        /// </summary>
        private bool invisibilitySet;
        private int propertySetFlags;
        private Font font;
        /// <summary>
        /// Set by the public constructor so that GetFont substitutes a default font once.
        /// </summary>
        private bool fontPending;
        private BindingState bindingState;
        private Color foregroundColor = Color.hdve;
        private Color strokingColor = Color.hdve;
        /// <summary>
        /// A percentage: 100 leaves measured widths unchanged.
        /// </summary>
        private float horizontalScaling = 100f;
        private VerticalAlignment verticalAlignment = VerticalAlignment.Bottom;
        private HorizontalAlignment horizontalAlignment = DraneZo.HorizontalAlignment.Left;
        private CoordinateOrigin coordinateOrigin = DraneZo.Text.CoordinateOrigin.Descender;
        private TabLeaderType tabLeader = TabLeaderType.None;
        #endregion

        #region Event Registrations
        /// <summary>
        /// Combines the handler into a new delegate and installs it only if fontChanged still holds
        /// the delegate the attempt started from. Otherwise it retries with the newer value, so
        /// concurrent adds and removes are not lost.
        /// </summary>
        internal void AddFontChangedHandler(EventHandler handler)
        {
            EventHandler b = fontChanged;
            EventHandler c;
            do
            {
                c = b;
                EventHandler d = (EventHandler)Delegate.Combine(c, handler);
                b = Interlocked.CompareExchange(ref fontChanged, d, c);
            } while (b != c);
        }
        
        /// <summary>
        /// Uses the same compare-and-swap loop to remove the handler from fontChanged.
        /// </summary>
        internal void RemoveFontChangedHandler(EventHandler handler)
        {
            EventHandler b = fontChanged;
            EventHandler c;
            do
            {
                c = b;
                EventHandler d = (EventHandler)Delegate.Remove(c, handler);
                b = Interlocked.CompareExchange(ref fontChanged, d, c);
            } while (b != c);
        }
        
        /// <summary>
        /// Uses the same loop for layoutChanged, which the FontSize and HorizontalScaling setters
        /// raise.
        /// </summary>
        internal void AddLayoutChangedHandler(EventHandler handler)
        {
            EventHandler b = layoutChanged;
            EventHandler c;
            do
            {
                c = b;
                EventHandler d = (EventHandler)Delegate.Combine(c, handler);
                b = Interlocked.CompareExchange(ref layoutChanged, d, c);
            } while (b != c);
        }
        
        internal void RemoveLayoutChangedHandler(EventHandler handler)
        {
            EventHandler b = layoutChanged;
            EventHandler c;
            do
            {
                c = b;
                EventHandler d = (EventHandler)Delegate.Remove(c, handler);
                b = Interlocked.CompareExchange(ref layoutChanged, d, c);
            } while (b != c);
        }
        #endregion
    }
}
#pragma warning restore CS1591
