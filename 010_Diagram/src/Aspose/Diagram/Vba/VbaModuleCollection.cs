using System;
using System.Collections;
using System.Diagnostics;

namespace Aspose.Diagram.Vba
{
    /// <summary>
    /// Represents a collection of VBA modules.
    /// </summary>
    public class VbaModuleCollection : System.Collections.CollectionBase
    {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal short status;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal VbaProject _project;

        internal VbaModuleCollection(VbaProject project)
        {
            this._project = project;
			// Starts at -1; the meaning of other status values is set elsewhere.
			this.status = -1;
        }

        internal void InsertModule(VbaModule module)
        {
            this.InnerList.Add(module);
        }

        /// <summary>
        /// Adds a new document module to the current VBA project.
        /// </summary>
        /// <param name="page">The Visio page that will be added as a document module.</param>
        /// <returns>The index of the added module.</returns>
        public int Add(Page page)
        {
            string name = page.NameU;
            // When the universal name is null or empty the page's local name is used and stored
            // as its universal name.
            if (page.NameU == null || page.NameU == String.Empty)
            {
                name = page.Name;
                page.NameU = name;
            }
            // Names compare case-insensitively, so a page whose name differs only in case returns
            // the index of the existing module and adds nothing.
            for (int i = 0; i < this.Count; i++)
            {
                VbaModule module = this[i];
                if (String.Compare(module.name, name, true) == 0)
                {
                    return i;
                }
            }
            // New pages always become document modules, appended at the end.
            VbaModule item = new VbaModule(this._project, VbaModuleType.Document, name);
            this.InnerList.Add(item);
            return InnerList.Count - 1;
        }

        /// <summary>
        /// Adds a new module to the current VBA project.
        /// </summary>
        /// <param name="type">The type of the module.</param>
        /// <param name="name">The name of the module.</param>
        /// <returns>The index of the added module.</returns>
        public int Add(VbaModuleType type, string name)
        {
            // No duplicate check is made here, unlike the page overload, so the same name can
            // appear twice.
            VbaModule item = new VbaModule(this._project, type, name);
            this.InnerList.Add(item);
            return InnerList.Count - 1;
        }

        internal int AddModuleFromBytes(VbaModuleType type, byte[] compiledCode, byte[] sourceCode)
        {
            VbaModule item = new VbaModule(this._project, type, compiledCode, sourceCode);
            this.InnerList.Add(item);
            return InnerList.Count - 1;
        }

        /// <summary>
        /// Gets an item by its index.
        /// </summary>
        public VbaModule this[int index]
        {
            get
            {
                return (VbaModule)this.InnerList[index];
            }
        }

        /// <summary>
        /// Removes a document module from the current VBA project.
        /// </summary>
        /// <param name="page">The Visio page that will be removed from the modules.</param>
        public void Remove(Page page)
        {
            // Removal matches on the same name that adding uses: the universal name, or the local
            // name when the universal name is null or empty.
            string name = String.IsNullOrEmpty(page.NameU) ? page.Name : page.NameU;
            for (int i = 0; i < this.Count; i++)
            {
                VbaModule module = this[i];
                if (String.Compare(module.name, name, true) == 0)
                {
                    // Only the first case-insensitive match is removed; later duplicates stay.
                    this.InnerList.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Removes a module from the current VBA project.
        /// </summary>
        /// <param name="name">The name of the module.</param>
        public void Remove(string name)
        {
            for (int i = 0; i < this.Count; i++)
            {
                VbaModule module = this[i];
                if (String.Compare(module.name, name, true) == 0)
                {
                    this.InnerList.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Gets a module by its name. Returns null, if no module found.
        /// </summary>
        public VbaModule this[string name]
        {
            get
            {
                // Returns the first case-insensitive match, or null when none is found.
                for (int i = 0; i < this.Count; i++)
                {
                    VbaModule module = this[i];
                    if (String.Compare(module.name, name, true) == 0)
                    {
                        return module;
                    }
                }
                return null;
            }
        }

        internal bool HasCode()
        {
            foreach (VbaModule module in this)
            {
                // A module counts as having code as soon as its source is not null, even if it is
                // empty.
                if (module._sourceCode != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
