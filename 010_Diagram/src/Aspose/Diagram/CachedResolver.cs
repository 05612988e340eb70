/*
 * Keeps one process-wide, lock-guarded cache that maps an id to a resolver holding a theme's
 * effect scheme, built on the first request from the given diagram model.
 */
namespace Aspose.Diagram
{
	internal sealed class CachedResolver
	{
		private NamedItemContainer effectScheme;

		private CachedResolver(ThemeModel theme) : base()
		{
			this.effectScheme = theme.EffectScheme();
		}

		private static System.Collections.Hashtable cache = new System.Collections.Hashtable();

		public int Id()
		{
			return this.effectScheme.GetIndex();
		}

		public static CachedResolver Get(int id, DiagramModel model)
		{
			ThemeModel theme;

			bool lockTaken = false;

			CachedResolver result;
			System.Collections.Hashtable lockObject = default(System.Collections.Hashtable);
			try
			{
				System.Threading.Monitor.Enter((lockObject = CachedResolver.cache), ref lockTaken);
				// Entries are keyed by id alone, so the model passed on the first call for an id
				// decides the cached entry; if gmw returns no theme for that id, the model's entry
				// at index 0 is used.
				if (!CachedResolver.cache.ContainsKey(id))
				{
					theme = model.gmw(id);
					if (theme == null)
					{
						theme = model[0];
					}

					CachedResolver.cache.Add(id, new CachedResolver(theme));
				}
				result = (CachedResolver)CachedResolver.cache[id];
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(lockObject);
				}
			}

			return result;
		}

		public NamedItemContainer GetSource()
		{
			return this.effectScheme;
		}
	}
}
