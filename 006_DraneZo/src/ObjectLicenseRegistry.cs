using System.Collections.Generic;

/// <summary>
/// Keeps the license state recorded for documents, sessions, hosts and exporters, keyed by their hash code.
/// </summary>
internal sealed class ObjectLicenseRegistry
{
	private Dictionary<int, ValueHolder23> entries;

	private static ObjectLicenseRegistry instance;

	private ObjectLicenseRegistry()
	{
		entries = new Dictionary<int, ValueHolder23>();
	}

	private static object syncRoot = new object();

	/// <summary>
	/// Gets the single registry instance, creating it on first use.
	/// </summary>
	/// <returns>The registry.</returns>
	internal static ObjectLicenseRegistry Instance()
	{
		if (instance == null)
		{
			lock (syncRoot)
			{
				if (instance == null)
				{
					instance = new ObjectLicenseRegistry();
				}
			}
		}
		return instance;
	}

	/// <summary>
	/// Records the specified entry for the owner.
	/// </summary>
	/// <param name="entry">The entry to record.</param>
	/// <param name="owner">The owning object.</param>
	/// <returns><see langword="true"/> if the owner is of a supported type; otherwise, <see langword="false"/>.</returns>
	public bool Register(ValueHolder23 entry, object owner)
	{
		if (!(owner is DomDocument) && !(owner is DisposableBase2) && !(owner is DocumentSession2) && !(owner is ServiceHost) && !(owner is Exporter))
		{
			return false;
		}
		int hash = owner.GetHashCode();
		lock (syncRoot)
		{
			if (entries.ContainsKey(hash))
			{
				entries[hash] = entry;
			}
			else
			{
				entries.Add(hash, entry);
			}
		}
		return true;
	}

	/// <summary>
	/// Records a licensed entry for the owner.
	/// </summary>
	/// <param name="owner">The owning object.</param>
	/// <returns><see langword="true"/> if the owner is of a supported type; otherwise, <see langword="false"/>.</returns>
	public bool Register(object owner)
	{
		ValueHolder23 entry = new ValueHolder23();
		entry.First = LicenseState.Licensed;
		entry.Second = new byte[0];
		entry.Index = entry.GetHashCode() ^ 78077268 ^ 127116514 ^ 106380833;
		return Register(entry, owner);
	}

	/// <summary>
	/// Finds the entry recorded for the owner.
	/// </summary>
	/// <param name="owner">The owning object.</param>
	/// <returns>The entry, or <see langword="null"/> if none is recorded or the owner is of an unsupported type.</returns>
	public ValueHolder23 Find(object owner)
	{
		if (!(owner is DomDocument) && !(owner is DisposableBase2) && !(owner is DocumentSession2) && !(owner is ServiceHost) && !(owner is Exporter))
		{
			return null;
		}
		int hash = owner.GetHashCode();
		if (!entries.ContainsKey(hash))
		{
			return null;
		}
		return entries[hash];
	}

	/// <summary>
	/// Finds the entry recorded under the specified hash code.
	/// </summary>
	/// <param name="hash">The hash code of the owner.</param>
	/// <returns>The entry, or <see langword="null"/> if none is recorded.</returns>
	public ValueHolder23 FindByHash(int hash)
	{
		if (!entries.ContainsKey(hash))
		{
			return null;
		}
		return entries[hash];
	}
}
