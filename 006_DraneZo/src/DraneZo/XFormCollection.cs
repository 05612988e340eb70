using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo
{
	/// <summary>
	/// Represents a collection of <see cref="DraneZo.XForm"/>.
	/// </summary>
	public sealed class XFormCollection : ICollection<XForm>, IEnumerable, IEnumerable<XForm>, IMemoryReleaser
	{
		private readonly object syncObject = new object();
		private readonly INamedValueMap webContentFiles;
		internal Resources resources;
		/// <summary>
		/// List of the resource entries or XForms
		/// </summary>
		private readonly System.Collections.Generic.List<object> forms;
		/// <summary>
		/// List of the XForm names
		/// </summary>
		private readonly DefaultValueDictionary<string, object> nameTable;

		internal XFormCollection(Resources resources, INamedValueMap xForms)
		{
			this.resources = resources;
			this.webContentFiles = xForms;
			
			forms = new System.Collections.Generic.List<object>();
			nameTable = new DefaultValueDictionary<string, object>();

			if (xForms != null)
			{
				foreach (string key in xForms.Keys())
				{
					AddFormToList(key);
				}
			}
		}	
	
		/// <summary>
		/// Gets the count of the forms.
		/// </summary>
		public int Count { get { return forms.Count; } }

		internal void RegisterObject(string name, IChannelState xForm)
		{
			webContentFiles.SetChild(name, (IStreamObject)xForm);
		}

		/// <summary>
		/// Adds the specified Xform to the collection.
		/// </summary>
		/// <param name="item">A Xform.</param>
		public void Add(XForm item)
		{
            // A form without a name gets a generated one that does not clash with existing names.
            string name = item.Name;
            if (name == null)
            {
                name = GenerateXFormName();
                item.Name = name;
            }
			webContentFiles.SetChild(name, (IStreamObject)item.xForm);
			nameTable[name] = item;
			forms.Add(item);
		}

		/// <summary>
		/// Removes a specified XForm from collection.
		/// </summary>
		/// <param name="index">Index of a Xform.</param>
		/// <exception cref="System.ArgumentException"></exception>
		public void Delete(int index)
		{
			// Indexes are 1-based; valid values run from 1 to Count.
			if (index < 1 || index > Count)
				throw new System.ArgumentException("Value outside of collection range only index from 1 to collection length is available");

			string name = null;
			index--;
            // find the name
            foreach (string key in nameTable.Keys)
            {
                // Both sides are reduced to the resource object, so a form wrapped in only one
                // of the two tables still matches, and two different wrappers never do.
                if (ResolveForm(nameTable[key]) == ResolveForm(forms[index]))
                {
                    name = key;
                    break;
                }
            }

			if (name == null)
			{
				throw new System.ArgumentException("Wrong index of removing collection element");
			}
			else
			{
				// Delete the references in content stream
				if (resources.GetContent() != null)
				{
                OperatorSelector opSelector = new OperatorSelector(new Do(name));
				// The Do operators that draw this name are removed from the content first, so the
				// content no longer refers to a resource that is about to be deleted.
				resources.GetContent().Accept(opSelector);

                foreach(Operator op in opSelector.Selected)
                {
                    resources.GetContent().Delete(op.Index);
                }
				}

				// Delete resource item
				IChannelState xForm = webContentFiles[name] as IChannelState;
				// The object is dropped from the resource table and its key is removed from the
				// map. The local list and name table are then updated to match.
				webContentFiles.GetResourceTable().Delete(xForm);
                webContentFiles.RemoveChild(name);

				// Delete it from list
				forms.RemoveAt(index);
				nameTable.Remove(name);
			}
		}

        /// <summary>
        /// Deletes all XForms
        /// </summary>
        public void Delete()
        {
            // Each pass deletes the first form and shrinks Count by one. An empty collection is
            // left unchanged.
            while (Count > 0)
            {
                Delete(1);
            }
        }

		private static object ResolveForm(object value)
		{
			XForm form = value as XForm;
			return form != null ? form.xForm : value;
		}

		private XForm GetXFormByIndex(int index)
		{
			// Get XForm from list by index
			if (index < 1 || index > forms.Count)
				throw new System.ArgumentException("Value outside of collection range only index from 1 to collection length is available");

			index--;
			// Entries start as raw resource objects and are wrapped in an XForm on first access by
			// index.
			XForm result = forms[index] as XForm;
			if (result == null)
			{
				// Find the name
				IChannelState xForm = forms[index] as IChannelState;
				string name = null;
				// Find the key stored with this entry, either as the raw object itself or as an
				// XForm already wrapping it. An existing wrapper is then reused, so both tables
				// hold the same instance.
				foreach (string tmp in nameTable.Keys)
				{
					if (nameTable[tmp] == xForm)
					{
						name = tmp;
						break;
					}
					else
					{
						result = nameTable[tmp] as XForm;
						if (result != null)
						{
							if (result.xForm == xForm)
							{
								name = tmp;
								break;
							}
							else
							{
								result = null;
							}
						}
					}
				}
				if (result == null)
				{
					// Add Result to dictionaries
					result = new XForm(xForm);
					result.SetOwner(this);
				}
				forms[index] = result;
				nameTable[name] = result;

				if (result.Name == null)
					result.Name = name;

			}
			return result;
		}

		internal XForm GetFormByName(string name)
		{
			XForm result;
			// An unknown name yields null rather than an exception. On first access the object is
			// wrapped, and the wrapper is stored back under its name.
			object tmp = nameTable[name];
			if (tmp == null)
			{ 
				return null;
			}
			XForm found = nameTable[name] as XForm;
			if (found == null)
			{
				result = new XForm(nameTable[name] as IChannelState);
				result.SetOwner(this);
				nameTable[name] = result;
			}
			else
			{
				result = found;
			}

			return result;
		}


		/// <summary>
		/// Copies the XForms to the one-dimentional array.
		/// </summary>
		/// <param name="array">Array</param>
		/// <param name="index">Index of the first copied element.</param>
		public void CopyTo(DraneZo.XForm[] array, int index)
		{
			// Enumerating wraps any raw entries. The array needs room for Count elements starting
			// at index.
			foreach (XForm form in this)
			{
				array.SetValue(form, index++);
			}
		}

		/// <summary>
		/// Returns always false.
		/// </summary>
		public bool IsSynchronized { get { return false; } }

		/// <summary>
		/// Gets an object that is used for synchronize access to this collection.
		/// </summary>
		public object SyncRoot { get { return syncObject; }}

		/// <summary>
		/// Returns always false.
		/// </summary>
		public bool IsReadOnly { get { return false; } }

		#region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An IEnumerator object that can be used to iterate through the collection.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return new FormEnumerator(this, forms);
		}

		#endregion

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An IEnumerator object that can be used to iterate through the collection.</returns>
        public IEnumerator<XForm> GetEnumerator()
        {
            // The enumerator works on the live list, not a snapshot, so changes made during
            // enumeration are visible to it.
            return new FormEnumerator(this, forms);
        }

		private sealed class FormEnumerator : IEnumerator<XForm>
		{
			private int position = -1;
			private readonly System.Collections.Generic.List<object> forms;
			private readonly XFormCollection collection;

			public FormEnumerator(XFormCollection collection, System.Collections.Generic.List<object> forms)
			{
				this.forms = forms;
				this.collection = collection;
			}

            /// <summary>
            /// Tries to set the enumerator to the next element of the collection.
            /// </summary>
            /// <returns>True if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.</returns>
			public bool MoveNext()
			{
				// Position keeps advancing past the end. Reading Current after MoveNext returns
				// false fails in the list indexer.
				position = position + 1;
				return (position < forms.Count);
			}

            /// <summary>
            /// Sets the enumerator to its initial position, which is before the first element in the collection.
            /// </summary>
			public void Reset()
			{
				position = -1;
			}

			object IEnumerator.Current { get { return Current; } }

			public XForm Current
			{
				get
				{
					// A raw entry is wrapped here and written back into the shared list, so later
					// reads by index return the same wrapper.
					XForm result = forms[position] as XForm;
					if (result == null)
					{
						result = collection.GetXFormByIndex(position + 1);
					}
					return result;
				}
			}

            public void Dispose()
            {
            }
		}
        #region IXFormCollection Members

        /// <summary>
        /// Deletes the XForm object by the specified name.
        /// </summary>
        /// <param name="name">The name of the XForm object.</param>
        public void Delete(string name)
        {
            for (int i = 0; i < forms.Count; i++)
            {
                // The match is on the resource object behind the entry stored under this name.
                // For an unknown name nothing is removed from the list.
                if (ResolveForm(forms[i]) == ResolveForm(nameTable[name]))
                {
                    forms.RemoveAt(i);
                    break;
                }
            }
            nameTable.Remove(name);

            // Drawing commands are stripped only when the resources have content.
            if (resources.GetContent() != null)
            {
                OperatorSelector opSelector = new OperatorSelector(new Do(name));

                resources.GetContent().Accept(opSelector);

                foreach (Operator op in opSelector.Selected)
                {
                    resources.GetContent().Delete(op.Index);
                }
            }
            webContentFiles.RemoveChild(name);
        }

        /// <summary>
        /// Gets the XForm object from the collection with the specified index.
        /// </summary>
        /// <param name="index">The index of the XForm object to get from the collection.</param>
        /// <returns>The XForm object with the specified index.</returns>
        public XForm this[int index]
        {
            get { return GetXFormByIndex(index); }
        }

        /// <summary>
        /// Gets the XForm object from the collection by the specified name.
        /// </summary>
        /// <param name="name">The name of the required XForm object.</param>
        /// <returns>The XForm object with the specified name.</returns>
        public XForm this[string name]
        {
            get { return GetFormByName(name); }
        }
        #endregion

        /// <summary>
        /// Candidates are "XForm" plus a counter starting at the number of known names, skipping
        /// any name already in the name table or the resource map. For example, with two names and
        /// XForm2 already in the map, XForm2 is rejected and XForm3 is returned. The loop makes at
        /// most one more attempt than there are map keys. If every attempt is taken, the last
        /// candidate tried is returned.
        /// </summary>
        private string GenerateXFormName()
        {
            int n = nameTable.Count;
            INamedValueMap wcf = GetWebContentFiles();
            string name = string.Empty;
            for (int i = 0; i <= wcf.Keys().Count; i++)
            {
                name = "XForm" + n.ToString();
                if (!(nameTable.ContainsKey(name) || wcf.ContainsKey(name)))
                {
                    break;
                }
                n++;
            }
            return name;
        }

        private void AddFormToList(string name)
        {
            INamedValueMap wcf = GetWebContentFiles();
            PdfStream resItem = wcf.GetChild(name).GetAbma();
            if (resItem != null)
            {
                // Only entries whose Subtype is the name "Form" are collected. Entries that are
                // not streams or have no Subtype are skipped.
                IStreamObject subTypeObject = ((INamedValueMap)resItem).GetChild("Subtype");
                if (subTypeObject != null && subTypeObject.GetYuv() != null)
                {
                    if (subTypeObject.GetYuv().GetValue() == "Form")
                    {
                        forms.Add(wcf[name]);
                        // The name table stores the same object as the list, which the reference
                        // comparisons elsewhere rely on.
                        nameTable.Add(name, forms[forms.Count - 1]);
                    }
                }
            }
        }
		
		private INamedValueMap GetWebContentFiles()
		{
			return webContentFiles;
		}
        #region public function
        /// <summary>
        /// Get the name of the XForm object.
        /// </summary>
        /// <param name="form">XForm to look for.</param>
        /// <returns>The name of the XForm.</returns>
        public string GetFormName(XForm form)
        {
            // The match is by object id, not by reference, so raw entries and wrappers both
            // compare correctly. Entries for which GetWav returns null are skipped.
            foreach (string name in GetWebContentFiles().Keys())
            {
                IStreamObject item = GetWebContentFiles()[name];
                if (item.GetWav() != null && item.GetWav().GetObjectId() == form.xForm.GetObjectId())
                {
                    return name;
                }
            }
            return null;
        }
        #endregion
        #region Interanl functions
        /// <summary>
        /// Any missing piece gives false instead of an exception.
        /// </summary>
        internal bool IsFormObject(string key)
        {
            if (GetWebContentFiles() == null)
            {
                return false;
            }
            if (key == null)
            {
                return false;
            }
            if (!GetWebContentFiles().ContainsKey(key))
            {
                return false;
            }
            INamedValueMap dict = GetWebContentFiles()[key].GetDictionary();
            if (dict == null)
            {
                return false;
            }
            if (!dict.ContainsKey("Subtype"))
            {
                return false;
            }
            INamedValue subtypeMap = dict["Subtype"].GetYuv();
            if (subtypeMap == null)
            {
                return false;
            }
            return subtypeMap.GetValue() == "Form";
        }
        #endregion

        /// <summary>
        /// Clears values of the XFormCollection.
        /// </summary>
        public void Clear()
        {
            Delete();
        }

        /// <summary>
        /// Determines whether the XFormCollection contains a specific value.
        /// </summary>
        /// <param name="item">The Object to locate in the XFormCollection.</param>
        /// <returns>True if item is found in the XFormCollection; otherwise, false.</returns>
        public bool Contains(XForm item)
        {
            if (item == null)
            {
                return false;
            }
            if (item.Name == null)
            {
                return false;
            }
            // Containment is checked by name only, so a different XForm carrying a name already in
            // use counts as contained.
            return nameTable.ContainsKey(item.Name);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the XFormCollection.
        /// </summary>
        /// <param name="item">The Object to remove from the XFormCollection.</param>
        /// <returns>True if item is successfully removed; otherwise, false. This method also returns false if item was not found in the XFormCollection.</returns>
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
        /// Frees all memory (Complex).
        /// </summary>
        public void FreeMemory()
        {
            // Each wrapper is swapped back for its underlying object before it is disposed, so a
            // later access wraps the object again.
            DraneZo.XForm xform;
            for (int i = 0; i < forms.Count; i++)
            {
                xform = forms[i] as DraneZo.XForm;
                if (xform != null)
                {
                    forms[i] = xform.xForm;
                    xform.Dispose();
                }
            }
            // The keys are copied first because the loop writes new values into the name table.
            foreach (string k in new System.Collections.Generic.List<string>(nameTable.Keys))
            {
                xform = nameTable[k] as DraneZo.XForm;
                if (xform != null)
                {
                    nameTable[k] = xform.xForm;
                    xform.Dispose();
                }
            }
        }

        #region Form Data Export and Import

        internal System.Collections.Generic.Dictionary<string, FormXObject> ExportFields(ExportFieldsOptions options, FieldSerializationResult result)
        {
            System.Collections.Generic.Dictionary<string, FormXObject> formsData = new System.Collections.Generic.Dictionary<string, FormXObject>();
            
			// Enumeration wraps every entry. A form that throws is skipped, and forms sharing a
			// name keep only the last export.
			foreach (XForm form in this)
            {
                try
                {
                    FormXObject formData = form.ExportFormField(options, result);
                    if (formData != null)
                    {
                        formsData[form.Name] = formData;
                    }
                }
                catch
                {
                    // Skip forms that fail to export
                }
            }
            
			// Null, not an empty dictionary, means nothing was exported.
			return formsData.Count > 0 ? formsData : null;
        }

        internal void ImportFields(System.Collections.Generic.Dictionary<string, FormXObject> formDataDict, ImportOptions2 options, FieldSerializationResult result)
        {
            // Null or empty input is a no-op.
            if (formDataDict == null || formDataDict.Count == 0)
                return;
            
			foreach (var kvp in formDataDict)
            {
                try
                {
                    XForm form = DraneZo.XForm.CreateFromFormData(this.GetWebContentFiles(), kvp.Value, options, result);
                    if (form != null)
                    {
                        // The name is set from the key before adding, so Add does not generate a
                        // new one.
                        form.Name = kvp.Key;
                        this.Add(form);
                    }
                }
                catch
                {
                    // Skip forms that fail to import
                }
            }
        }

        #endregion
    }
}
