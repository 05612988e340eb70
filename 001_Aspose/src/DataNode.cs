/*
 * Base of a node tree that can be rendered as JSON text and searched along a path of property
 * names. Collect descends through objects by following names from the path. It passes through
 * arrays without using up a path step. At the target depth it gathers the named values into one
 * result list per name.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

internal abstract class DataNode
{
	internal abstract ValueKind2 GetKind();

	internal abstract object GetValue();

	internal abstract DataNode GetChild();

	internal bool IsHidden;

	internal int Ordinal = -1;

	internal virtual void SetHidden(bool hidden)
	{
		IsHidden = hidden;
	}

	public override string ToString()
	{
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			StreamWriter writer = new StreamWriter(memoryStream, Encoding.Unicode);
			JsonWriter jsonWriter = new JsonWriter(writer, string.Empty, false);
			jsonWriter.WriteValue(this, string.Empty);
			writer.Flush();
			if (memoryStream.Length > 0L)
			{
				// A StreamWriter with Encoding.Unicode writes an FF FE byte-order mark first;
				// skipping those 2 bytes keeps the mark out of the returned text.
				int offset = ((memoryStream.GetBuffer()[0] != byte.MaxValue) ? 0 : 2);
				return Encoding.Unicode.GetString(memoryStream.GetBuffer(), offset, (int)memoryStream.Length - offset);
			}
			return string.Empty;
		}
		catch
		{
			// Any failure while writing returns null instead of throwing.
			return null;
		}
		finally
		{
			StreamUtilities.CloseStream(memoryStream);
		}
	}

	public void Collect(string[] path, int depth, int targetDepth, string[] names, List<DataNode>[] results)
	{
		if (IsHidden || depth > targetDepth)
		{
			return;
		}
		int index;
		switch (GetKind())
		{
		case ValueKind2.IsObject:
		{
			NamedValueList namedValueList = this as NamedValueList;
			// A single hidden entry anywhere in the object stops the whole search at this object,
			// not just at that entry.
			for (int k = 0; k < namedValueList.Count(); k++)
			{
				if (namedValueList.Entries[k].IsHidden)
				{
					return;
				}
			}
			if (depth == targetDepth)
			{
				for (int j = 0; j < names.Length; j++)
				{
					NamedNode namedNode = namedValueList.FindEntry(names[j]);
					if (namedNode != null)
					{
						if (results[j] == null)
						{
							results[j] = new List<DataNode>();
						}
						// results[j] is created only when names[j] is found, so a name that is
						// never found leaves a null slot. Array values are added element by
						// element.
						if (namedNode.cadn.GetKind() == ValueKind2.IsArray)
						{
							ArrayNode arrayNode = namedNode.cadn as ArrayNode;
							for (int l = 0; l < arrayNode.ItemCount(); l++)
							{
								results[j].Add(arrayNode.baki[l]);
							}
						}
						else
						{
							results[j].Add(namedNode.cadn);
						}
					}
				}
			}
			else
			{
				if (depth >= targetDepth)
				{
					break;
				}
				string name = path[depth];
				NamedNode childNode = namedValueList.FindEntry(name);
				if (childNode != null && !childNode.IsHidden)
				{
					childNode.cadn.Collect(path, depth + 1, targetDepth, names, results);
				}
			}
			break;
		}
		case ValueKind2.IsArray:
		{
			ArrayNode arrayNode2 = this as ArrayNode;
			// Elements are visited at the same depth, so an array does not use up a step of the
			// path.
			for (index = 0; index < arrayNode2.ItemCount(); index++)
			{
				arrayNode2.baki[index].Collect(path, depth, targetDepth, names, results);
			}
			break;
		}
		}
	}
}
