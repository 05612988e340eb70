namespace DraneZo.Vector;

using System;
using System.Collections.Generic;
using DraneZo;

#pragma warning disable CS1591, CS0108, CS0114, CS1587, CS1572, CS1573, CS0465, CS1570, CS1591, CS1584, CS0105, CS1580


/// <summary>
/// Provides methods for vector graphics extraction from PDF pages.
/// </summary>
public class SvgExtractor
{
    private readonly SvgExtractionOptions _options;
    private readonly SubPathGrouper _grouper;
    /// <summary>
    /// Ids start at 0 and are never reset, so a reused extractor keeps numbering across calls.
    /// </summary>
    private readonly IdCounter _idCounter;

    /// <summary>
    /// Creates <see cref="SvgExtractor"/> instance.
    /// </summary>
    public SvgExtractor()
    {
        _idCounter = new IdCounter();
        _options = new SvgExtractionOptions();
        _grouper = new SubPathGrouper();
    }
    
	/// <summary>
    /// Creates <see cref="SvgExtractor"/> instance.
    /// </summary>
    /// <param name="options">parametrization for vector graphics extraction</param>
    public SvgExtractor(SvgExtractionOptions options)
    {
        _idCounter = new IdCounter();
        _options = options;
        _grouper = new SubPathGrouper();
    }

    /// <summary>
    /// Extracts vector graphics from page by absorber and converts into SVG si string.
    /// </summary>
    /// <param name="absorber">absorber for vector graphic elements</param>
    /// <param name="filter">additional filter for absorbed vector graphic elements</param>
    /// <param name="page">source page</param>
    /// <returns>parts in SVG representation</returns>
    /// <example>
    /// <code>
    /// using var document = new Document(inputFile);
	/// var page = document.Pages[1];
   	/// absorber = new GraphicsAbsorber();
	/// absorber.Visit(page);
	/// var predicate = new Predicate&lt;DraneZo.Vector.GraphicElement&gt;(ge => ge is DraneZo.Vector.SubPath);
	///
	/// var extractor = new SvgExtractor();
	/// var svgStringRepresentation = extractor.Extract(absorber, predicate, page);
    /// </code>
    /// </example>
    public string Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page)
    {
        // The flag stays set on the options object after this call. The page-based overloads never
        // set or clear it.
        _options.SetGenerating(true);
        // Every accepted element goes into one group, so the result is a single SVG.
        var group = _extractPageData(absorber, filter);

        return _extractPageContent(group, page);
    }

    /// <summary>
    /// Extracts vector graphics from page by absorber and converts into SVG.
    /// </summary>
    /// <param name="absorber">absorber for vector graphic elements</param>
    /// <param name="filter">additional filter for absorbed vector graphic elements</param>
    /// <param name="page">source page</param>
    /// <param name="svgFilePath">full path for file resource saving</param>
    /// <example>
    /// <code>
    /// string dataDir = RunExamples.GetDataDir_Vector();
    /// string outFilePath = Path.Combine(dataDir, "result.svg");
    ///
    /// const string inputFile = @"..\..\_input\test_c_16.pdf";
	///
	/// using var document = new Document(inputFile);
	///
	/// var page = document.Pages[1];
	/// var absorber = new GraphicsAbsorber();
	/// absorber.Visit(page);
	/// var predicate = new Predicate&lt;DraneZo.Vector.GraphicElement&gt;(ge => ge is DraneZo.Vector.SubPath);
	///
	/// var extractor = new SvgExtractor();
	/// extractor.Extract(absorber, predicate, page, outFilePath);
    /// </code>
    /// </example>
    public void Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page, string svgFilePath)
    {
        _options.SetGenerating(true);
        var group = _extractPageData(absorber, filter);

        _savePageContent(group, svgFilePath, page);
    }
    
    /// <summary>
    /// Extracts vector graphics from page by elements and converts into SVG si string.
    /// </summary>
    /// <param name="elements">vector graphic elements</param>
    /// <param name="page">source page</param>
    /// <returns>parts in SVG representation</returns>
    /// <example>
    /// <code>
    /// using var document = new Document(inputFile);
	/// var page = document.Pages[1];
   	/// absorber = new GraphicsAbsorber();
	/// absorber.Visit(page);
	/// var elements = new List&lt;DraneZo.Vector.GraphicElement&gt;();
	///
	/// foreach (var element in absorber.Elements) 
	/// { 
	///   if (element is DraneZo.Vector.SubPath)
	///     elements.Add(element); 
	/// }
	///
	/// var extractor = new SvgExtractor();
	/// var svgStringRepresentation = extractor.Extract(elements, page);
    /// </code>
    /// </example>
    public string Extract(IEnumerable<GraphicElement> elements, Page page)
    {
        _options.SetGenerating(true);
        var group = _extractPageData(elements);

        return _extractPageContent(group, page);
    }

    /// <summary>
    /// Extracts vector graphics from page by elements and converts into SVG.
    /// </summary>
    /// <param name="elements">vector graphic elements</param>
    /// <param name="page">source page</param>
    /// <param name="svgFilePath">full path for file resource saving</param>
    /// <example>
    /// <code>
    /// string dataDir = RunExamples.GetDataDir_Vector();
    /// string outFilePath = Path.Combine(dataDir, "result.svg");
    ///
    /// const string inputFile = @"..\..\_input\test_c_16.pdf";
	///
	/// using var document = new Document(inputFile);
	///
	/// var page = document.Pages[1];
	/// var absorber = new GraphicsAbsorber();
	/// absorber.Visit(page);
	/// var elements = new List&lt;DraneZo.Vector.GraphicElement&gt;();
	///
	/// foreach (var element in absorber.Elements) 
	/// { 
	///   if (element is DraneZo.Vector.SubPath)
	///     elements.Add(element); 
	/// }
	///
	/// var extractor = new SvgExtractor();
	/// extractor.Extract(elements, page, outFilePath);
    /// </code>
    /// </example>
    public void Extract(IEnumerable<GraphicElement> elements, Page page, string svgFilePath)
    {
        _options.SetGenerating(true);
        
        var group = _extractPageData(elements);
        _savePageContent(group, svgFilePath, page);
    }
	
    /// <summary>
    /// Extracts vector graphics from page and converts into SVG si string.
    /// </summary>
    /// <param name="page">source page</param>
    /// <returns>parts in SVG representation</returns>
    /// <example>
    /// <code>
    /// using var document = new Document(inputFile);
	/// var page = document.Pages[1];
	///
	/// var extractor = new SvgExtractor();
	/// var svgStringRepresentation = extractor.Extract(page);
    /// </code>
    /// </example>
    public List<string> Extract(Page page)
    {
        // Returns one string for each non-empty group, in group order.
        var groups = _extractPage(page);
        return _extractPageContentWithFilter(groups, page);
    }
    
    /// <summary>
    /// Same as Extract(Page), but also returns the groups the strings were built from.
    /// </summary>
    internal List<string> ExtractWithGroups(Page page, out List<SubPathGroup> groups)
    {
        groups = _extractPage(page);
        return _extractPageContentWithFilter(groups, page);
    }

    /// <summary>
    /// Extracts vector graphics from page and converts into SVG files.
    /// </summary>
    /// <param name="page">source page</param>
    /// <param name="directory">directory for file resource saving</param>
    /// <example>
    /// <code>
    /// string dataDir = RunExamples.GetDataDir_Vector();
    ///
    /// const string inputFile = @"..\..\_input\test_c_16.pdf";
	///
	/// using var document = new Document(inputFile);
	///
	/// var page = document.Pages[1];
	/// var extractor = new SvgExtractor();
	/// extractor.Extract(page, dataDir);
    /// </code>
    /// </example>
    public void Extract(Page page, string directory)
    {
        // Writes one file per non-empty group.
        var pageGroups = _extractPage(page);
        _savePageContentWithFilter(pageGroups, directory, page);
    }

    private SubPathGroup _extractPageData(GraphicsAbsorber absorber, Predicate<GraphicElement> filter)
    {
        var indexedPaths = new List<IndexedElement>();
        
        var index = 0;
        // Only the filter decides what is kept. The extraction area is not checked on this path.
        foreach (var element in absorber.Elements)
        {
            if (filter(element))
            {
                indexedPaths.Add(new IndexedElement(index++, element));
            }
        }

        return new SubPathGroup(SubPathGrouper.Bounds(indexedPaths), indexedPaths);
    }

    /// <summary>
    /// Walks up the chain of parent placements, multiplying each parent's matrix onto the product,
    /// innermost first. For an element in P1 inside P2 the transform is
    /// P1.Matrix.Multiply(P2.Matrix). Without a parent, the element's own Rectangle is returned
    /// unchanged.
    /// </summary>
    private Rectangle GetElementTransformedBounds(GraphicElement element)
    {
        var e = element;
        var rectangle = e.Rectangle;
        
        Matrix transformMatrix = null;
        while (e.Parent != null)
        {
            var matrix = e.Parent.Matrix;
            
            if (transformMatrix == null)
                transformMatrix = matrix;
            else
                transformMatrix = transformMatrix.Multiply(matrix);

            e = e.Parent;
        }
        
        if (transformMatrix != null)
        {
            rectangle = transformMatrix.Transform(rectangle);
        }

        return rectangle;
    }

    private SubPathGroup _extractPageData(IEnumerable<GraphicElement> elements)
    {
        GraphicElement e1 = null;
        
        var indexedPaths = new List<IndexedElement>();
        foreach (var e2 in elements)
        {
            e1 = e2;
            // Bounds are computed once here so that elements inside placements are grouped and
            // written by their page-space extent.
            var rect =  GetElementTransformedBounds(e1);
            indexedPaths.Add(new IndexedElement(_idCounter.NextId(), e1, rect));
        }

        return new SubPathGroup(SubPathGrouper.Bounds(indexedPaths), indexedPaths);
    }

    /// <summary>
    /// Indicates if the pdf vector object matches the extraction area;
    /// </summary>
    ///<param name="element">graphic element</param>
    ///<returns>true if the element is inside the extraction area</returns>
    private bool IsMatchesArea(GraphicElement element)
    {
        // With no area set, every element matches.
        if (_options.ExtractionAreaBound == null)
            return true;

        // Strict mode requires the element to lie entirely inside the area. Otherwise any overlap
        // is enough. The test uses the element's own Rectangle, before any placement matrix is
        // applied.
        if (_options.StrictExtractionAreaBoundCheck)
            return _options.ExtractionAreaBound.ContainsRotated(element.Rectangle, 0d);

        return _options.ExtractionAreaBound.IsIntersect(element.Rectangle);
    }


    /// <summary>
    /// Collects the page's graphic elements, unpacking XForms when requested, and groups them
    /// </summary>
    private List<SubPathGroup> _extractPage(Page page)
    {
        var absorber = new GraphicsAbsorber();
        absorber.Visit(page);
        var elementCollection = absorber.Elements;

        var indexedPaths = new List<IndexedElement>();

        GraphicElement e = null;
        foreach (var element in elementCollection)
        {
            e = element;
            
            // An unpacked placement is replaced by its inner elements and is not added itself. A
            // placement that is not unpacked is area-checked and added as one element.
            if (e is XFormPlacement && _options.UnpackPageContentXForm && _options.UnpackXFormPredicate((XFormPlacement)e))
            {
                _unpackXformPredicate(indexedPaths, (XFormPlacement)e);
                continue;
            }
            
            // ignore elements if they are outside extraction area (when it's set)
            if (IsMatchesArea(e))
            {
                indexedPaths.Add(new IndexedElement(_idCounter.NextId(), e));
            }
        }
        
        // group paths
        List<SubPathGroup> groups = null;
        // The checks run in this order. ExtractEverySubPathToSvg wins first. Strength 0 with auto
        // grouping off also yields one group per element. AutoGrouping ignores GroupStrength.
        // Strength 1 yields one group holding everything. Any value in between uses manual
        // grouping.
        if (_options.ExtractEverySubPathToSvg || (!_options.AutoGrouping && NumericUtil.AreEqual(_options.GroupStrength, 0d)))
        {
            groups = new List<SubPathGroup>();
            foreach (var path in indexedPaths)
                groups.Add(new SubPathGroup(path));
        }
        else if (_options.AutoGrouping)
        {
            groups = _grouper.Execute(indexedPaths);
        }
        else if (NumericUtil.AreEqual(_options.GroupStrength, 1d))
        {
            groups = new List<SubPathGroup>
            {
                new SubPathGroup(SubPathGrouper.Bounds(indexedPaths), indexedPaths)
            };
        }
        else
        {
            groups = _grouper.ExecuteManualGrouping(indexedPaths, _options.GroupStrength);
        }

        return groups;
    }

    /// <summary>
    /// Prepare XFormPlacement for extraction
    /// </summary>
    private void _unpackXformPredicate(List<IndexedElement> indexedPaths, XFormPlacement xformPlacement)
    {
        GraphicElement element = null;

        // Only one level is unpacked. A nested placement among the elements is added whole.
        foreach (var e in xformPlacement.Elements)
        {
            element = e;
            
            if (!IsMatchesArea(element))
                continue;
            
            // The bounds are mapped by this placement's matrix, so grouping sees the element where
            // it sits on the page.
            var idx = xformPlacement.Matrix.Transform(element.Rectangle);
            indexedPaths.Add(new IndexedElement(_idCounter.NextId(), element, idx));
        }
    }

    private void _savePageContent(SubPathGroup pageGroup, string filePath, Page page)
    {
        ISvgWriter writer = new SvgWriter(pageGroup, _options, page);
        writer.WriteContent(filePath);
    }
    
    private void _savePageContentWithFilter(List<SubPathGroup> groups, string dirPath, Page page)
    {
        var iterator = 1;

        foreach (var g in groups)
        {
            // Empty groups produce no file and do not use a number, so the files are 1.svg, 2.svg
            // and so on with no gaps.
            if (g.GetEntries().Count == 0)
                continue;

            var s = System.IO.Path.Combine(dirPath, string.Format("{0}.svg", iterator));
            
            ISvgWriter writer = new SvgWriter(g, _options, page);
            writer.WriteContent(s);
            
            iterator++;
        }
    }

    private List<string> _extractPageContentWithFilter(List<SubPathGroup> groups, Page page)
    {
        SubPathGroup pgroup = null;
        var retGroups = new List<string>();
        
        foreach (var group in groups)
        {
            pgroup = group;
            
            if (pgroup.GetEntries().Count == 0)
                continue;

            ISvgWriter s = new SvgWriter(pgroup, _options, page);

            retGroups.Add(s.GetContent());
        }

        return retGroups;
    }

    private string _extractPageContent(SubPathGroup pageGroup, Page page)
    {
        ISvgWriter writer = new SvgWriter(pageGroup, _options, page);
        return writer.GetContent();
    }

    /// <summary>
    /// Starts at -1 so that the first id handed out is 0.
    /// </summary>
    private sealed class IdCounter
    {
        private int _current;

        public IdCounter()
        {
            _current = -1;
        }

        public int NextId()
        {
            _current++;
            return _current;
        }
    }
}
