using System;

/// <summary>
/// Interface for token queue.
/// </summary>
internal interface INodeCollection : System.Collections.Generic.IEnumerable<INamedField>, System.Collections.IEnumerable
{
	/// <summary>
	/// Gets number of tokens in this queue.
	/// </summary>
	/// <returns>Number of tokens in this queue.</returns>
	int Count();

	/// <summary xml:space="preserve">
	/// Gets token from this queue in specified position.
	/// </summary>
	/// <param name="index">Position of token starting from 0.</param>
	/// <returns>Token on specified position.</returns>
	INamedField this[int index] { get; }

	/// <summary>
	/// Gets token sequence represented as array.
	/// </summary>
	/// <returns>Array of tokens from in this queue.</returns>
	INamedField[] ToArray();

	/// <summary xml:space="preserve">
	/// Adds a token.
	/// </summary>
	/// <param name="token">Token to add.</param>
	void Add(INamedField token);

	/// <summary>
	/// Removes a token.
	/// </summary>
	/// <param name="token">Token to remove.</param>
	void Remove(INamedField token);

	/// <summary xml:space="preserve">
	/// Removes the token at the specified position.
	/// </summary>
	/// <param name="index">Token queue index.</param>
	void RemoveAt(int index);
}
