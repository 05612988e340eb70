using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Forms;
using DraneZo.Operators;

namespace DraneZo
{
    /// <summary>
    /// Represents collection of XForm items.
    /// </summary>
    public sealed class XFormCollection : ICollection<XForm>, IEnumerable<XForm>, IEnumerable, IFormContainer
    {
        private readonly INamedNodeCollection m_dict;
        internal Resources resources;
        
        private readonly List<object> m_Items;
        private readonly SchemaDictionary<string, object> m_Forms;
        private readonly object _syncRoot = new object();

        internal XFormCollection(Resources pageResources, INamedNodeCollection submitDict)
        {
            resources = pageResources;
            m_dict = submitDict;
            m_Items = new List<object>();
            m_Forms = new SchemaDictionary<string, object>();
        
            if (submitDict != null)
            {
                foreach (string key in submitDict.Keys())
                {
                    AddForm(key);
                }
            }
		}

		#region ICollection implementations

		public int Count => this.m_Items.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => _syncRoot;
        public bool IsReadOnly => false;

		#endregion

        internal void AddFormEntry(string name, IFlowNode state)
		{
			m_dict.Add(name, (PdfObject)state);
		}

		/// <summary>
        /// Add new XForm item to collection.
        /// </summary>
        /// <param name="item">XForm item to add.</param>
		public void Add(XForm item)
		{
            string name = item.Name;
            if (name == null)
            {
                // Generate a unique name
                name = this.GetNameForNewForm();
			    item.Name = name;
            }
            m_dict.Add(name, (PdfObject)item.m_FormXObject);
			this.m_Forms[name] = item;
            this.m_Items.Add(item);
		}
        
        /// <summary>
        /// Deletes specified XForm item from collection.
        /// </summary>
        /// <param name="index">Index of element to delete.</param>
		public void Delete(int index)
		{
			// Indexes are 1-based: valid values run from 1 to Count, and anything else throws
			// before the collection changes.
			if (index < 1 || index > this.Count)
				throw new ArgumentException("index is out of bounds");

            string name = null;
            index--;

            // The name is found by comparing the node behind the stored item with the node
            // behind each value in m_Forms, so a form wrapped in only one of the maps still
            // matches.
            foreach (string key in m_Forms.Keys)
            {
                if (ResolveForm(m_Forms[key]) == ResolveForm(m_Items[index]))
                {
                    name = key;
                    break;
                }
            }
            
            if (name == null)
                throw new ArgumentException("form is not found");
            

            // Every Do operator that draws this name is removed from the resources' operator
            // collection, so no command is left pointing at a missing resource.
            if (resources.GetOperatorCollection() != null)
            {
                var os = new OperatorSelector(new DraneZo.Operators.Do(name));
                resources.GetOperatorCollection().Accept(os);
                foreach (Operator oper in os.Selected)
                    resources.GetOperatorCollection().Delete(oper.Index);
            }

            // The node is read and its references replaced while the entry still exists. Removing
            // it from m_dict first would leave nothing to look up.
            IFlowNode form = (m_dict[name] as IFlowNode);
            this.m_dict.GetStyle().ReplaceReferences(form);
		m_dict.Remove(name);
            m_Items.RemoveAt(index);
            m_Forms.Remove(name);
        }

        /// <summary>
        /// Deletes all XForm items from collection
        /// </summary>
        public void Delete()
        {
            // Each call removes the first item and lowers Count, so this ends after Count
            // deletions. It does nothing when the collection is empty.
            while (this.Count > 0)
            {
				this.Delete(1);
            }
        }
        
        private static object ResolveForm(object value)
        {
            XForm xForm = value as XForm;
            return xForm != null ? xForm.m_FormXObject : value;
        }

        private XForm GetFormRef(int index)
        {
            XForm xForm = null;
            IFlowNode dict = null;

            if (index < 1 || index > this.m_Items.Count)
                throw new ArgumentException("index is out of bounds");
            
            index--;

            // m_Items holds either raw dictionary nodes or XForm wrappers. A raw node is wrapped
            // on first access and the wrapper replaces it in both maps.
            xForm = m_Items[index] as XForm;

            if (xForm == null)
            {
                //check if it is new form		
                dict = (this.m_Items[index] as IFlowNode);            
            
                string name = null;
                // A key matches when its value is the raw node itself, or an XForm wrapping that
                // node. Any other wrapper is reset to null so that it is not taken as the result.
                foreach (string key in this.m_Forms.Keys)
                {
                    if (this.m_Forms[key] == (object)dict)
                    {
                        name = key;
                        break;
                    }

                    xForm = m_Forms[key] as XForm;

                    if ((xForm != null))
                    {
                        if (((object)xForm.m_FormXObject == (object)dict))
                        {
                            name = key;
                            break;
                        }
                        else
                        {
                            xForm = null;
                        }
                    }
                }            
            
                if (xForm == null)
                {
                    xForm = new XForm(dict);
				    xForm.SetFormCollection(this);
                }
                
                m_Items[index] = xForm;
                m_Forms[name] = xForm;
                if (xForm.Name == null)
				    xForm.Name = name;
            }
            
            return xForm;
        }
        
        internal XForm GetFormByName(string name)
        {
            // A name with no stored value gives null rather than a form.
            if (m_Forms[name] == null)
                return null;
            
            XForm xForm = (m_Forms[name]) as XForm;
            
            if (xForm == null)
            {
                // The wrapper replaces the raw node in m_Forms, so later lookups by name return
                // the same XForm.
                xForm = new XForm(m_Forms[name] as IFlowNode);
                xForm.SetFormCollection(this);
                m_Forms[name] = xForm;
            }
            
            return xForm;
        }

		/// <summary>
		/// Copies the elements of the ICollection<T> to an Array, starting at a particular Array index
		/// </summary>
		/// <param name="array">One-dimensional array that is the destination of the elements copied 
		/// from ICollection<T>.The Array must have zero-based indexing.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		public void CopyTo(XForm[] array, int index)
        {
            // Enumerating wraps any raw nodes, so copying also turns them into XForm items in the
            // collection.
            foreach (XForm form in this)
			{
				array.SetValue(form, index);
                index++;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The enumerator reads the live item list, so adding or deleting forms during
            // enumeration changes what it returns.
            return new XFormEnumerator(this, m_Items);
        }
        
        /// <summary>
        /// Gets an enumerator that enables navigating through collection
        /// </summary>
        /// <returns>Enumerator</returns>
		public IEnumerator<XForm> GetEnumerator()
        {
            return new XFormEnumerator(this, m_Items);
        }

        private sealed class XFormEnumerator : IEnumerator<XForm>
        {
            private readonly List<object> m_Items;
            private readonly XFormCollection m_Collection;
            private int m_CurrentIndex = -1;

            public XFormEnumerator(XFormCollection collection, List<object> items)
            {
                m_Items = items;
                m_Collection = collection;
            }

            public bool MoveNext()
            {
                int i = m_CurrentIndex + 1;
                m_CurrentIndex = i;
                return i < m_Items.Count;
            }

            object IEnumerator.Current => this.Current;

            public void Reset()
            {
                m_CurrentIndex = -1;
            }

            public XForm Current
            {
                get
                {
                    // The wrapper is made by the collection's index lookup, which names it and
                    // writes it back into both maps, so later enumerations return the same object.
                    XForm xForm = m_Items[m_CurrentIndex] as XForm;
                    
                    if (xForm == null)
                    {
                        xForm = m_Collection[m_CurrentIndex + 1];
                    }

                    return xForm;
                }
            }

            public void Dispose()
            {
            }
        }        
        
		/// <summary>
        /// Removes XForm from collection.
		/// </summary>
        /// <param name="name">Name of form to remove</param>
        public void Delete(string name)
        {            
            for (int i = 0; i < this.m_Items.Count; i++)
            {
                // Items are matched by the node behind the value stored under the name. If no
                // item matches, only the name entry, its operators and the dictionary entry are
                // removed.
                if (ResolveForm(this.m_Items[i]) == ResolveForm(this.m_Forms[name]))
                {
                    this.m_Items.RemoveAt(i);
                    break;
                }
            }

			this.m_Forms.Remove(name);
            
            // Do operators are removed only when the resources have an operator collection.
            if (resources.GetOperatorCollection() != null)
            {
                var os = new OperatorSelector(new DraneZo.Operators.Do(name));
                resources.GetOperatorCollection().Accept(os);
                foreach (Operator oper in os.Selected)
                    resources.GetOperatorCollection().Delete(oper.Index);
            }

			this.m_dict.Remove(name);
        }

		/// <summary>
		/// Gets XForm by index
		/// </summary>
		/// <param name="index">Index of an element</param>
		public XForm this[int index] => GetFormRef(index);

        /// <summary>
        /// Gets XForm by name
        /// </summary>
        public XForm this[string name] => GetFormByName(name);

		/// <summary>
		/// Names take the form "Form_N", starting at N equal to the number of forms and counting up
		/// past names already in use. For example, with forms Form_0 and Form_2, N starts at 2,
		/// Form_2 is taken, and Form_3 is returned. The loop makes one more attempt than there are
		/// dictionary keys. This is enough when every name in m_Forms is also a dictionary key, as
		/// both Add and the constructor ensure.
		/// </summary>
		private string GetNameForNewForm()
        {
            int i = m_Forms.Count;
            INamedNodeCollection xobjectDict = GetResourceObjectDictionary();
            string name=String.Empty;
            
            for (int k = 0; k <= xobjectDict.Keys().Count; k++)
            {
                name = "Form_" + i.ToString();

                if (!m_Forms.ContainsKey(name) && !xobjectDict.Contains(name))
                    break;
                i++;
            }
            return name;
        }

        private void AddForm(string name)
        {
            INamedNodeCollection xobjectDict = GetResourceObjectDictionary();
            
            // Only entries whose Subtype is the name Form are listed. Other entries in the
            // dictionary are skipped.
            Appearance obj = xobjectDict.Get(name).ToAppearance();
            if (obj != null)
            {
                PdfObject xsubtype = ((INamedNodeCollection) obj).Get("Subtype");

                if (xsubtype != null && xsubtype.AsNamedValue() != null)
                {
                    if (xsubtype.AsNamedValue().GetName() == "Form")
                    {
                        m_Items.Add(m_dict[name]);
                        // The same object goes into both maps, which the reference lookups in
                        // Delete and GetFormRef depend on.
                        m_Forms.Add(name, m_Items[m_Items.Count - 1]);
                    }
                }
            }
        }
        
        private INamedNodeCollection GetResourceObjectDictionary()
        {
            return m_dict;
        }
        
        /// <summary>
        /// Gets XForm name
        /// </summary>
        /// <param name="form">XForm object.</param>
		public String GetFormName(XForm form)
        {
            // Returns the first key whose node reports the same GetDepth as the form's object, or
            // null when none does.
            foreach (string key in GetResourceObjectDictionary().Keys())
            {
                PdfObject xobj = GetResourceObjectDictionary()[key];
                if (xobj.ToFlowNode() != null && xobj.ToFlowNode().GetDepth() == form.m_FormXObject.GetDepth())
                    return key;
            }
            return null;
        }
        
        internal bool IsFormXObject(string name)
        {
            if (GetResourceObjectDictionary() != null)
            {
                if (name != null)
                {
                    if (GetResourceObjectDictionary().Contains(name))
                    {
                        INamedNodeCollection dict = GetResourceObjectDictionary()[name].ToNodeCollection();
                        if (dict != null)
                        {
                            if (dict.Contains("Subtype"))
                            {
                                INamedValue subtype = dict["Subtype"].AsNamedValue();

                                if (subtype != null && subtype.GetName() == "Form")
                                    return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
        
        /// <summary>
        /// Deletes all forms from XFormCollection
        /// </summary>
        public void Clear()
        {
            this.Delete();
        }

        /// <summary>
        /// Checks whether specified XForm item is in this XFormCollection
        /// </summary>
        /// <param name="item">XFormitem to check</param>
        /// <returns>True if specified XForm item is in this XFormCollection, otherwise false.</returns>
		public bool Contains(XForm item)
		{
			if (item == null) return false;
            if (item.Name == null) return false;
			// Membership is decided by name alone, so a different XForm carrying a stored name
			// also counts as contained.
			return m_Forms.ContainsKey(item.Name);
		}

		/// <summary>
		/// Removes XForm from XFormCollection
		/// </summary>
		/// <param name="item">XForm item to remove</param>
		/// <returns>True if specified XForm item has been deleted, otherwise false.</returns>
		public bool Remove(XForm item)
		{
			if (Contains(item))
			{
			    Delete(item.Name);
                return true;
			}

			return false;
		}

		/// <summary>
		/// Frees memory associated with XForm collection and all forms in collection.
		/// </summary>
		public void FreeMemory()
		{
			XForm form;
			for (int i = 0; i < m_Items.Count; i++)
			{
				form = m_Items[i] as XForm;
				if (form != null)
				{
					// Each wrapper is swapped back for its raw node before being disposed, so a
					// later access builds a fresh XForm.
					m_Items[i] = form.m_FormXObject;
					form.Dispose();
				}
			}
			// A copy of the keys is iterated because values are reassigned inside the loop.
			foreach (string key in new List<string>(m_Forms.Keys))
			{
				form = m_Forms[key] as XForm;
				if (form != null)
				{
					m_Forms[key] = form.m_FormXObject;
					form.Dispose();
				}
			}
		}
	}
}
