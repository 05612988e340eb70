/*
 * Characteristics reads and writes an annotation's background color, border color and rotation,
 * all kept under one sub-dictionary of the annotation's engine dictionary. Getters return
 * Color.Empty or Rotation.None when that sub-dictionary or key is missing. Setters create the
 * sub-dictionary on demand through EnsureAppearanceDictionary, write the value and then call
 * UpdateAppearance. The color setters also repeat the write on each widget of a Field that has
 * any. ExportCharacteristics and ImportCharacteristics copy the values that are present to and
 * from a ButtonAppearance.
 */
namespace DraneZo.Annotations
{
    using System.Collections.Generic;
    using System.Drawing;

    using DraneZo;

    /// <summary>
    /// Class encapsulating certain characteristics of annotation appearance
    /// </summary>
    public sealed class Characteristics
    {
        internal Annotation annotation;
        Dictionary<string, IStreamObject> entries = new Dictionary<string, IStreamObject>();

        internal Characteristics(Annotation annotation)
        {
            this.annotation = annotation;
        }

        /// <summary>
        /// A one-item array holding 0 reads back as Color.Empty, matching what SetColor writes for
        /// fully transparent colors; any other array goes through CommonHelpers.ToColor.
        /// </summary>
        private Color GetColor(string key)
        {
            if (this.annotation.GetEngineObject().GetDictionary().ContainsKey(StringDecoder2.GetString(1581218963)))
            {
                var mkDictinary = this.annotation.GetEngineObject().GetDictionary()[StringDecoder2.GetString(1581218963)].GetDictionary();

                if (mkDictinary != null)
                {
                    if (mkDictinary.ContainsKey(key))
                    {
                        var array = mkDictinary[key].GetSdl();

                        if (array != null)
                        {
                            if (array.GetCount() == 1 && array[0].GetSm().IntValue() == 0)
                            {
                                return Color.Empty;
                            }
                        }

                        return CommonHelpers.ToColor(array);
                    }
                }

                return Color.Empty;
            }
            else
            {
                return Color.Empty;
            }
        }

        /// <summary>
        /// Adds an empty sub-dictionary only when the key is absent, so existing entries are kept.
        /// </summary>
        internal static void EnsureAppearanceDictionary(IChannelState engineObject)
        {
            if (!engineObject.GetDictionary().ContainsKey(StringDecoder2.GetString(1581218963)))
            {
                INamedValueMap mkDictionary = new DictionaryNode((DocumentContext)engineObject);
                engineObject.GetDictionary().SetChild(StringDecoder2.GetString(1581218963), mkDictionary);
            }
        }

        private void SetColor(
            string key,
            Color color)
        {
            SetColor(this.annotation, key, color);
        }

        /// <summary>
        /// A color with alpha 0 is stored as [0]. For example Color.Transparent is written as [0]
        /// and reads back as Color.Empty. Any other color goes through CommonHelpers.ToColorArray.
        /// </summary>
        private static void SetColor(
            Annotation annotation,
            string key,
            Color color)
        {
            EnsureAppearanceDictionary(annotation.GetEngineObject());

            var mkDictionary = annotation.GetEngineObject().GetDictionary()[StringDecoder2.GetString(1581218963)].GetDictionary();
            if (mkDictionary != null)
            {
                if (color.A == 0)
                {
                    IMutableNodeList array = new JsonArrayNode((DocumentContext)annotation.GetEngineObject());
                    array.Add(new NumericValue4(0));
                    mkDictionary.AddChild(key, array);
                }
                else
                {
                    mkDictionary.AddChild(key, CommonHelpers.ToColorArray((DocumentContext)annotation.GetEngineObject(), color));
                }
            }

            // A field with widgets gets the same key and color written to each widget, and each
            // call again creates the sub-dictionary if needed.
            if (annotation is DraneZo.Forms.Field && ((DraneZo.Forms.Field)annotation).Count > 0)
            {
                foreach (WidgetAnnotation annot in (DraneZo.Forms.Field)annotation)
                {
                    SetColor(annot, key, color);
                }
            }
        }

        /// <summary>
        /// Gets or sets the background color
        /// </summary>
        /// <value>the background color.</value>
        public Color Background
        {
            get
            {
                return this.GetColor(StringDecoder2.GetString(1581218762));
            }

            // The color is written before UpdateAppearance so the redraw uses it; Border below
            // follows the same order.
            set
            {
                this.SetColor(StringDecoder2.GetString(1581218762), value);
                this.annotation.UpdateAppearance();
            }
        }

        /// <summary>
        /// Gets or sets color of the border
        /// </summary>
        /// <value>The color of the border.</value>
        public Color Border
        {
            get
            {
                return this.GetColor(StringDecoder2.GetString(1581218781));
            }

            set
            {
                this.SetColor(StringDecoder2.GetString(1581218781), value);
                this.annotation.UpdateAppearance();
            }
        }

        /// <summary>
        /// Gets or sets the Rotate reference attribute, which determines the rotation, in degrees, that an annotation is rotated relative to the page. The value is indicated by an enum
        /// </summary>
        /// <value>rotation of the annotation.</value>
        public Rotation Rotate
        {
            // The stored integer is converted by Page.IntToRotation; Rotation.None when the
            // sub-dictionary or rotation key is missing.
            get
            {
                if (this.annotation.GetEngineObject().GetDictionary().ContainsKey(StringDecoder2.GetString(1581218963)))
                {
                    var mkDictionary = this.annotation.GetEngineObject().GetDictionary()[StringDecoder2.GetString(1581218963)].GetDictionary();

                    if (mkDictionary.ContainsKey(StringDecoder2.GetString(1580666656)))
                    {
                        return Page.IntToRotation(CommonHelpers.GetIntEntry(mkDictionary.GetDictionary(), StringDecoder2.GetString(1580666656), 0));
                    }
                    else
                    {
                        return Rotation.None;
                    }
                }
                else
                {
                    return Rotation.None;
                }
            }

            // Stores Page.RotationToInt(value) and then redraws; unlike the color setters, it does
            // not recurse into widgets.
            set
            {
                EnsureAppearanceDictionary(this.annotation.GetEngineObject());

                var mkDictionary = this.annotation.GetEngineObject().GetDictionary()[StringDecoder2.GetString(1581218963)].GetDictionary();

                mkDictionary.AddChild(
                    StringDecoder2.GetString(1580666656),
                    new NumericValue4(Page.RotationToInt(value)));
                this.annotation.UpdateAppearance();
            }
        }

        /// <summary>
        /// Returns null when there is no annotation, no engine dictionary or no sub-dictionary.
        /// Only keys present in the sub-dictionary are filled; the others keep ButtonAppearance's
        /// defaults.
        /// </summary>
        internal ButtonAppearance ExportCharacteristics(ExportFieldsOptions options, FieldSerializationResult result)
        {
            if (this.annotation == null
                || this.annotation.GetEngineDictionary() == null
                || !this.annotation.GetEngineDictionary().ContainsKey(StringDecoder2.GetString(1581218963)))
            {
                return null;
            }

            var characteristics = this.annotation.GetEngineDictionary()[StringDecoder2.GetString(1581218963)].GetDictionary();
            if (characteristics == null)
            {
                return null;
            }

            var characteristicsState = new ButtonAppearance();
            if (characteristics.ContainsKey(StringDecoder2.GetString(1581218762)))
            {
                characteristicsState.BackgroundColor = this.Background;
            }

            if (characteristics.ContainsKey(StringDecoder2.GetString(1581218781)))
            {
                characteristicsState.BorderColor = this.Border;
            }

            if (characteristics.ContainsKey(StringDecoder2.GetString(1580666656)))
            {
                characteristicsState.Rotate = this.Rotate;
            }

            return characteristicsState;
        }

        /// <summary>
        /// A null state does nothing. Only values that are present are applied, and each setter
        /// calls UpdateAppearance, so up to three redraws happen.
        /// </summary>
        internal void ImportCharacteristics(ButtonAppearance state, ImportOptions2 options, FieldSerializationResult result)
        {
            if (state == null)
            {
                return;
            }

            var backgroundColor = state.BackgroundColor;
            if (backgroundColor.HasValue)
            {
                this.Background = backgroundColor.Value;
            }

            var borderColor = state.BorderColor;
            if (borderColor.HasValue)
            {
                this.Border = borderColor.Value;
            }

            if (state.Rotate.HasValue)
            {
                this.Rotate = state.Rotate.Value;
            }
        }
    }
}
