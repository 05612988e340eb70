/*
 * Keeps a list of font sources and rebuilds a FontSourceSet from their stream sources every time
 * the list is replaced. The folder setters wrap each path in a FolderFontSource and go through
 * SetFontSources, which applies the list with caching on; ApplyFontSources with forceRefresh true
 * rebuilds it with caching off. GetFontSourceSet and IsCacheEnabled report the result of the last
 * apply, and the set stays null until one has run.
 */
using System.Collections;
using System.Diagnostics;

namespace Aspose.Diagram
{
	public class IndividualFontConfigs
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private FontSourceBase[] fontSources;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private FontSourceSet fontSourceSet;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool cacheEnabled = true;

		public IndividualFontConfigs()
			: base()
		{
		}

		public void SetFontFolder(string fontFolder, bool recursive)
		{
			// A one-element array, so any earlier sources are replaced by this single folder.
			SetFontSources(new FontSourceBase[1]
			{
				new FolderFontSource(fontFolder, recursive)
			});
		}

		public void SetFontFolders(string[] fontFolders, bool recursive)
		{
			FontSourceBase[] array = new FontSourceBase[fontFolders.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = new FolderFontSource(fontFolders[i], recursive);
			}
			SetFontSources(array);
		}

		public void SetFontSources(FontSourceBase[] sources)
		{
			ApplyFontSources(sources, false);
		}

		internal void ApplyFontSources(FontSourceBase[] sources, bool forceRefresh)
		{
			// The caller's array is kept as is, not copied.
			fontSources = sources;
			RefreshFontSourceSet(forceRefresh);
		}

		[ConditionalWrite(false)]
		public FontSourceBase[] GetFontSources()
		{
			// Entries are Clone() results in a new array, so replacing entries in the result
			// leaves the stored list unchanged.
			FontSourceBase[] array = new FontSourceBase[fontSources.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (FontSourceBase)fontSources[i].Clone();
			}
			return array;
		}

		[ConditionalWrite(false)]
		internal StreamSource[] CollectFontFiles()
		{
			ArrayList arrayList = new ArrayList();
			FontSourceBase[] fontSources = GetFontSources();
			for (int i = 0; i < fontSources.Length; i++)
			{
				ArrayList arrayList2 = fontSources[i].GetStreamSources();
				foreach (StreamSource item in arrayList2)
				{
					arrayList.Add(item);
				}
			}
			StreamSource[] array = new StreamSource[arrayList.Count];
			for (int j = 0; j < arrayList.Count; j++)
			{
				array[j] = (StreamSource)arrayList[j];
			}
			return array;
		}

		[ConditionalWrite(false)]
		private void RefreshFontSourceSet(bool forceRefresh)
		{
			// SetFontSources passes false, so cacheEnabled ends up true; only forceRefresh true
			// turns it off.
			cacheEnabled = !forceRefresh;
			fontSourceSet = new FontSourceSet(CollectFontFiles(), cacheEnabled);
		}

		internal FontSourceSet GetFontSourceSet()
		{
			return fontSourceSet;
		}

		internal bool IsCacheEnabled()
		{
			return cacheEnabled;
		}
	}
}
