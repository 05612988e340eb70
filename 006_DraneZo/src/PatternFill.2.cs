using System;
using System.Collections.Generic;

/// <summary>
/// Pattern color space: a tiling pattern and, when one exists, an underlying space with its current
/// color.
/// </summary>
internal sealed class PatternFill : ColorSpaceBase
{
	private readonly ITextNode name;
	private readonly PatternObject pattern;
	private readonly ISampleSource underlyingSpace;
	private IPageContent activePattern;
	private static readonly double[] EmptyParameters = new double[0];

	/// <summary>
	/// Always builds a colored pattern. boundingBox must hold exactly four numbers, or an
	/// ArgumentException is thrown.
	/// </summary>
	public PatternFill(IPropertyMap resources, IGraphicsSource content, double[] boundingBox, double xStep, double yStep)
	{
		if (boundingBox.Length != 4)
		{
			throw new ArgumentException(StringTable2.GetString(734282038));
		}
		IElementList box = ObjectFactory.CreateArray((IDataSource)resources);
		for (int i = 0; i < boundingBox.Length; i++)
		{
			box.Add((IDocumentNode)ObjectFactory.CreateNumber(boundingBox[i]));
		}
		AnnotationList horizontalStep = ObjectFactory.CreateNumber(xStep);
		AnnotationList verticalStep = ObjectFactory.CreateNumber(yStep);
		pattern = ObjectFactory.CreatePattern(resources, PaintType.Colored, content, box, horizontalStep, verticalStep, out name);
	}

	/// <summary>
	/// colorSpace must report the Pattern kind. With an underlying space the pattern is uncolored;
	/// otherwise it is colored.
	/// </summary>
	public PatternFill(IPropertyMap resources, ISampleSource colorSpace, IGraphicsSource content, double[] boundingBox, double xStep, double yStep)
	{
		if (colorSpace.GetFilter() != ColorSpaceKind.Pattern)
		{
			throw new ArgumentException(StringTable2.GetString(734282027));
		}
		PatternColorSpace patternSpace = (PatternColorSpace)(object)colorSpace;
		if (boundingBox.Length != 4)
		{
			throw new ArgumentException(StringTable2.GetString(734282038));
		}
		IElementList box = ObjectFactory.CreateArray((IDataSource)resources);
		for (int i = 0; i < boundingBox.Length; i++)
		{
			box.Add((IDocumentNode)ObjectFactory.CreateNumber(boundingBox[i]));
		}
		AnnotationList horizontalStep = ObjectFactory.CreateNumber(xStep);
		AnnotationList verticalStep = ObjectFactory.CreateNumber(yStep);
		name = ObjectFactory.CreateName(StringTable2.GetString(734283466));
		if (patternSpace.GetUnderlyingSpace() != null)
		{
			pattern = ObjectFactory.CreatePattern(resources, PaintType.Uncolored, content, box, horizontalStep, verticalStep, out name);
		}
		else
		{
			pattern = ObjectFactory.CreatePattern(resources, PaintType.Colored, content, box, horizontalStep, verticalStep, out name);
		}
		// This is assigned before SetActivePattern, which reads it through GetPatternDefinition
		// and throws when it is null.
		underlyingSpace = patternSpace.GetUnderlyingSpace();
		if (underlyingSpace != null)
		{
			SetActivePattern(GetPatternDefinition().GetMatte());
		}
	}

	/// <summary>
	/// Finds an existing pattern among the keys of resources.GetPrevious(). Throws when that map is
	/// null or no key equals patternName.
	/// </summary>
	public PatternFill(ISampleSource colorSpace, ITextNode patternName, IPropertyMap resources)
	{
		if (colorSpace.GetFilter() != ColorSpaceKind.Pattern)
		{
			throw new ArgumentException(StringTable2.GetString(734282027));
		}
		if (resources.GetPrevious() == null)
		{
			throw new ArgumentException(StringTable2.GetString(734283509));
		}
		foreach (string key in resources.GetPrevious().GetKeys())
		{
			if (patternName.GetText() != key)
			{
				continue;
			}
			pattern = new PatternObject(resources.GetPrevious()[key].GetAncestor());
		}
		if (pattern == null)
		{
			throw new ArgumentException(StringTable2.GetString(734283509));
		}
		name = patternName;
		PatternColorSpace patternSpace = (PatternColorSpace)(object)colorSpace;
		if (patternSpace.GetUnderlyingSpace() != null)
		{
			underlyingSpace = patternSpace.GetUnderlyingSpace();
			// This direct assignment does not go through SetActivePattern's kind check.
			activePattern = underlyingSpace.GetMatte();
		}
	}

	public PatternObject GetShaderCore()
	{
		return pattern;
	}

	public ITextNode GetBrushSource()
	{
		return name;
	}

	public IDocumentHost2 GetSampleLayout()
	{
		return pattern.GetHost();
	}

	public IFieldCollection GetStyleInfo()
	{
		return pattern.GetFields();
	}

	public IPropertyMap GetOrigin()
	{
		return pattern.GetProperties();
	}

	public double GetLowerBound()
	{
		return pattern.GetLowerValue().AsDouble();
	}

	public double GetUpperBound()
	{
		return pattern.GetUpperValue().AsDouble();
	}

	public ISampleSource GetPatternDefinition()
	{
		return underlyingSpace;
	}

	public IPageContent GetActivePattern()
	{
		return activePattern;
	}

	/// <summary>
	/// Only allowed when an underlying space exists. The value's resources must equal that space's
	/// filter kind.
	/// </summary>
	public void SetActivePattern(IPageContent value)
	{
		if (GetPatternDefinition() == null)
		{
			throw new ArgumentException(StringTable2.GetString(734283495));
		}
		if (GetPatternDefinition().GetFilter() != value.GetResources())
		{
			throw new ArgumentException(StringTable2.GetString(734283448));
		}
		activePattern = value;
	}

	/// <summary>
	/// The active pattern's elements come first, and only when there is an underlying space. The
	/// name is always last.
	/// </summary>
	public override IList<IDocumentNode> GetSegments()
	{
		List<IDocumentNode> segments = new List<IDocumentNode>();
		if (GetPatternDefinition() != null)
		{
			foreach (IDocumentNode element in GetActivePattern().GetElements())
			{
				segments.Add(element);
			}
		}
		segments.Add((IDocumentNode)name);
		return segments;
	}

	/// <summary>
	/// A pattern space has no parameters; the same empty array is returned every time.
	/// </summary>
	protected override double[] GetParameterValues()
	{
		return EmptyParameters;
	}

	public override ColorSpaceKind GetKind()
	{
		return ColorSpaceKind.Pattern;
	}
}
