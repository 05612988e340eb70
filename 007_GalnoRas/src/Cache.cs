using System;
using System.IO;
using System.Xml.Serialization;
using GalnoRas.Annotation.Domain;

/// <summary>
/// Lazily loads one T from an XML file and writes it back. All access to the cached object goes
/// through SyncRoot.
/// </summary>
class Cache<T> where T : new()
{
	private readonly string _cacheFilePath;
	#pragma warning disable 1591
	protected readonly object SyncRoot = new object();
	#pragma warning restore 1591
	private T _cache;

	/// <summary>
	/// Creates new instance of <see cref="Cache{T}"/> with path to cache-file.
	/// </summary>
	/// <param name="filePath">Path to the cache file.</param>
	public Cache(string filePath)
	{
		if (String.IsNullOrEmpty(filePath))
		{
			throw new ArgumentNullException("filePath");
		}
		_cacheFilePath = filePath;
	}

	/// <summary>
	/// Saves the cache object to file.
	/// </summary>
	protected virtual void SaveCache()
	{
		if (!object.Equals(_cache, default(T)))
		{
			lock (SyncRoot)
			{
				// Checked again inside the lock, because another thread may change _cache between
				// the first check and taking the lock.
				if (!object.Equals(_cache, default(T))) // lock check
				{
					try
					{
						// serialize object
						XmlSerializer serializer = new XmlSerializer(typeof(T));
						using (FileStream fs = new FileStream(_cacheFilePath, FileMode.OpenOrCreate))
						{
							// OpenOrCreate keeps the old contents, so the file is truncated first.
							// Otherwise shorter XML would leave trailing bytes of the previous
							// document.
							fs.SetLength(0);
							serializer.Serialize(fs, _cache);
						}
					}
					catch (Exception e)
					{
						throw new Exception(String.Format("Failed to serialize an object to file: '{0}'.", _cacheFilePath), e);
					}
				}
			}
		}
	}

	/// <summary>
	/// Loads the cache object from file.
	/// </summary>
	protected virtual void LoadCache()
	{
		lock (SyncRoot)
		{
			try
			{
				// deserialize cache
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				if (File.Exists(_cacheFilePath))
				{
					using (FileStream fs = new FileStream(_cacheFilePath, FileMode.OpenOrCreate))
					{
						_cache = (T)serializer.Deserialize(fs);
					}
				}
				else
				{
					// A missing file is created holding a serialized new T, so the next load finds
					// valid XML.
					FileStream fs = File.Create(_cacheFilePath);
					serializer.Serialize(fs, new T());
					fs.Close();
					_cache = new T();
					return;
				}
			}
			catch (Exception e)
			{
				throw new Exception(String.Format("Failed to deserialize an object from file: '{0}'.", _cacheFilePath), e);
			}

			// A null result from Deserialize is replaced with a default instance.
			if (object.Equals(_cache, default(T)))
			{
				_cache = new T();
			}

		}
	}

	/// <summary>
	/// Returns cache object 
	/// </summary>
	/// <returns></returns>
	protected T GetCache()
	{
		lock (SyncRoot)
		{
			if (object.Equals(_cache, default(T)))
			{
				// LoadCache takes SyncRoot again, which works because Monitor locks are
				// re-entrant.
				LoadCache();
			}

            return _cache;
		}

	}
}
