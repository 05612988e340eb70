namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents the action which launches an application, or opens or prints a document.
    /// </summary>
    public sealed class LaunchAction : PdfAction
    {
        /// <summary>
        /// Action for completely controlling pdf app and open standalone document
        /// </summary>
        /// <param name="file">Path to the docuemnt to open</param>
        public LaunchAction(string file)
        {
            // Without a document, the action is built on the shared container context.
            CreateAction(ServiceContainer4.GetInstance(), file);
        }
        /// <summary>
        /// Action for completely controlling pdf app and open document related to current document.
        /// </summary>
        /// <param name="document">Source document</param>
        /// <param name="file">File to open. Should be in the same folder with the source document</param>
        public LaunchAction(Document document, string file)
        {
            var doc = document.rawDocument.GetContext();
            CreateAction(doc, file);
            
        }

        private void CreateAction(DocumentContext doc, string file)
        {
            // The file is referenced, not embedded.
            var fs = new FileSpecification(file){IncludeContents = false}.ToNetElement(doc);

            Dict = new DictionaryNode(doc);

            Dict.SetChild(MessageLookup.DecodeString(1580566002), new PathReference(MessageLookup.DecodeString(1581205613)));

            Dict.SetChild(MessageLookup.DecodeString(1580565794), fs);
        }

        internal LaunchAction(INamedValueMap action)
        {
            Dict = action;
            INamedValueMap d = Dict;
            // When the platform dictionary is present, it holds the file entry instead of the
            // action itself.
            if (Dict.ContainsKey(MessageLookup.DecodeString(1581205595)))
            {
                // Use Win dictionary if present
                d = Dict.GetChild(MessageLookup.DecodeString(1581205595)).GetDictionary();
            }
            // Ensure the file entry exists
            if (!d.ContainsKey(MessageLookup.DecodeString(1580565794)))
            {
                // An empty file entry is added so that reading File always finds an entry.
                d.SetChild(MessageLookup.DecodeString(1580565794), new EncodedText2((DocumentContext)Dict, string.Empty));
            }
        }

        /// <summary>
        /// Name of the file being to open.
        /// </summary>
        public string File
        {
            get
            {
                INamedValueMap d = Dict;
                if (Dict.ContainsKey(MessageLookup.DecodeString(1581205595)))
                {
                    // Use Win dictionary if present
                    d = Dict.GetChild(MessageLookup.DecodeString(1581205595)).GetDictionary();
                }

                var obj = d.GetChild(MessageLookup.DecodeString(1580565794));
                // A plain string entry; otherwise a file specification dictionary is read below.
                if (obj.GetEpg() != null)
                {
                    return obj.GetEpg().ReadLine();
                }
                if (obj.GetDictionary() != null)
                {
                    // One key in the specification is preferred, and the other is the fallback.
                    if (obj.GetDictionary().ContainsKey(MessageLookup.DecodeString(1581203857)))
                    {
                        return CommonHelpers.GetStringEntry(obj.GetDictionary(), MessageLookup.DecodeString(1581203857));
                    }
                    return CommonHelpers.GetStringEntry(obj.GetDictionary(), MessageLookup.DecodeString(1580565794));
                }
                return null;
            }
            set
            {
                INamedValueMap d = Dict;
                if (Dict.ContainsKey(MessageLookup.DecodeString(1581205595)))
                {
                    // Use Win dictionary if present
                    d = Dict.GetChild(MessageLookup.DecodeString(1581205595)).GetDictionary();
                }
                // Writes plain text, replacing any file specification dictionary stored under the
                // same key.
                d.AddChild(MessageLookup.DecodeString(1580565794), new EncodedText2((DocumentContext)Dict, value));
            }
        }

        /// <summary>
        /// Gets/sets setting for opening document.
        /// true - open the document in new desktop
        /// false - open the document on the same desktop
        /// </summary>
        public ExtendedBoolean NewWindow
        {
            get
            {
                if (Dict.ContainsKey(MessageLookup.DecodeString(1581203880)))
                {
                    if (Dict.GetChild(MessageLookup.DecodeString(1581203880)).GetFwk().GetValue())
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
                // Undefined removes the entry, and an absent entry reads back as Undefined, so all
                // three states round-trip.
                if (value == ExtendedBoolean.Undefined)
                {
                    Dict.RemoveChild(MessageLookup.DecodeString(1581203880));
                    return;
                }
                bool v = value == ExtendedBoolean.True;
                Dict.AddChild(MessageLookup.DecodeString(1581203880), new PdfBoolean(v));
            }
        }
    }
}
