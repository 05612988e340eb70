/*
 * Serialization surrogate for ImageAttributes that writes no attribute data. It stores a clone in
 * a static dictionary under a new GUID key and serializes only that key. Deserialization looks the
 * key up and removes it, so the data can be restored once and only within the same process;
 * otherwise the result is null.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.Serialization;

internal sealed partial class SurrogateContainer : SurrogateSelectorBase
{
	private sealed partial class ImageAttributesSurrogate : ISerializationSurrogate
	{
		static ImageAttributesSurrogate()
		{
			attributesCache = new SyncDictionary<string, ImageAttributes>();
		}

		public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
			ImageAttributes attributes = obj as ImageAttributes;
			if (attributes == null)
			{
				return;
			}
			Guid id = Guid.NewGuid();
			string key = id.ToString();
			if (attributesCache.TryAdd(key, (ImageAttributes)attributes.Clone()))
			{
				info.AddValue(StringTable.GetString(243923430), key);
			}
		}

		public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			string key = info.GetString(StringTable.GetString(243923430));
			if (string.IsNullOrEmpty(key))
			{
				return null;
			}
			ImageAttributes attributes;
			if (attributesCache.TryGetValue(key, out attributes))
			{
				attributesCache.Remove(key);
			}
			return attributes;
		}
	}
}
