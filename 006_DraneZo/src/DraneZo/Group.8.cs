/*
 * Wraps a page's group dictionary so callers can read and change its colour space and a
 * three-state flag stored under the "I" key. The constructor reuses an existing dictionary or
 * creates a new transparency group, and every later accessor reads or writes that same dictionary.
 */
using System;
using DraneZo.LowLevel;
using DraneZo.Text;
using DraneZo.Operators;
using DraneZo.Printing;
using DraneZo.Logging;
using DraneZo.Facades;
using f  = System.IO;
using DraneZo.Text.Builder;


namespace DraneZo
{
    public sealed class Group
    {
        private readonly IPdfDictionary _groupDictionary;

        public Group(Page page)
        {
            _groupDictionary = page.EngineObject.GetGroup().AsDictionary();
            // When the page has no group yet, a new dictionary is registered under "Group" in the
            // page catalog, marked Type Group with subtype Transparency, and given a DeviceRGB
            // colour space. An existing dictionary is kept as found, without these entries being
            // set.
            if (_groupDictionary == null)
            {
                _groupDictionary = ContentWriterFactory.CreateDictionary(page.EngineObject, null);

                page.EngineObject.GetCatalog().SetValue("Group", _groupDictionary);
                _groupDictionary.SetValue("Type", ContentWriterFactory.CreateName("Group"));
                _groupDictionary.SetValue("S", ContentWriterFactory.CreateName("Transparency"));

                this.ColorSpace = ColorSpace.DeviceRGB;
            }
        }

        public ColorSpace ColorSpace
        {
            get
            {
                var cs = _groupDictionary.GetValue("CS");
                // Only a name object is converted; any other value, including null, raises
                // NotSupportedException.
                if (cs is ILabeledText)
                    return ColorSpaceConverter.GetColorSpace(cs.ToString());
                else
                    throw new NotSupportedException();
            }
            set
            {
                ILabeledText csName = ContentWriterFactory.CreateName(ColorSpaceConverter.GetPdfColorSpaceName(value));
                this._groupDictionary.SetValue("CS", csName);
            }
        }

        internal bool HasSubtypeName()
        {
            return _groupDictionary.GetValue("S") is ILabeledText;
        }

        /// <summary>
        /// Maps the "I" entry to three states: an absent key gives Undefined, and otherwise its
        /// boolean value gives True or False.
        /// </summary>
        internal ExtendedBoolean GetKnockout()
        {
            if (_groupDictionary.ContainsKey("I"))
            {
                if (_groupDictionary.GetValue("I").AsBoolean().Value)
                    return ExtendedBoolean.True;
                else
                    return ExtendedBoolean.False;
            }
            else
                return ExtendedBoolean.Undefined;
        }

        internal void SetKnockout(ExtendedBoolean value)
        {
            // Undefined removes the key rather than storing false, so GetKnockout reports
            // Undefined again afterwards.
            if (value == ExtendedBoolean.Undefined)
                _groupDictionary.RemoveKey("I");
            else
            {
                bool toSet = value == ExtendedBoolean.True ? true : false;
                _groupDictionary.SetValue("I", new PdfBoolean(toSet));
            }
        }
    }
}
