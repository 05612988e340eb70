/*
 * Rewrites references in a document so each one points at a generation actually listed in the page
 * tree. It first collects, for each number (ajve), the generations (ajvh) the page tree entries
 * give. It then walks from an anchor of the core document, and GetTarget picks the target for
 * every reference. Run frees the document's memory only if at least one reference was moved to a
 * different generation.
 */
using System.Collections.Generic;

internal sealed class ObjectReferenceTracker : AnchorResolver
{
	private readonly Dictionary<int, List<int>> generationsByObject;

	private readonly PageTree pageTree;

	private readonly DraneZo.Document document;

	private readonly List<int> resolvedObjects;

	public ObjectReferenceTracker(DraneZo.Document document)
	{
		this.document = document;
		generationsByObject = new Dictionary<int, List<int>>();
		pageTree = this.document.coreDocument.__ncbd6926d3dff3920e619abe1().GetStyle();
		resolvedObjects = new List<int>();
	}

	public void Run()
	{
		CollectEntries();
		ResolveAnchor(document.coreDocument.__n88188d1bde0cbd46c107d82b().__n184f102958b97e4d74eab967().__n608bcdc2fe0841cbcc3e1aa2());
		if (resolvedObjects.Count > 0)
		{
			document.FreeMemory();
		}
	}

	private void CollectEntries()
	{
		// Repeated numbers collect every generation in entry order, including duplicates.
		foreach (Annotation3 entry in pageTree.__n17a7c16d3e199858046a4310())
		{
			List<int> generations;
			if (generationsByObject.TryGetValue(entry.ajve(), out generations))
			{
				generations.Add(entry.ajvh());
			}
			else
			{
				generationsByObject[entry.ajve()] = new List<int> { entry.ajvh() };
			}
		}
	}

	/// <summary>
	/// Accepts every key, so no entry is skipped.
	/// </summary>
	protected override bool __n785cdde5bf6ed32515b1095f(INamedNodeCollection collection, string key)
	{
		return true;
	}

	protected override IFlowNode GetTarget(IFlowNode node)
	{
		List<int> generations;
		// A number with no listed generations is looked up in the page tree as given.
		if (!generationsByObject.TryGetValue(node.GetDepth(), out generations) || generations == null || generations.Count == 0)
		{
			return pageTree.__na12032b32c74bcc2f147554e(node.GetDepth(), node.GetIndex());
		}
		foreach (int generation in generations)
		{
			if (generation == node.GetIndex())
			{
				return node;
			}
		}
		// For example, listed [0, 2] with index 1 throws, while listed [3] with index 1 fetches
		// generation 3 and records it.
		if (generations.Count > 1)
		{
			throw new DraneZo.InvalidPdfFileFormatException(string.Format(StringTable5.Lookup(-844453523), node.GetDepth()));
		}
		IFlowNode target = pageTree.__na12032b32c74bcc2f147554e(node.GetDepth(), generations[0]);
		if (target != null)
		{
			resolvedObjects.Add(target.GetDepth());
		}
		return target;
	}

	/// <summary>
	/// Also counts as changed when both wrapped nodes exist and their indices differ.
	/// </summary>
	protected override bool IsChanged(PdfObject first, PdfObject second)
	{
		if (base.IsChanged(first, second))
		{
			return true;
		}
		IFlowNode firstNode = first.__nbad25f458777881a9093bb20();
		IFlowNode secondNode = second.__nbad25f458777881a9093bb20();
		if (firstNode != null && secondNode != null)
		{
			return firstNode.GetIndex() != secondNode.GetIndex();
		}
		return false;
	}
}
