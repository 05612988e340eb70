/*
 * Exposes the MK entries of an annotation's dictionary: background colour BG, border colour BC and
 * rotation R. Getters read the owner's dictionary on every access and return Color.Empty or
 * Rotation.None when an entry is missing. Setters create MK when needed and then call
 * UpdateAppearance on the owner. Colour changes on a form field are also applied to each of its
 * widgets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DraneZo.Annotations
{
    public sealed class Characteristics
    {
        internal Annotation owner;
        private Dictionary<string, PdfObject> items = new Dictionary<string, PdfObject>();
        internal Characteristics(Annotation annotation) 
        {
            owner = annotation;
        }

        /// <summary>
        /// Returns Color.Empty when MK or the key is missing, or when the array is the single value
        /// 0 that SetColor writes for a transparent colour; otherwise the array is converted by
        /// PdfUtilities.ParseColorArray.
        /// </summary>
        private Color GetColor(string key)
        {
            if (owner.GetEngineObject().AsDictionary().Contains("MK"))
            {
                INamedNodeCollection x = owner.GetEngineObject().AsDictionary()["MK"].AsDictionary();
                if (x != null)
                {
                    if (x.Contains(key))
                    {
                        IItemList3 y = x[key].AsArray();
                        if (y != null)
                        {
                            // [0] is the no-colour marker, so it maps back to Color.Empty rather
                            // than to black.
                            if ((y.Count() == 1) && (y[0].AsNumber().GetInt() == 0))
                            {
                                return Color.Empty;
                            }
                        }
                        return PdfUtilities.ParseColorArray(y);
                    }
                    return Color.Empty;
                }
                return Color.Empty;
            }
            return Color.Empty;
        }

        /// <summary>
        /// Creates MK dictionary if it doesn't exist yet.
        /// </summary>
        /// <param name="node">Widget to check</param>
        internal static void EnsureColorDictionary(IFlowNode node)
        {
            if (!node.AsDictionary().Contains("MK"))
            {
                INamedNodeCollection x = new PdfDictionary((INodeContainer)node);
                node.AsDictionary().Add("MK", (PdfObject)x);
            }
        }

        private void SetColor(string key, Color color)
        {
            SetColor(owner, key, color);
        }

        private static void SetColor(Annotation annotation, string key, Color color)
        {
            EnsureColorDictionary(annotation.GetEngineObject());

            INamedNodeCollection dict = annotation.GetEngineObject().AsDictionary()["MK"].AsDictionary();

            if (dict != null)
            {
                // Any colour with alpha 0, Color.Empty included, is stored as [0], which GetColor
                // reads back as Color.Empty; other colours are stored as an RGB array.
                if (color.A == 0)
                {
                    IItemList3 x = new PdfArray2((INodeContainer)annotation.GetEngineObject());
                    x.Append(new PdfNumber((double)0));
                    dict.Set(key, (PdfObject)x);
                }
                else
                {
                    dict.Set(key, (PdfObject)PdfUtilities.BuildRgbArray((INodeContainer)annotation.GetEngineObject(), color));
                }
            }

            // A form field with widgets repeats the write on each widget, so every widget shows
            // the same colour as the field.
            if (annotation is Forms.Field && (annotation as Forms.Field).Count > 0)
                foreach (WidgetAnnotation widget in annotation as Forms.Field)
                    SetColor(widget, key, color);
        }

        /// <summary>
        /// Gets or sets background color of annotation.
        /// </summary>
        public Color Background
        {
            get { return GetColor("BG"); }
            set
            {
                SetColor("BG", value);
                owner.UpdateAppearance();
            }
        }

        /// <summary>
        /// Gets or sets border color of annotation.
        /// </summary>
        public Color Border
        {
            get { return GetColor("BC"); }
            set
            {
                SetColor("BC", value);
                owner.UpdateAppearance();
            }
        }

        /// <summary>
        /// Gets or sets annotation rotation.
        /// </summary>
        public Rotation Rotate
        {
            get
            {
                if (owner.GetEngineObject().AsDictionary().Contains("MK"))
                {
                    INamedNodeCollection x = owner.GetEngineObject().AsDictionary()["MK"].AsDictionary();
                    if (x.Contains("R"))
                    {
                        // R is read as an int with 0 as the default and converted through
                        // Page.IntToRotation.
                        return Page.IntToRotation(PdfUtilities.ReadIntItem((x.AsDictionary()), "R", 0));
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
            set
            {
                // MK must exist before R can be set inside it.
                EnsureColorDictionary(owner.GetEngineObject());
                owner.GetEngineObject().AsDictionary()["MK"].AsDictionary().Set("R", new PdfNumber((double)Page.RotationToInt(value)));
                owner.UpdateAppearance();
            }
        }
    }
}
