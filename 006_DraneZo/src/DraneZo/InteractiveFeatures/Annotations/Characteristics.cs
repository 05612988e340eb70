/*
 * Reads and writes the colours and rotation kept in an annotation's "MK" sub-dictionary. Getters
 * return null or Rotation.None when "MK" or the entry is absent; setters first create "MK" through
 * EnsureMkDictionary, then call NotifyChanged on the owner. Colour setters also walk a Field's
 * child widgets and write the same colour into each child's own "MK".
 */
using DraneZo.InteractiveFeatures.Forms;
using DorroNix;
using PdfConversion;
using PdfModel;
using System.Drawing;

namespace DraneZo.InteractiveFeatures.Annotations
{
    public sealed class Characteristics
    {
        /// <summary>
        /// Annotation whose engine dictionary holds the "MK" entry; set only by the internal
        /// constructor.
        /// </summary>
        internal Annotation owner;

        /// <summary>
        /// Returns the named "MK" entry converted through PdfDictionaryHelper.smethod_10, or null
        /// when either "MK" or the entry is missing, so callers get null rather than a default
        /// colour.
        /// </summary>
        private object GetColor(string key)
        {
            if (this.owner.GetEngineObject().imethod_18().imethod_47("MK"))
            {
                IPdfDictionary mk = this.owner.GetEngineObject().imethod_18()["MK"].imethod_18() as IPdfDictionary;
                if (mk != null && mk.imethod_47(key))
                {
                    return PdfDictionaryHelper.smethod_10(mk[key].imethod_19());
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Adds an empty "MK" only when none exists, so existing colour and rotation entries are
        /// kept.
        /// </summary>
        internal static void EnsureMkDictionary(IAnnotationDictionary engineObject)
        {
            if (!engineObject.imethod_18().imethod_47("MK"))
            {
                IPdfDictionary mk = new PdfDictionary(engineObject);
                engineObject.imethod_18().imethod_50("MK", mk);
            }
        }

        private void SetColor(string key, Color color)
        {
            Characteristics.SetColorRecursive(this.owner, key, color);
        }

        /// <summary>
        /// Writes the colour into this annotation's "MK" and recurses into every child when the
        /// annotation is a Field with at least one child; each child is cast to WidgetAnnotation. A
        /// field with two widget kids thus ends with three "MK" dictionaries holding the same
        /// colour.
        /// </summary>
        private static void SetColorRecursive(Annotation annotation, string key, Color color)
        {
            Characteristics.EnsureMkDictionary(annotation.GetEngineObject());
            IPdfDictionary mk = annotation.GetEngineObject().imethod_18()["MK"].imethod_18() as IPdfDictionary;
            if (mk != null)
            {
                mk.imethod_46(key, PdfDictionaryHelper.smethod_9(annotation.GetEngineObject(), color));
            }
            if (annotation as Field != null && (annotation as Field).Count > 0)
            {
                System.Collections.IEnumerator enumerator = (annotation as Field).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        WidgetAnnotation child = (WidgetAnnotation)enumerator.Current;
                        Characteristics.SetColorRecursive(child, key, color);
                    }
                }
                finally
                {
                    System.IDisposable disposable = enumerator as System.IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        public object Background
        {
            get
            {
                return this.GetColor("BG");
            }
            set
            {
                // The property is typed object so an unset colour can read back as null; the
                // setter needs a boxed Color and throws ArgumentException for anything else, null
                // included.
                if (!(value is Color))
                {
                    throw new System.ArgumentException("Background value must have Color type");
                }
                this.SetColor("BG", (Color)value);
                this.owner.NotifyChanged();
            }
        }

        public object Border
        {
            get
            {
                return this.GetColor("BC");
            }
            set
            {
                if (!(value is Color))
                {
                    throw new System.ArgumentException("Border value must have Color type");
                }
                this.SetColor("BC", (Color)value);
                this.owner.NotifyChanged();
            }
        }

        public Rotation Rotate
        {
            get
            {
                // Both a missing "MK" and an "MK" without "R" read as Rotation.None; "R" is read
                // through PdfDictionaryHelper.smethod_6 with default 0 and mapped by
                // Page.IntToRotation.
                if (this.owner.GetEngineObject().imethod_18().imethod_47("MK"))
                {
                    IPdfDictionary mk = this.owner.GetEngineObject().imethod_18()["MK"].imethod_18() as IPdfDictionary;
                    if (mk.imethod_47("R"))
                    {
                        return Page.IntToRotation(PdfDictionaryHelper.smethod_6(mk.imethod_18(), "R", 0));
                    }
                    return Rotation.None;
                }
                return Rotation.None;
            }
            set
            {
                // Unlike the colour setters, this writes only to the owner's own "MK", not to
                // child widgets.
                Characteristics.EnsureMkDictionary(this.owner.GetEngineObject());
                IPdfDictionary mk = this.owner.GetEngineObject().imethod_18()["MK"].imethod_18() as IPdfDictionary;
                mk.imethod_46("R", new PdfNumber((double)Page.RotationToInt(value)));
                this.owner.NotifyChanged();
            }
        }

        internal Characteristics(Annotation owner)
        {
            this.owner = owner;
        }
    }
}
