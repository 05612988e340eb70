/*
 * Exposes a document's information entries, held in an INamedValueMap, as typed properties. String
 * properties read and write entries through GetStringEntry and SetStringEntry, where writing null
 * removes the entry. The created and modified timestamps are parsed from their entries on first
 * read and cached in fields. Their setters replace both the cached object and the stored string,
 * and setting the modified timestamp also sets the locked flag. The tag accepts null or one of
 * three fixed values.
 */
using System;

internal sealed class CacheEntryAdapter : IMetadata
{
	private readonly INamedValueMap _entries;

	/// <summary>
	/// Kept per instance, so each document has its own locked flag.
	/// </summary>
	private bool _locked;

	private ITimestamped _createdOn;

	private ITimestamped _modifiedOn;

	/// <summary>
	/// SetStringEntry and the date setters cast this map to DocumentContext, so a map of another
	/// type fails when those run.
	/// </summary>
	public CacheEntryAdapter(INamedValueMap entries)
	{
		if (entries == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581115657));
		}
		_entries = entries;
	}

	/// <summary>
	/// A missing or empty entry makes ReadTimestamp throw before anything is cached, so the field
	/// stays null and the next call tries again.
	/// </summary>
	private ITimestamped GetCreatedTimestamp()
	{
		if (_createdOn == null)
		{
			_createdOn = ReadTimestamp(StringDecoder2.GetString(1580230178));
		}
		return _createdOn;
	}

	/// <summary>
	/// The cache is updated first, so later reads return this object instead of reparsing the
	/// string just written.
	/// </summary>
	private void SetCreatedTimestamp(ITimestamped timestamp)
	{
		_createdOn = timestamp;
		SetStringEntry(StringDecoder2.GetString(1580230178), timestamp.GetSource().ToString());
	}

	private ITimestamped GetModifiedTimestamp()
	{
		if (_modifiedOn == null)
		{
			_modifiedOn = ReadTimestamp(StringDecoder2.GetString(1580230351));
		}
		return _modifiedOn;
	}

	private void SetModifiedTimestamp(ITimestamped timestamp)
	{
		_modifiedOn = timestamp;
		SetStringEntry(StringDecoder2.GetString(1580230351), timestamp.GetSource().ToString());
		// Any change to the modified timestamp marks the adapter locked; within this class only
		// SetLocked(false) clears it.
		SetLocked(true);
	}

	/// <summary>
	/// Returns a timestamp only when the key exists, its value has a text cursor and the cursor's
	/// first token is non-empty; every other case throws EmptyValueException with the key in the
	/// message.
	/// </summary>
	private ITimestamped ReadTimestamp(string key)
	{
		if (_entries.ContainsKey(key))
		{
			ITextCursor cursor = _entries[key].GetEpg();
			if (cursor != null && !string.IsNullOrEmpty(cursor.ReadToken()))
			{
				return PdfObjectFactory.CreateStringTimestamp(cursor);
			}
		}
		throw new DraneZo.EmptyValueException(string.Format(StringDecoder2.GetString(1581115650), key));
	}

	private void SetStringEntry(string key, string value)
	{
		if (value != null)
		{
			_entries.AddChild(key, (IStreamObject)PdfObjectFactory.CreateStringObjectFromText(value, (DocumentContext)_entries));
		}
		else
		{
			_entries.RemoveChild(key);
		}
	}

	private void SetValueEntry(string key, INamedValue value)
	{
		if (value != null)
		{
			_entries.AddChild(key, (IStreamObject)value);
		}
		else
		{
			_entries.RemoveChild(key);
		}
	}

	/// <summary>
	/// Prefers the cursor's token, then the other value form, then the entry's ToString; a missing
	/// key gives null rather than an exception.
	/// </summary>
	private string GetStringEntry(string key)
	{
		IStreamObject entry = _entries.GetChild(key);
		if (entry == null)
		{
			return null;
		}
		if (entry.HasEpg())
		{
			return entry.GetEpg().ReadToken();
		}
		if (entry.HasYuv())
		{
			return entry.GetYuv().GetValue();
		}
		return entry.ToString();
	}

	public INamedValueMap GetParent()
	{
		return _entries;
	}

	public string GetTitle()
	{
		return GetStringEntry(StringDecoder2.GetString(1580725593));
	}

	public void SetTitle(string value)
	{
		SetStringEntry(StringDecoder2.GetString(1580725593), value);
	}

	public string GetSubject()
	{
		return GetStringEntry(StringDecoder2.GetString(1580230188));
	}

	public void SetSubject(string value)
	{
		SetStringEntry(StringDecoder2.GetString(1580230188), value);
	}

	public string GetKeywords()
	{
		return GetStringEntry(StringDecoder2.GetString(1580205256));
	}

	public void SetKeywords(string value)
	{
		SetStringEntry(StringDecoder2.GetString(1580205256), value);
	}

	public string GetAuthor()
	{
		return GetStringEntry(StringDecoder2.GetString(1580205279));
	}

	public void SetAuthor(string value)
	{
		SetStringEntry(StringDecoder2.GetString(1580205279), value);
	}

	public string GetCreator()
	{
		return GetStringEntry(StringDecoder2.GetString(1580205293));
	}

	public void SetCreator(string value)
	{
		SetStringEntry(StringDecoder2.GetString(1580205293), value);
	}

	public string GetProducer()
	{
		return GetStringEntry(StringDecoder2.GetString(1580204299));
	}

	/// <summary>
	/// Writes the same entry that GetProducer reads.
	/// </summary>
	internal void SetCommentRaw(string value)
	{
		SetStringEntry(StringDecoder2.GetString(1580204299), value);
	}

	public DateTime GetCreatedOn()
	{
		return GetCreatedTimestamp().GetDate();
	}

	public void SetCreatedOn(DateTime value)
	{
		// Only Utc is rejected; Local and Unspecified values are accepted.
		if (value.Kind == DateTimeKind.Utc)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581115685));
		}
		SetCreatedTimestamp(PdfObjectFactory.CreateStringTimestamp(value, PdfObjectFactory.CreateEmptyStringObject((DocumentContext)_entries)));
	}

	public TimeSpan GetTimeout()
	{
		return GetCreatedTimestamp().GetOffset();
	}

	/// <summary>
	/// Rebuilds the created timestamp from the current date with the new offset; GetCreatedOn
	/// throws when no created entry exists yet, so a date must be stored first.
	/// </summary>
	public void SetTimeout(TimeSpan value)
	{
		ITimestamped timestamp = PdfObjectFactory.CreateStringTimestamp(GetCreatedOn(), PdfObjectFactory.CreateEmptyStringObject((DocumentContext)_entries));
		timestamp.SetOffset(value);
		SetCreatedTimestamp(timestamp);
	}

	public DateTime GetModifiedOn()
	{
		return GetModifiedTimestamp().GetDate();
	}

	public void SetModifiedOn(DateTime value)
	{
		if (value.Kind == DateTimeKind.Utc)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581115685));
		}
		SetModifiedTimestamp(PdfObjectFactory.CreateStringTimestamp(value, PdfObjectFactory.CreateEmptyStringObject((DocumentContext)_entries)));
	}

	public TimeSpan GetModifiedOffset()
	{
		return GetModifiedTimestamp().GetOffset();
	}

	/// <summary>
	/// Same rebuild as SetTimeout for the modified timestamp, so it also sets the locked flag.
	/// </summary>
	public void SetModifiedOffset(TimeSpan value)
	{
		ITimestamped timestamp = PdfObjectFactory.CreateStringTimestamp(GetModifiedOn(), PdfObjectFactory.CreateEmptyStringObject((DocumentContext)_entries));
		timestamp.SetOffset(value);
		SetModifiedTimestamp(timestamp);
	}

	public bool IsLocked()
	{
		return _locked;
	}

	public void SetLocked(bool value)
	{
		_locked = value;
	}

	public string GetTag()
	{
		return GetStringEntry(StringDecoder2.GetString(1580230365));
	}

	public void SetTag(string value)
	{
		// Null removes the entry without checking it against the allowed values.
		if (value == null)
		{
			SetValueEntry(StringDecoder2.GetString(1580230365), null);
			return;
		}
		if (value != StringDecoder2.GetString(1580205839) && value != StringDecoder2.GetString(1581240285) && value != StringDecoder2.GetString(1580339314))
		{
			throw new ArgumentException(StringDecoder2.GetString(1581115840), StringDecoder2.GetString(1581115888));
		}
		// Writes only when the value differs from the stored one, so setting the current tag
		// leaves the map untouched.
		if (GetTag() != value)
		{
			SetValueEntry(StringDecoder2.GetString(1580230365), PdfObjectFactory.CreateName(value));
		}
	}
}
