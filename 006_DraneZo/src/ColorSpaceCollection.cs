/*
 * Builds or reads a shading-style dictionary that holds a color space, an optional background
 * color, an optional bounding rectangle, an extend flag and one or more functions. The constructor
 * checks its inputs and writes the dictionary entries. When the object wraps an existing
 * dictionary instead, the getters decode entries on first use and cache them in the private
 * fields, so later calls return the same instance. BuildColorSpaces returns the functions passed
 * to the constructor, or loads them from the stored entry and checks each one.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal class ColorSpaceCollection : PdfDictionary, IAttributeCollection, INamedNodeCollection, PdfObject, INodeContainer, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
	private IAnnotationCollection2 background;

	private IRectangleNode boundingBox;

	private IBufferOperations colorSpace;

	private IVector[] functions;

	public ColorSpaceCollection(INodeContainer owner, IBufferOperations space, IAnnotationCollection2 backgroundColor, IVector[] functionList)
		: base(owner)
	{
		if (space == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844161490));
		}
		// The background color must have exactly as many components as the color space, so a
		// three-component space rejects a one-component background.
		if (backgroundColor != null && space.GetComponentCount() != backgroundColor.GetComponentCount())
		{
			throw new ArgumentException(StringTable5.Lookup(-844161485));
		}
		// The dictionary stores the color space state, not the IBufferOperations object;
		// GetAttributeList rebuilds the object from that entry through ColorSpaceLoader.
		Add(StringTable5.Lookup(-845037446), space.GetState());
		if (backgroundColor != null)
		{
			Add(StringTable5.Lookup(-844740068), PdfObjectFactory.CreateArray(owner, backgroundColor.GetComponents()));
		}
		functions = functionList;
		// A single function is stored directly as the entry value, while any other count,
		// including zero, is wrapped in an array. An empty list therefore produces an empty array.
		if (functions.Length == 1)
		{
			// Each function must be non-null and have dimension 1 or 2; otherwise the whole
			// construction fails before the function entry is added.
			if (functions[0] == null || (functions[0].GetDimension() != 1 && functions[0].GetDimension() != 2))
			{
				throw new ArgumentException(StringTable5.Lookup(-844164206));
			}
			Add(StringTable5.Lookup(-845003022), functions[0]);
			return;
		}
		IItemList3 array = PdfObjectFactory.CreateArray(owner);
		for (int i = 0; i < functions.Length; i++)
		{
			if (functions[i] == null || (functions[i].GetDimension() != 1 && functions[i].GetDimension() != 2))
			{
				throw new ArgumentException(StringTable5.Lookup(-844164206));
			}
			array.Append(functions[i]);
		}
		Add(StringTable5.Lookup(-845003022), array);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ShadingKind GetNamedItems()
	{
		// Reads the stored entry as an integer and casts it to ShadingKind without checking the
		// range, so an unknown number becomes an unnamed enum value.
		return (ShadingKind)Get(StringTable5.Lookup(-845037460)).AsNumber().GetIntValue();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IBufferOperations GetAttributeList()
	{
		if (colorSpace == null)
		{
			PdfObject value = Get(StringTable5.Lookup(-845037446));
			colorSpace = ColorSpaceLoader.Load(GetOwner(), value);
		}
		return colorSpace;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IAnnotationCollection2 GetNodeMap()
	{
		// The background stays null when the entry is absent. It is decoded against the color
		// space from GetAttributeList, so the color space entry must be readable.
		if (background == null && Contains(StringTable5.Lookup(-844740068)))
		{
			background = PdfObjectFactory.CreateCollection(Get(StringTable5.Lookup(-844740068)).AsArray(), GetAttributeList());
		}
		return background;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IRectangleNode GetChildren()
	{
		if (boundingBox == null && Contains(StringTable5.Lookup(-845037437)))
		{
			boundingBox = PdfObjectFactory.CreateRectangle(Get(StringTable5.Lookup(-845037437)).AsArray());
		}
		return boundingBox;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IToggleable2 GetEnumerator()
	{
		// A missing entry yields a new false boolean rather than null.
		if (Contains(StringTable5.Lookup(-844161334)))
		{
			return Get(StringTable5.Lookup(-844161334)).AsBoolean();
		}
		return PdfObjectFactory.CreateBoolean(false);
	}

	public IVector[] BuildColorSpaces()
	{
		// The functions cache is already filled when the object came from the constructor, so the
		// checks below apply only to a parsed dictionary.
		if (functions == null)
		{
			PdfObject value = Get(StringTable5.Lookup(-845003022));
			if (value == null)
			{
				throw new InvalidOperationException(StringTable5.Lookup(-844161705));
			}
			if (value.IsArray())
			{
				IItemList3 array = value.AsArray();
				functions = new IVector[array.Count()];
				for (int i = 0; i < array.Count(); i++)
				{
					functions[i] = PdfObjectFactory.CreateFunction(array[i].AsFlowNode());
					// Array elements must each have dimension 1 and count 1; a single function
					// only needs dimension 1.
					if (functions[i].GetDimension() != 1 || functions[i].GetCount() != 1)
					{
						throw new InvalidOperationException(StringTable5.Lookup(-844161685));
					}
				}
			}
			else if (value.IsDictionary() || value.IsStream())
			{
				IFlowNode node = value.AsFlowNode();
				if (node == null)
				{
					// A plain dictionary with no stream is wrapped in a new stream built from the
					// container's default style, with length 0, so CreateFunction always receives
					// a node.
					node = PdfObjectFactory.CreateStream(value.GetContainer(), value.GetContainer().GetStyle().GetDefaultValue(), 0, value);
				}
				functions = new IVector[1];
				functions[0] = PdfObjectFactory.CreateFunction(node);
				if (functions[0].GetDimension() != 1)
				{
					throw new InvalidOperationException(StringTable5.Lookup(-844161685));
				}
			}
			else
			{
				throw new NotSupportedException(StringTable5.Lookup(-844161789));
			}
		}
		return functions;
	}
}
