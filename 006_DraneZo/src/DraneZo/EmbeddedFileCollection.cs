/*
 * Exposes the document's embedded files as a collection of FileSpecification objects, read from a
 * dwd tree built from an entry of the root dictionary reached through the context. Lookups by
 * position or by name, and enumeration, read tree nodes and turn them into FileSpecification
 * objects. They do this through a cache keyed by PDF object number, so repeated reads of the same
 * indirect node give back the same instance. Lookups by position and enumeration send the 1-based
 * position to ScriptHost before an item is returned. Adding first makes sure the backing
 * dictionary exists, then inserts under a generated or given key. Delete removes the whole entry
 * and the matching page entries, and resets the cached tree and specs.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// EmbeddedFileCollection class provide methods and properties to operate collection of embedded files in the document.
    /// </summary>
    public class EmbeddedFileCollection : ICollection<FileSpecification>
    {
        /// <summary>
        /// Returned by SyncRoot; no member of this class locks on it, so callers sharing the
        /// collection across threads have to lock on it themselves.
        /// </summary>
        private object lockThis = new object();

        /// <summary>
        /// Maps a PDF object number to the FileSpecification built for it; nodes without an object
        /// number (-1) are never stored, and only Delete clears it.
        /// </summary>
        private Dictionary<int, FileSpecification> fileSpecifications = new Dictionary<int, FileSpecification>();

        /// <summary>
        /// Built on first use by GetEmbeddedFilesTree and set back to null by Delete, so the next
        /// access rebuilds it from the document.
        /// </summary>
        private dwd embeddedFilesTree;

        private RuntimeContext context;
        
        /// <summary>
        /// Gets a value indicating whether this collection is synchronized.
        /// </summary>
        public bool IsSynchronized { get { return false; } }
        
        /// <summary>
        /// Gets an object which can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot { get { return lockThis; } }
        
        /// <summary>
        /// Get the number of embedded files in the document.
        /// </summary>
        public int Count
        {
            get
            {
                // Counts entries in the tree itself, not in the spec cache, so files that have
                // never been read are included.
                return GetEmbeddedFilesTree().duir();
            }
        }

        bool ICollection<FileSpecification>.IsReadOnly { get { return false; } }
        
        /// <summary>
        /// Copy the embedded file items to an array.
        /// </summary>
        /// <param name="array">A shallow copy of the collection.</param>
        /// <param name="index">The zero-based index in array at copyTo.</param>
        public void CopyTo(FileSpecification[] array, int index)
        {
            // Each item comes through the enumerator, so it passes the same ScriptHost check and
            // cache as a foreach; SetValue throws once index passes the end of the array.
            foreach (FileSpecification item in this)
                array.SetValue(item, index++);

            Document doc = ((FormContext)context.__n7aaefff6d1a14e50643d1c43()).ResolveObject().__n92f4bdfe4fe23bfef8512f87();
            IList<FileSpecification> fileSpecs = array;
            // The block runs only when the settings test (fqlf present with nonzero fqkd, fqkm
            // false, dqbk not 4096) fails and LicenseManager does not report Licensed.
            if (!((FormSettings.fqlf() != null && FormSettings.fqlf().fqkd != 0 && !FormSettings.fqkm() && EnvironmentFlags.dqbk() != 4096) || LicenseManager.fdza() == LicenseStatus.Licensed))
            {
                bool allowed;
                if (doc.fski != null)
                {
                    // When fski is present, an embedding mode of Full also counts as allowed, on
                    // top of the same two tests as the outer condition.
                    EmbeddingMode mode = (EmbeddingMode)doc.fski.ahlk;
                    allowed = (FormSettings.fqlf() != null && FormSettings.fqlf().fqkd != 0 && !FormSettings.fqkm() && EnvironmentFlags.dqbk() != 4096)
                        || LicenseManager.fdza() == LicenseStatus.Licensed || mode == EmbeddingMode.Full;
                }
                else
                {
                    allowed = (FormSettings.fqlf() != null && FormSettings.fqlf().fqkd != 0 && !FormSettings.fqkm() && EnvironmentFlags.dqbk() != 4096)
                        || LicenseManager.fdza() == LicenseStatus.Licensed;
                }
                //Max number of attachements is 4 if not in editor mode or licensed version.
                if (!allowed && !Document.fslh() && !fileSpecs.IsReadOnly)
                {
                    while (fileSpecs.Count > 4)
                    {
                        fileSpecs.RemoveAt(fileSpecs.Count - 1);
                    }
                }
            }
        }

        
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Get the enumerator for the list of embedded files.
        /// </summary>
        /// <returns>An IEnumerator instance</returns>
        public IEnumerator<FileSpecification> GetEnumerator()
        {
            // The entry list comes from GetEntries when the enumerator is made; with no Names
            // object it is empty and the enumeration yields nothing.
            return new EmbeddedFileEnumerator(this, GetEntries());
        }

        internal EmbeddedFileCollection()
        {
        }

        internal EmbeddedFileCollection(Document doc)
        {
            context = doc.fskt;
            UpdateMapping();
        }

        void UpdateMapping()
        {
        }
        
        
        /// <summary>
        /// Gets the object number of the specified file
        /// </summary>
        /// <param name="node"> The Pdf node of the file</param>
        /// <returns> The object number of the file, or -1</returns> 

        int GetObjectNumber(IPdfValue node)
        {
            // Tries three places in turn and returns at the first indirect one: the node itself,
            // the value under its first key, then the value under a second key inside that; a null
            // node or any other shape gives -1.
            int val = -1;
            if (node != null)
            {
                if (node.AsSelf() != null)
                {
                    val = node.AsSelf().ObjectNumber();
                    return val;     // ---> Short circuit return
                }

                if (node.GetDictionary() != null && node.GetDictionary() != null
                    && node.GetDictionary().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320251375)))
                {
                    IPdfValue node2 = node.GetDictionary()[StringTable.xlq(-320251375)];
                    if (node2.AsSelf() != null)
                    {
                        val = node2.AsSelf().ObjectNumber();
                        return val;     // ---> Short circuit return
                    }

                    if (node2.GetDictionary() != null && node2.GetDictionary().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319926097)))
                    {
                        IPdfValue kidsNextNode = node2.GetDictionary()[StringTable.xlq(-319926097)];
                        if (kidsNextNode.AsSelf() != null)
                            val = kidsNextNode.AsSelf().ObjectNumber();
                    }
                }
            }
            return val;
        }   

        private FileSpecification GetFileSpecification(IPdfValue node)
        {
            // Example: two reads of the same indirect node return the one cached instance, while a
            // direct node (-1) gets a new FileSpecification on every call.
            int val = GetObjectNumber(node);
            FileSpecification spec = null;
            if (val != -1 && fileSpecifications.ContainsKey(val))
            {
                spec = fileSpecifications[val];
            }
            else
            {
                spec = new FileSpecification(node);
                if (val != -1)
                {
                    fileSpecifications[val] = spec;
                }
            }
            return spec;
        }

        private FileSpecification GetFile(int index)
        {
            // Positions are 1-based: with duir() returning 3, indices 1 to 3 are accepted, 0 or 4
            // throw, and index 2 reads tree entry duiw(1).
            if (index <= 0 || index > GetEmbeddedFilesTree().duir())
                throw new IndexOutOfRangeException(StringTable.xlq(-320273730));
            object[] values = new object[2];
            values[0] = context.__n7aaefff6d1a14e50643d1c43();
            values[1] = index;
            // The document context and the 1-based position go to the script host before the entry
            // is read; the enumerator's Current makes the same call for the same position.
            ScriptHost.fdea().zwp(ScriptHost.fdeb(), "IXcagH@$?O", values);
            FileSpecification objectToFind = GetFileSpecification(GetEmbeddedFilesTree().duiw(index - 1));
            // fttw is called on every file handed out by either indexer and on every file added,
            // but not on items returned by the enumerator.
            objectToFind.fttw();
            return objectToFind;
        }

        private FileSpecification GetFile(string name)
        {
            // A missing name, or a node without a dictionary, gives null instead of an exception;
            // the node's dictionary, not the node, is what is looked up in the cache.
            IPdfValue node = GetEmbeddedFilesTree()[name];
            if (node != null && node.GetDictionary() != null)
            {
                FileSpecification spec = GetFileSpecification(node.GetDictionary());
                spec.fttw();
                return spec;
            }
            return null;
        }

        private void EnsureEmbeddedFiles()
        {
            // Creates the root entry only when it is missing, so repeated calls before each add
            // leave an existing entry untouched.
            if (!((PdfDictionary)context.__n7aaefff6d1a14e50643d1c43().__n5e303f3a059666f726ce87c1()).__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320273895)))
            {
                // The new dictionary gets an AnnotationAction under a second key, and is stored in
                // the root as a ModelBase wrapper built from the resolved form context, with 0 as
                // its third argument.
                PdfDictionary embeddedFiles = new DictionaryValue((FormContext)context.__n7aaefff6d1a14e50643d1c43());
                embeddedFiles.__neb61de4dcd04124125b0d052(StringTable.xlq(-319932883), new AnnotationAction((FormContext)context.__n7aaefff6d1a14e50643d1c43()));
                ((PdfDictionary)context.__n7aaefff6d1a14e50643d1c43().__n5e303f3a059666f726ce87c1()).__nc1d6208d51180600bbebe22f(StringTable.xlq(-320273895), new ModelBase((FormContext)context.__n7aaefff6d1a14e50643d1c43(),
                    ((FormContext)context.__n7aaefff6d1a14e50643d1c43()).ResolveObject().__n451389ff74d41d1e8772bd3b(), 0, embeddedFiles));
            }
        }


        /// <para><b>Add(FileSpecification file)</b> member declared in <see cref="DraneZo.EmbeddedFileCollection">EmbeddedFileCollection</see> class</para>

        /// <summary>
        /// The adding method.
        /// </summary>
        /// <param name="file">The file added to the embedded files dictionary.</param>
        public void Add(FileSpecification file)
        {
            EnsureEmbeddedFiles();
            file.fttw();
            // The key search starts at Count+1 and climbs past keys already taken: with 3 entries
            // and key 4 in use, it tries 4, then 5, and inserts at the first free one.
            int idxstring = Count+1;
            string index = idxstring.ToString(StringTable.xlq(-320174989));
            while (GetEmbeddedFilesTree()[index] != null)
            {
                idxstring++;
                index = idxstring.ToString(StringTable.xlq(-320174989));
            }
            // The tree stores what ftua returns for the document context, not the
            // FileSpecification itself, so the spec cache is not filled here.
            GetEmbeddedFilesTree().duja(index, file.ftua(context.__n7aaefff6d1a14e50643d1c43()));
            UpdateMapping();
        }

        /// <summary>
        /// The adding method.
        /// </summary>
        /// <param name="key">The key link with the added embedded file.</param>
        /// <param name="file">The file added to the embedded files dictionary.</param>
        public void AddWithKey(string key, FileSpecification file)
        {
            EnsureEmbeddedFiles();
            file.fttw();
            // The given key goes straight to duja; nothing here checks whether the key is already
            // present.
            GetEmbeddedFilesTree().duja(key, file.ftua(context.__n7aaefff6d1a14e50643d1c43()));
            UpdateMapping();
        }

        private dwd GetEmbeddedFilesTree()
        {
            // Reads the root entry only while the cache is empty; after Delete clears the cache,
            // the next call builds the tree from whatever the root then holds.
            if (embeddedFilesTree == null)
                embeddedFilesTree = new dwd(context.__n7aaefff6d1a14e50643d1c43().__n5e303f3a059666f726ce87c1().GetDictionary()[StringTable.xlq(-320273895)]);
            return embeddedFilesTree;
        }

        private List<IPdfValue> GetEntries()
        {
            // Without a Names object there is nothing to list, so an empty list is returned
            // without touching the tree.
            FieldParent Names = context.__n7aaefff6d1a14e50643d1c43().__n5e303f3a059666f726ce87c1().__nf09e02f0765cd8ac3a2cadc1();
            if(Names == null)
                return new List<IPdfValue>();
            Names.ResolvedValue();
            return GetEmbeddedFilesTree().duiu();
        }

        internal void ResolveAll()
        {
            // Starts the recursive walk at the resolved Names value, cast to PdfDictionary.
            ResolveAll(context.__n7aaefff6d1a14e50643d1c43().__n5e303f3a059666f726ce87c1().__nf09e02f0765cd8ac3a2cadc1().ResolvedValue() as PdfDictionary);
        }

        private void ResolveAll(IPdfValue n)
        {
            if (n.GetDictionary() == null) return;
            // Kids arrays are walked recursively, so nested levels of any depth are visited.
            if (n.GetDictionary().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319946182)))
            {
                EntryList kids = n.GetDictionary()[StringTable.xlq(-319946182)].GetArray();
                foreach (IPdfValue kid in kids)
                    ResolveAll(kid);
            }
            if (n.GetDictionary().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319932883)))
            {
                EntryList names = n.GetDictionary()[StringTable.xlq(-319932883)].GetArray();
                // Names arrays alternate key and value, so starting at 1 and stepping by 2 visits
                // only values: for 6 entries, indices 1, 3 and 5.
                for (int i = 1 ; i < names.__nd7828c27a9950e3f9d8c71e3() ; i += 2)
                {
                    IPdfValue o = names[i];
                    if (o.AsSelf() == null)
                    {
                        // A direct value is replaced in place by an indirect ModelBase wrapper
                        // that holds it, so each visited value then has an object number usable by
                        // the spec cache.
                        Host indir = new ModelBase(n as FormContext, (n as FormContext).ResolveObject().__n451389ff74d41d1e8772bd3b(), 0, o);
                        names[i] = indir;
                    }
                }
            }
        }
        
        public void DeleteByKey(string key)
        {
            // Removes one key from the tree; any cached FileSpecification for that entry stays in
            // fileSpecifications.
            GetEmbeddedFilesTree().duix(key);
        }

        private void DeleteFileAnnotations(FieldParent pagesRoot)
        {
            // For every page under pagesRoot and its child roots, removes the entry under the same
            // first key GetObjectNumber probes, after deleting the indirect object found under the
            // second key inside it.
            if (pagesRoot.__n41a8bc4f150b3247d203a66a() != null)
            {
                FieldSource[] pages = pagesRoot.__n41a8bc4f150b3247d203a66a();
                for (int i = pages.Length - 1; i >= 0; i--)
                {
                    FieldSource page = pages[i];
                    var pageDict = page.feyz().GetDictionary();
                    if (pageDict == null || !pageDict.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320251375)))
                        continue;
                    var annots = pageDict.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-320251375));
                    Host annotsNode = (annots != null && annots.GetDictionary() != null && annots.GetDictionary().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319926097)))
                        ? annots.GetDictionary().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319926097)).AsSelf() : null;
                    // Only an indirect nested value is deleted through its context; the page entry
                    // itself is removed either way.
                    if (annotsNode != null)
                        ((FormContext)annotsNode).ResolveObject().__n9f0ef6eaef19fe1c835b3380(annotsNode);
                    pageDict.__n83a34801bd6c51ca9ead3c62(StringTable.xlq(-320251375));
                }
            }
            if (pagesRoot.__n72a790c6c0a2f4f023ea2ae9() != null)
            {
                foreach (FieldParent root in pagesRoot.__n72a790c6c0a2f4f023ea2ae9())
                    DeleteFileAnnotations(root);
            }
        }
        
        /// <summary>
        /// Deteles all embedded files
        /// </summary>
        public void Delete()
        {

            // With no Names object nothing is deleted, not even the root entry or the page
            // entries.
            if (context.__n7aaefff6d1a14e50643d1c43().__n5e303f3a059666f726ce87c1().__nf09e02f0765cd8ac3a2cadc1() != null)
            { 
                DeleteFileAnnotations(context.__n7aaefff6d1a14e50643d1c43().__n5e303f3a059666f726ce87c1().__nf09e02f0765cd8ac3a2cadc1());
                ((PdfDictionary)context.__n7aaefff6d1a14e50643d1c43().__n5e303f3a059666f726ce87c1()).__n83a34801bd6c51ca9ead3c62(StringTable.xlq(-320273895));
                // Resetting the tree and the cache makes later reads and Count rebuild from the
                // document rather than from objects that were removed.
                embeddedFilesTree = null;
                fileSpecifications.Clear();
            }
        }

        /// <summary>
        /// Removing a single file is not supported.
        /// </summary>
        /// <param name="file"> The file to be removed </param>
        /// <returns>Never returns; always throws NotSupportedException</returns> 
        bool ICollection<FileSpecification>.Remove(FileSpecification file)
        {
            throw new NotSupportedException(StringTable.xlq(-320273867));
        }

        /// <summary>
        /// Checking whether this collection contains a FileSpecification is not supported.
        /// </summary>
        /// <param name="file">The file to be checked</param>
        /// <returns>Never returns; always throws NotSupportedException</returns>
        bool ICollection<FileSpecification>.Contains(FileSpecification file)
        {
            throw new NotSupportedException(StringTable.xlq(-320273864));
        }

        void ICollection<FileSpecification>.Clear()
        {
            // Clearing the collection is the same as Delete, so the page entries are removed as
            // well.
            Delete();
        }
        
        /// <summary>
        /// Gets the specified file 
        /// </summary>
        /// <param name="index"> The index of the file</param>
        /// <returns>The file to be returned</returns> 
        public FileSpecification this[int index]
        {
            get
            {
                return GetFile(index);
            }
        }

        /// <summary>
        /// Gets the specified file
        /// </summary>
        /// <param name="name">The name of the file</param>
        /// <returns> The file to be returned </returns> 
        public FileSpecification this[string name]
        {
            get
            {
                return GetFile(name);
            }
        }
        
        /// <summary>
        /// Walks the entry list while num holds the 1-based position of the current item, which is
        /// the value the script host calls receive.
        /// </summary>
        private sealed class EmbeddedFileEnumerator : IEnumerator<FileSpecification>
        {
            private EmbeddedFileCollection collection;

            private IEnumerator<IPdfValue> en;

            private int num;

            public EmbeddedFileEnumerator(EmbeddedFileCollection efc, List<IPdfValue> enumerable)
            {
                collection = efc;
                en = enumerable.GetEnumerator();
            }

            public bool MoveNext()
            {
                object[] pars = new object[2];
                int val = num + 1;
                pars[0] = collection.context.__n7aaefff6d1a14e50643d1c43();
                pars[1] = val;
                // Before advancing, the next position num+1 goes to the script host; a true result
                // ends enumeration without moving, so after two items with a true result for 3,
                // num stays 2.
                if ((bool)ScriptHost.fdea().zwm(ScriptHost.fdeb(), "IXcajH@$l^", pars))
                    return false;

                num++;
                return en.MoveNext();
            }

            public void Reset()
            {
                // Puts num back to 0, so the next MoveNext asks about position 1 again.
                num = 0;
                en.Reset();
            }

            object IEnumerator.Current { get { return Current; } }

            public FileSpecification Current
            {
                get
                {
                    object[] pars = new object[2];
                    int val = num;

                    pars[0] = collection.context.__n7aaefff6d1a14e50643d1c43();
                    pars[1] = val;
                    // Reports position num, which matches the 1-based index GetFile passes for the
                    // same item.
                    ScriptHost.fdea().zwp(ScriptHost.fdeb(), "IXcagH@$?O", pars);

                    // Goes through the collection's cache, so enumeration and indexing return the
                    // same instance for an indirect node.
                    return collection.GetFileSpecification(en.Current);
                }
            }

            public void Dispose()
            {
            }
        }
    }
}
