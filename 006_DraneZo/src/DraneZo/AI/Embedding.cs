using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Maps one item of an embeddings result; the JSON attributes on each property set the wire names,
/// so renaming a property does not change the payload.
/// </summary>
public class Embedding
{
	private string objectType;

	private int index;

	/// <summary>
	/// Holds whatever the deserializer produced; it stays null when the "embedding" field is
	/// absent.
	/// </summary>
	private List<double> embeddingList;

	/// <summary>
	/// Gets or sets the object type, which is always `embedding`.
	/// 
	/// </summary>
	[JsonPropertyName("object")]
	public string Object
	{
		get
		{
			return objectType;
		}
		set
		{
			objectType = value;
		}
	}

	/// <summary>
	/// Gets or sets the index of the embedding in the list of embeddings.
	/// 
	/// </summary>
	[JsonPropertyName("index")]
	public int Index
	{
		get
		{
			return index;
		}
		set
		{
			index = value;
		}
	}

	/// <summary>
	/// Gets or sets the embedding vector, which is a list of floats.
	/// 
	/// </summary>
	[JsonPropertyName("embedding")]
	public List<double> EmbeddingList
	{
		get
		{
			return embeddingList;
		}
		set
		{
			embeddingList = value;
		}
	}
}
