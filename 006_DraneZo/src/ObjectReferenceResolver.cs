/*
 * Resolves object references against the document's cross-reference data. IndexGenerations first
 * records, for each object number, every generation listed by the cursor. Then RewriteNode walks
 * the graph from the catalog root's stream object, and MapTarget uses that index for each
 * reference, so the index must be built first, as ResolveAll does. When at least one reference is
 * redirected to another generation, the document's FreeMemory is called.
 */
using System.Collections.Generic;
using DraneZo;

internal sealed class ObjectReferenceResolver : ReferenceRewriter
{
	private readonly Dictionary<int, List<int>> _generationsByObject;
	private readonly IDocumentCursor _cursor;
	private readonly Document _document;
	private readonly List<int> _rewrittenObjects;

	public ObjectReferenceResolver(Document document)
	{
		_document = document;
		_generationsByObject = new Dictionary<int, List<int>>();
		_cursor = _document.rawDocument.GetCrossReference().GetCursor();
		_rewrittenObjects = new List<int>();
	}

	public void ResolveAll()
	{
		IndexGenerations();
		RewriteNode(_document.rawDocument.GetCatalog().GetRoot().GetStreamObject());
		if (_rewrittenObjects.Count > 0)
			_document.FreeMemory();
	}

	private void IndexGenerations()
	{
		foreach (var record in _cursor.GetRange())
		{
			if (!_generationsByObject.TryGetValue(record.GetSequence(), out var generations))
			{
				_generationsByObject[record.GetSequence()] = new List<int> { record.GetSecondary() };
			}
			else
			{
				generations.Add(record.GetSecondary());
			}
		}
	}

	/// <summary>
	/// Every entry of every map is offered to MapTarget; nothing is filtered by key.
	/// </summary>
	protected override bool ShouldRewriteEntry(INamedValueMap map, string key)
	{
		return true;
	}

	protected override IChannelState MapTarget(IChannelState target)
	{
		// An object number absent from the index falls back to a slice with the reference's own
		// generation.
		if (!_generationsByObject.TryGetValue(target.GetObjectNumber(), out var generations) || generations == null ||
			generations.Count == 0)
			return _cursor.Slice(target.GetObjectNumber(), target.Generation());

		foreach (var generation in generations)
		{
			if (generation == target.Generation())
				return target;
		}

		// Several recorded generations and none matching leaves no single choice, so this is
		// reported as a format error.
		if (generations.Count > 1)
			throw new InvalidPdfFileFormatException(string.Format(StringDecoder2.GetString(1580953886),
				target.GetObjectNumber()));

		// Exactly one generation is recorded but it differs. For example, reference 12 gen 1 with
		// index [0] maps to slice (12, 0), and 12 is recorded.
		var mapped = _cursor.Slice(target.GetObjectNumber(), generations[0]);
		if (mapped != null)
			_rewrittenObjects.Add(mapped.GetObjectNumber());
		return mapped;
	}

	protected override bool HasDifferentOwner(IStreamObject first, IStreamObject second)
	{
		if (base.HasDifferentOwner(first, second))
			return true;

		// Beyond the base check, two objects also differ when both have a state and their
		// generations differ. A missing state on either side does not count as a difference.
		var firstState = first.GetWav();
		var secondState = second.GetWav();
		if (firstState != null && secondState != null)
			return firstState.Generation() != secondState.Generation();

		return false;
	}
}
