/*
 * Backs a combo-box form field. Editable and SpellCheck read and toggle single bits of the
 * widget's field flags. InitializeFieldDictionary writes the field's first dictionary entries, its
 * options and, for combo mode, its alignment. BuildAppearance builds the operator list that draws
 * the current text: it takes the text from the 1-based Selected option or from Value, then calls
 * ResolveFont. ResolveFont picks a font name, links a matching form-level font into the appearance
 * state's resources, and falls back through embedded, named and default font lookups. The
 * _isDropdown flag, set through SetCombo, is read only during dictionary initialization, so it
 * must be set before that step to have any effect.
 */
using System;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Forms
{
    /// <summary>
    /// A form field representing a single-selection combo box.
    /// </summary>
    public class ComboBoxField : ChoiceField
    {
        /// <summary>
        /// Read only through IsCombo, and only by InitializeFieldDictionary to decide whether an
        /// alignment entry is written.
        /// </summary>
        private bool _isDropdown;

        /// <summary>
        /// A "combo box" that allows to type entries.
        /// </summary>
        /// <remarks>
        /// Setting <b>Editable</b> to <b>True</b> makes it possible for the user to enter an own text
        /// instead of choosing one of the values in the <see cref="P:DraneZo.Forms.ChoiceField.Options"/> collection.
        /// </remarks>
        public bool Editable
        {
            // True when bit 262144 is set in the flags read from the engine object; the setter
            // delegates that single bit to SetFieldFlag.
            get => (DraneZo.Annotations.WidgetAnnotation.GetFieldFlags(GetEngineObject()) & 262144) != 0;
            set => base.SetFieldFlag(262144, value);
        }

        /// <summary>
        /// The law of spell checking. Default true
        /// </summary>
        /// <remarks>
        /// If False, the contents of the field shall not be spell-checked.
        /// </remarks>
        public bool SpellCheck
        {
            // Inverted flag: the property is true while bit 4194304 is clear, so a field with no
            // flags set reports true.
            get => (DraneZo.Annotations.WidgetAnnotation.GetFieldFlags(GetEngineObject()) & 4194304) == 0;
            set
            {
                // The setter refuses any change, even to true, on a non-editable field, but the
                // getter still answers for any field.
                if (!Editable)
                {
                    throw new ArgumentException(StringTable5.Lookup(-844303390));
                }

                // Stores the negation, so SpellCheck = false sets the bit and true clears it.
                base.SetFieldFlag(4194304, !value);
            }
        }

        internal bool IsCombo() => _isDropdown;

        internal void SetCombo(bool isCombo)
        {
            _isDropdown = isCombo;
        }

        internal override void InitializeFieldDictionary(INodeContainer container)
        {
            base.InitializeFieldDictionary(container);
            ToBaseDictionary().Add(StringTable5.Lookup(-844202076), new PdfName(StringTable5.Lookup(-844187822)));
            ToBaseDictionary().Add(StringTable5.Lookup(-844882035), new PdfNumber(4d));
            // ORs bit 131072 into the flags already present on the engine object instead of
            // replacing them, so bits set earlier survive.
            ToBaseDictionary().Add(StringTable5.Lookup(-844189567), new PdfNumber((double)(DraneZo.Annotations.WidgetAnnotation.GetFieldFlags(GetEngineObject()) | 131072)));
            // Keeps any existing array under this key and creates an empty one only when it is
            // missing.
            if (!ToBaseDictionary().Contains(StringTable5.Lookup(-844303784)))
            {
                ToBaseDictionary().Add(StringTable5.Lookup(-844303784), new PdfArray2(container));
            }

            var dictionaryCollection = new PdfDictionary(container);
            // The key and the name value come from the same lookup, so the entry names itself; the
            // sibling entry is fixed at 0.
            dictionaryCollection.Set(StringTable5.Lookup(-844883875), new PdfName(StringTable5.Lookup(-844883875)));
            dictionaryCollection.Set(StringTable5.Lookup(-844883843), new PdfNumber(0d));
            ToBaseDictionary().Set(StringTable5.Lookup(-844187946), dictionaryCollection);
            var dictionaryCollection2 = new PdfDictionary(container);
            var arrayCollection = new PdfArray2(container);
            dictionaryCollection2.Set(StringTable5.Lookup(-844186458), arrayCollection);
            arrayCollection.Add(new PdfNumber(1d));
            // Uses Add, whereas BuildAppearance later creates the same outer entry with Set when
            // it is missing, holding a bare number 1 rather than an array containing 1.
            ToBaseDictionary().Add(StringTable5.Lookup(-844186465), dictionaryCollection2);
            // Alignment is written only in combo mode. Left adds no entry, Center stores 1 and
            // Right stores 2, so for example a right-aligned combo gets 2.
            if (IsCombo())
            {
                switch (HorizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        break;

                    case HorizontalAlignment.Center:
                        ToBaseDictionary().Add(StringTable5.Lookup(-844883883), new PdfNumber(1d));
                        break;

                    default:
                        // Any other alignment value reaches this branch and adds nothing.
                        if (HorizontalAlignment == HorizontalAlignment.Right)
                        {
                            ToBaseDictionary().Add(StringTable5.Lookup(-844883883), new PdfNumber(2d));
                        }

                        break;
                }
            }

            // Options are written after all other entries, and the appearance is refreshed last so
            // that it reflects them.
            Options.WriteTo(ToBaseDictionary());
            RefreshAppearance();
        }

        /// <summary>
        /// Always true for this type, whatever the combo flag says.
        /// </summary>
        internal override bool HasDropDownList() => true;

        /// <summary>
        /// Reverses UTF-16 code units one by one, so "abc" becomes "cba"; an empty source gives an
        /// empty string.
        /// </summary>
        private string ReverseString(string source)
        {
            var text = string.Empty;
            for (var i = source.Length - 1; i >= 0; i--)
            {
                var ch = source[i];
                text = text + ch;
            }

            return text;
        }

        /// <summary>
        /// Every out value is assigned on each path. Font and fontState start as null and are
        /// filled by the first lookup that succeeds, and fontName may be renamed to avoid a clash
        /// in the resource dictionary.
        /// </summary>
        private void ResolveFont(
            DraneZo.Annotations.Annotation annotation,
            string content,
            out ITextRange font,
            out ITextRenderingState fontState,
            out string fontName)
        {
            fontName = null;
            DraneZo.Annotations.DefaultAppearance appearance;
            // The annotation's own default-appearance entry takes priority over the field-level
            // DefaultAppearance.
            if (annotation.ToBaseDictionary().Contains(StringTable5.Lookup(-844186240)))
            {
                appearance = new DraneZo.Annotations.DefaultAppearance(annotation.ToBaseDictionary()[StringTable5.Lookup(-844186240)]);
            }
            else
            {
                appearance = DefaultAppearance;
            }

            // Starts from a fixed name and falls back to it again when the appearance gives a null
            // or empty font name.
            var text2 = StringTable5.Lookup(-844769447);
            if (appearance != null)
            {
                text2 = appearance.FontName;
                if (string.IsNullOrEmpty(text2))
                {
                    text2 = StringTable5.Lookup(-844769447);
                }
            }

            IFlowNode token = null;
            var states = annotation.States;
            // Expects the annotation's states to hold this entry, with a nested dictionary on its
            // engine object; that nested dictionary becomes the local resource dictionary checked
            // and extended below.
            var dictionaryCollection = states[StringTable5.Lookup(-844883899)].EngineObject.ToDictionary()[StringTable5.Lookup(-845047438)].ToDictionary();
            if (dictionaryCollection.Contains(StringTable5.Lookup(-844735422)))
            {
                if (dictionaryCollection[StringTable5.Lookup(-844735422)].ToDictionary().Contains(text2))
                {
                    token = dictionaryCollection[StringTable5.Lookup(-844735422)].ToDictionary()[text2].AsReference();
                    fontName = text2;
                }
            }

            // A font found in the form-level resources of the document catalog overrides any local
            // match under the same name.
            if (HandlerDocument.coreDocument.GetCatalog().GetDictionary() != null &&
                HandlerDocument.coreDocument.GetCatalog().GetDictionary().Contains(StringTable5.Lookup(-844203911)))
            {
                var formResources = HandlerDocument.coreDocument.GetCatalog().GetDictionary()[StringTable5.Lookup(-844203911)].ToDictionary();
                if (formResources.Contains(StringTable5.Lookup(-844735422)))
                {
                    var formFonts = formResources[StringTable5.Lookup(-844735422)].ToDictionary();
                    if (formFonts.Contains(text2))
                    {
                        token = formFonts[text2].AsReference();
                        fontName = text2;
                        if (token != null)
                        {
                            if (!dictionaryCollection.Contains(StringTable5.Lookup(-844735422)))
                            {
                                dictionaryCollection.Set(StringTable5.Lookup(-844735422), new PdfDictionary((INodeContainer)dictionaryCollection));
                            }

                            var handlerCollection = dictionaryCollection[StringTable5.Lookup(-844735422)].ToDictionary();
                            var text3 = string.Empty;
                            var num = 0;
                            // The local entry is reused only when it exists, is a reference, and
                            // its GetDepth equals that of the form-level token.
                            var isSameFont = handlerCollection.Contains(text2)
                                && handlerCollection[text2].AsReference() != null
                                && handlerCollection[text2].AsReference().GetDepth() == token.GetDepth();
                            if (!isSameFont)
                            {
                                // Otherwise a looked-up string plus a counter is appended until
                                // the name is free: if "X" is taken, "X" plus that string plus 1
                                // is tried, then plus 2, and so on.
                                while (handlerCollection.Contains(text2 + text3))
                                {
                                    num++;
                                    text3 = StringTable5.Lookup(-844751033) + num;
                                }
                            }

                            text2 += text3;
                            fontName = text2;
                            // The form-level font reference is copied into the local resources
                            // under the final, possibly suffixed, name.
                            handlerCollection.Set(text2, (PdfObject)token);
                        }
                    }
                }
            }

            var resources = PdfObjectFactory.CreateResources(states[StringTable5.Lookup(-844883899)].EngineObject.ToDictionary()[StringTable5.Lookup(-845047438)].ToDictionary());
            font = null;
            fontState = null;
            var text4 = content;
            // The embedded-font search runs only when there is content and a font reference and
            // name were found; control characters are removed from the text first.
            if (text4 is not null && token is not null && fontName is not null)
            {
                fontState = PdfObjectFactory.CreateRenderingState(token);
                FontLookup2.FindEmbeddedFont(PdfUtilities.RemoveControlChars(text4), resources,
                    out font, ref fontState, ref fontName);
            }

            // With && binding tighter than ||, this runs when content exists but no font was
            // found, or when no font name is set at all. It tries two converters built from the
            // appearance's font name.
            if (text4 is not null && font is null || fontName is null)
            {
                if (appearance is not null && appearance.FontName is not null)
                {
                    FontLookup2.FindFont(
                        new IFontConverter[] { new CharacterToSelectableFontConverter(appearance.FontName), new CharacterToFontConverter(appearance.FontName) },
                        PdfUtilities.RemoveControlChars(text4), resources, FontFlags.Regular, true,
                        DraneZo.Annotations.Annotation.UseFontSubset, out font, out fontState, out fontName);
                }
            }

            // Same test as above. The default font is the last resort and overwrites all three out
            // values.
            if (text4 != null && font == null || fontName == null)
            {
                FontLookup2.GetDefaultFont(text4, resources, out font, out fontState, out fontName);
            }
        }

        internal override List<Operator> BuildAppearance(DraneZo.Annotations.Annotation.AppearanceContext context, DraneZo.Annotations.Annotation annotation)
        {
            // Ensures the dictionary entry exists before drawing; when it is created here, it
            // holds a plain number 1.
            if (!ToBaseDictionary().Contains(StringTable5.Lookup(-844186465)))
            {
                var number = new PdfNumber(1d);
                var dictionaryCollection = new PdfDictionary((INodeContainer)ToBaseDictionary());
                dictionaryCollection.Set(StringTable5.Lookup(-844186458), number);
                ToBaseDictionary().Set(StringTable5.Lookup(-844186465), dictionaryCollection);
            }

            var defaultAppearance = DefaultAppearance;
            var list = new List<Operator>();
            list.Add(new GSave());
            list.AddRange(base.BuildAppearance(context, annotation));
            var num = 0.0;
            if (Border != null)
            {
                num = Border.Width;
            }

            list.Add(new BT());
            var textColor = System.Drawing.Color.Black;
            // The default font size is two thirds of the rectangle height (a 15-unit-high box
            // gives 10) and is used unless the default appearance gives a nonzero size.
            var num2 = annotation.Rect.Height / 1.5;
            var streamString = string.Empty;
            // Selected is 1-based, so only 1 to Options.Count picks an option's display Name.
            // Otherwise the raw Value is drawn, which covers typed text in an editable combo.
            if (Selected >= 1 && Selected <= Options.Count)
            {
                streamString = Options[Selected].Name;
            }
            else if (Value != null)
            {
                streamString = Value;
            }

            // The text is reversed before it is measured, so the width computed below matches what
            // is drawn.
            if (ExcludedTextChecker.RequiresReversal(streamString))
            {
                streamString = ReverseString(streamString);
            }

            if (defaultAppearance != null)
            {
                if (defaultAppearance.FontSize != 0.0)
                {
                    num2 = defaultAppearance.FontSize;
                }

                textColor = defaultAppearance.TextColor;
            }

            ResolveFont(annotation, streamString, out var font,
                out var font2, out var fontName);
            var num3 = 0.0;
            var num4 = font2.MeasureString(streamString, num2);
            // Left starts twice the border width in (border 1 gives 2). Center gives (width - text
            // width) / 2, so 100 and 40 give 30. Right gives width - border - text width. Any
            // other alignment leaves x at 0.
            switch (HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    num3 = num * 2.0;
                    break;

                case HorizontalAlignment.Center:
                    num3 = (annotation.Rect.Width - num4) / 2.0;
                    break;

                case HorizontalAlignment.Right:
                    num3 = annotation.Rect.Width - num - num4;
                    break;
            }

            var num5 = PathMetrics.ComputeOffset(font2, num2);
            // Vertical start: half of the height left after the font offset, minus the descent,
            // plus 0.5.
            var num6 = (annotation.Rect.Height - num5) / 2.0 - TextBoxField.GetDescent(font2, num2) + 0.5;
            list.Add(new SetRGBColor(textColor));
            list.Add(new SelectFont(fontName, num2));
            list.Add(new MoveTextPosition(num3, num6));
            var list2 = list;
            var num7 = -1;
            var text = font.GetText();
            var isEmpty = font.IsEmpty();
            var border = font.GetBorder();
            int? depth;
            // The node's depth and index are passed on when the resolved font has a node, and as
            // null otherwise.
            if (font.GetNode() == null)
            {
                depth = null;
            }
            else
            {
                depth = font.GetNode().GetDepth();
            }

            int? index;
            if (font.GetNode() == null)
            {
                index = null;
            }
            else
            {
                index = font.GetNode().GetIndex();
            }

            var value = new TextOperand(new TextRunInfo(text, isEmpty, border, depth, index));
            // Shows the text run built from the resolved font range, then closes the text object
            // and restores the graphics state saved at the start.
            list2.Add(new ShowText(num7, value));
            list.Add(new ET());
            list.Add(new GRestore());
            return list;
        }
    }
}
