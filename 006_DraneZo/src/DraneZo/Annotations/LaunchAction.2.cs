/*
 * Builds and reads a PDF launch action. Its target file is held in an "F" entry of the action
 * dictionary, or of the "Win" sub-dictionary when there is one. The public constructors wrap the
 * file name in a file specification that does not embed its contents, and they set the subtype to
 * Launch. The internal constructor wraps an existing dictionary. File reads that entry as a plain
 * string or as a file specification dictionary but always writes a plain string, and NewWindow
 * maps a three-state value to the optional "NewW" boolean.
 */
namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents action of launching an application or opening or printing a document.
    /// </summary>
    public sealed class LaunchAction : PdfAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LaunchAction"/> class.
        /// </summary>
        /// <param name="file">File to open.</param>
        public LaunchAction(string file)
        {
            InitLaunchAction(ServiceHost2.GetInstance(), file);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LaunchAction"/> class.
        /// </summary>
        /// <param name="document">The document that contains the action.</param>
        /// <param name="file">File to open.</param>
        public LaunchAction(Document document, string file)
        {
            // Objects are created in this document's root container, whereas the single-argument
            // constructor passes ServiceHost2.GetInstance() instead.
            INodeContainer doc = document.coreDocument.GetRootContainer();
            InitLaunchAction(doc, file);
        }

        internal LaunchAction(INamedNodeCollection dict)
        {
            this.InitActionPrototype(dict);
            var prototypeF = GetPrototype();
            // When a "Win" sub-dictionary exists, the F check and its default apply there, not to
            // the top-level dictionary.
            if (GetPrototype().Contains("Win"))
            {
                prototypeF = GetPrototype().Get("Win").ToPdfDictionary();
            }

            if (!prototypeF.Contains("F"))
            {
                // A missing F is added as an empty string, so File reads "" for it.
                prototypeF.Add("F", new PdfString((INodeContainer)GetPrototype(), string.Empty));
            }
        }

        /// <summary>
        /// Gets or sets the name of the file to launch.
        /// </summary>
        public string File
        {
            get
            {
                var prototypeF = GetPrototype();
                if (GetPrototype().Contains("Win"))
                {
                    prototypeF = GetPrototype().Get("Win").ToPdfDictionary();
                }

                var fileSpecStr = prototypeF.Get("F");
                // F may be a plain string or a file specification dictionary; inside the
                // dictionary, "UF" is preferred over "F". Any other kind of object gives null.
                if (fileSpecStr.ToPdfString() != null)
                {
                    return fileSpecStr.ToPdfString().GetStringValue();
                }
                else if (fileSpecStr.ToPdfDictionary() != null)
                {
                    if (fileSpecStr.ToPdfDictionary().Contains("UF"))
                    {
                        return PdfUtilities.ReadStringItem(fileSpecStr.ToPdfDictionary(), "UF");
                    }
                    else
                    {
                        return PdfUtilities.ReadStringItem(fileSpecStr.ToPdfDictionary(), "F");
                    }
                }

                return null;
            }

            set
            {
                var prototypeF = GetPrototype();
                if (GetPrototype().Contains("Win"))
                {
                    prototypeF = GetPrototype().Get("Win").ToPdfDictionary();
                }

                // Always stores a plain string, replacing a file specification dictionary if one
                // was there; when Win exists, the value goes into it instead of the top level.
                prototypeF.Set("F", new PdfString((INodeContainer)GetPrototype(), value));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether new application window should be open.
        /// </summary>
        public ExtendedBoolean NewWindow
        {
            get
            {
                if (GetPrototype().Contains("NewW"))
                {
                    // A present NewW maps to True or False by its boolean value; an absent one
                    // reads as Undefined.
                    if (GetPrototype().Get("NewW").ToPdfBool().GetValue())
                    {
                        return ExtendedBoolean.True;
                    }
                    else
                    {
                        return ExtendedBoolean.False;
                    }
                }

                return ExtendedBoolean.Undefined;
            }

            set
            {
                // Undefined removes the key instead of storing a value, so the getter reports
                // Undefined again.
                if (value == ExtendedBoolean.Undefined)
                {
                    GetPrototype().Remove("NewW");
                    return;
                }

                var booleanNewW = value == ExtendedBoolean.True ? true : false;
                GetPrototype().Set("NewW", new PdfBoolean(booleanNewW));
            }
        }

        private void InitLaunchAction(INodeContainer doc, string file)
        {
            var fn = new FileSpecification(file);
            // The file is referenced by name only, and its contents are not embedded in the
            // document.
            fn.IncludeContents = false;
            var fileSpecificationObj = fn.GetObject(doc);
            var prototypeF = fileSpecificationObj;
            // A new dictionary is installed as the prototype, then it gets subtype Launch and the
            // file specification object under F.
            InitActionPrototype(new PdfDictionary(doc));
            GetPrototype().Add("S", new PdfName("Launch"));
            GetPrototype().Add("F", prototypeF);
        }
    }
}
