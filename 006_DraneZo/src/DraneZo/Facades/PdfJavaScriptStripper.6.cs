using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Facades
{
	/// <summary>
	/// The purpose of this class is to remove JavaScript from pdf documents.
	/// </summary>
	/// <remarks>
    /// Warning. Internal class. This file is public for testing. It is expected to be internal. Signatures are subject to change.
    /// </remarks>
    public sealed class PdfJavaScriptStripper
    {
        #region public methods
		/// <summary>
		/// Strips out JavaScript from document.
		/// </summary>
		/// <param name="inputFile">the input file</param>
		/// <param name="outputFile">the results output file</param>
		/// <returns>indicates removed javascript from a file</returns>
        public bool Strip(string inputFile, string outputFile)
        {
            // The output file is created or truncated before any input is parsed. If stripping
            // throws, an empty output file is left behind.
            using (Stream inputStream = File.OpenRead(inputFile))
            using (Stream outputStream = new FileStream(outputFile, FileMode.Create))
            {
                return this.Strip(inputStream, outputStream);
            }
        }

        /// <summary>
        /// Strips out JavaScript from document.
        /// </summary>
        /// <param name="inStream">the input file stream</param>
        /// <param name="outStream">the results output file stream</param>
        /// <returns>indicates removed javascript from a file</returns>
        public bool Strip(Stream inStream, Stream outStream)
        {
            bool hasJavascript = false;
            using (Document document = new Document(inStream))
            {
                // Every in-use object in the cross-reference table is visited, and each dictionary is
                // searched recursively for JS keys.
                foreach (CrossRefEntry entry in document.EngineDocument.GetCatalog().GetOwner().GetEntries())
                {
                    if (entry.GetEntryType() == CrossRefEntryType.InUse)
                    {
                        IShapeNode node = document.EngineDocument.GetCatalog().GetOwner().GetObject(entry.GetObjectNumber(), entry.GetGeneration());
                        if (node != null)
                        {
                            IPropertyDictionary action = node.GetDocument();
                            if (action != null)
                                hasJavascript |= this.Strip(action);
                        }
                    }
                }

                IPropertyDictionary catalog = document.EngineDocument.GetCatalog().GetDocument();
                // The document-level JavaScript name tree is dropped as a whole.
                if (catalog.ContainsKey("Names"))
                {
                    IPropertyDictionary partition = catalog["Names"].GetDocument();
                    if ((partition != null) && partition.ContainsKey("JavaScript"))
                    {
                        partition.Remove("JavaScript");
                        hasJavascript = true;
                    }
                }

                // The document is saved whether or not anything was removed.
                document.Save(outStream);
            }

            return hasJavascript;
        }
        #endregion

        #region helper methods
        private bool Strip(IPropertyDictionary nameNodeDictionary)
        {
            return this.Strip(nameNodeDictionary, new HashSet<IPropertyDictionary>());
        }

        private bool Strip(IPropertyDictionary nameNodeDictionary, HashSet<IPropertyDictionary> visited)
        {
            bool hasJavascript = false;
            if (!visited.Add(nameNodeDictionary))
                return false;

            // The JS value is replaced with an empty string rather than the key being removed.
            if (nameNodeDictionary.ContainsKey("JS"))
            {
                IDomNode script = nameNodeDictionary["JS"];
                if (script.GetRootNode() != null)
                {
                    new JavaScriptAction(script as IPropertyNode, script.GetRootNode().GetId(), 0, new PdfNull());
                }
                nameNodeDictionary.SetValue("JS", new PdfStringObject((IPropertyNode)nameNodeDictionary, string.Empty));
                hasJavascript = true;
            }

            foreach (string key in nameNodeDictionary.GetKeys())
            {
                IDomNode dict = nameNodeDictionary[key];
                // Parent links point back up the tree, so following them would revisit ancestors
                // and could recurse without end.
                if (dict.IsDictionary() && !key.Equals("Parent"))
                    hasJavascript |= this.Strip(dict.GetDocument(), visited);
            }

            return hasJavascript;
        }
        #endregion
    }
}
