using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class FileSearch
{
	/// <summary>
	/// Both lists map to separate JSON keys. Either one may be null, and the shown code does not
	/// require either.
	/// </summary>
	private List<string> vectorStoreIds;

	private List<VectorStore> vectorStores;

	/// <summary>
	/// Gets or sets the IDs of the vector stores.
	/// 
	/// </summary>
	[JsonPropertyName("vector_store_ids")]
	public List<string> VectorStoreIds
	{
		get
		{
			return vectorStoreIds;
		}
		set
		{
			vectorStoreIds = value;
		}
	}

	/// <summary>
	/// Gets or sets the vector stores.
	/// 
	/// </summary>
	[JsonPropertyName("vector_stores")]
	public List<VectorStore> VectorStores
	{
		get
		{
			return vectorStores;
		}
		set
		{
			vectorStores = value;
		}
	}
}
