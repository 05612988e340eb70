using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
	/// <summary>Represents collection of known type font file system folders that form a font source. Use FontRepository class methods in order to add FontFolder instances to collection.</summary>
	public sealed class FontSourceCollection : ICollection<FontSource>, IEnumerable<FontSource>, System.Collections.IEnumerable
	{
		/// <summary>
		/// Instances are created only inside the library. Callers reach the collection through the
		/// FontRepository class.
		/// </summary>
		internal FontSourceCollection()
		{
		}

		/// <summary>
		/// Handlers added through AddChangeHandler. OnCollectionModified invokes them with
		/// EventArgs.Empty after a change.
		/// </summary>
		private EventHandler changed;

		private List<FontSource> fontSources = new List<FontSource>();

		private readonly object syncRoot = new object();

		internal void AddChangeHandler(EventHandler value)
		{
			changed += value;
		}

		internal void RemoveChangeHandler(EventHandler value)
		{
			changed -= value;
		}

		/// <summary>Gets elements count in collection</summary>
		public int Count => fontSources.Count;

		/// <summary>Gets an object that can be used to synchronize access to the ICollection</summary>
		public object SyncRoot => syncRoot;

		/// <summary>Gets a value indicating whether access to the System.Collection.ICollection Is synchronized (thread safe).</summary>
		public bool IsSynchronized => false;

		bool ICollection<FontSource>.IsReadOnly => false;

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new FontSourceEnumerator(fontSources);
		}

		public IEnumerator<FontSource> GetEnumerator()
		{
			return new FontSourceEnumerator(fontSources);
		}

		public void CopyTo(FontSource[] array, int index)
		{
			FontSource fontSource = null;
			foreach (FontSource item in this)
			{
				array.SetValue(fontSource = item, index++);
			}
		}

		/// <summary>Add a font repository to the collection.</summary>
		/// <param name="fontSource">Font source to add.</param>
		public void Add(FontSource fontSource)
		{
			// Folder sources are also written into the global FontConfiguration path list so
			// rendering can find them. Other source kinds only join the local list.
			if (fontSource is FolderFontSource)
			{
				List<string> list = new List<string>(FontConfiguration.GetInstance().CloneFontPaths());
				List<string> list2 = new List<string>();
				foreach (string item in list)
				{
					list2.Add(item.ToLower());
				}
				// The duplicate check ignores case, so "C:\Fonts" is not added again when
				// "c:\fonts" is already configured. Existing entries keep their casing.
				if (!list2.Contains((fontSource as FolderFontSource).FolderPath.ToLower()))
				{
					list.Add((fontSource as FolderFontSource).FolderPath);
				}
				// The path list is written back even when nothing was appended and even when the
				// source is already in the local list.
				FontConfiguration.GetInstance().SetFontPaths(list.ToArray(), true);
			}
			// The local list uses default equality. The change event fires only when the source
			// was actually added.
			if (!fontSources.Contains(fontSource))
			{
				fontSources.Add(fontSource);
				OnCollectionModified();
			}
		}

		/// <summary>Clear all the known type font file system folders.</summary>
		public void Clear()
		{
			// This empties the global font paths as well as the local list. It passes false where
			// Add and Delete pass true.
			FontConfiguration.GetInstance().SetFontPaths(new string[0], false);
			fontSources.Clear();
			OnCollectionModified();
		}

		/// <summary>Deletes a specific known type font file system folder.</summary>
		/// <param name="fontSource">FontFolder instance to remove.</param>
		public void Delete(FontSource fontSource)
		{
			if (fontSource is FolderFontSource)
			{
				List<string> list = new List<string>(FontConfiguration.GetInstance().CloneFontPaths());
				List<string> list2 = new List<string>();
				foreach (string item in list)
				{
					// Every configured path equal to the folder, ignoring case, is dropped, so
					// duplicate entries all go.
					if (!item.ToLower().Equals((fontSource as FolderFontSource).FolderPath.ToLower()))
					{
						list2.Add(item);
					}
				}
				FontConfiguration.GetInstance().SetFontPaths(list2.ToArray(), true);
			}
			fontSources.Remove(fontSource);
			OnCollectionModified();
		}

		internal void DeleteAt(int index)
		{
			// The index is 1-based, like the indexer: 1 removes the first element.
			fontSources.RemoveAt(index - 1);
			OnCollectionModified();
		}

		/// <summary>Index of folder to access in collection.</summary>
		/// <exception cref="T:System.IndexOutOfRangeException">Thrown in case folder index is out of range of collection size.</exception>
		public FontSource this[int index]
		{
			get
			{
				// The indexer is 1-based, so valid indexes run from 1 to Count. Index 0 throws.
				if (index <= 0 || index > fontSources.Count)
				{
					throw new IndexOutOfRangeException(ResourceStrings.GetString(1580902492));
				}
				return fontSources[index - 1];
			}
		}

		private void OnCollectionModified()
		{
			EventHandler handler = changed;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>Determines whether a font source file is in the collection.</summary>
		/// <param name="item">The folder source to locate in the collection.</param>
		/// <returns>True if item is found in the collection; otherwise, false.</returns>
		/// <remarks>This method determines equality by using the default equality comparer, as defined by the object's implementation of the IEquatable<FontSource> generic interface.</remarks>
		public bool Contains(FontSource item)
		{
			return fontSources.Contains(item);
		}

		/// <summary>Removes the first occurrence of a specific object from the ICollection</summary>
		/// <param name="item">The object to remove from the ICollection.</param>
		/// <returns>Returns true if item was successfully removed from the ICollection otherwise, false. This method also returns false if item is not found in the original ICollection</returns>
		public bool Remove(FontSource item)
		{
			bool result = fontSources.Remove(item);
			OnCollectionModified();
			return result;
		}

		/// <summary>
		/// Wraps the List enumerator, so adding or removing sources during a foreach throws
		/// InvalidOperationException on the next MoveNext.
		/// </summary>
		private sealed class FontSourceEnumerator : IEnumerator<FontSource>, IEnumerator, IDisposable
		{
			private IEnumerator<FontSource> enumerator;

			private int position;

			public FontSourceEnumerator(List<FontSource> fontSources)
			{
				enumerator = fontSources.GetEnumerator();
			}

			public bool MoveNext()
			{
				position++;
				return enumerator.MoveNext();
			}

			public void Reset()
			{
				enumerator.Reset();
				position = 0;
			}

			object IEnumerator.Current => enumerator.Current;

			public FontSource Current => enumerator.Current;

			public void Dispose()
			{
			}
		}
	}
}
