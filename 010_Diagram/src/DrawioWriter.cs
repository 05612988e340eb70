/*
 * Converts an Aspose.Diagram Diagram into one text document holding a serialized XML block per
 * page, built from a cell tree on a fresh CanvasFactory for each page. BuildDiagramXml walks the
 * pages. AddPage draws shapes through AddShape, AddShapeTree and AddSimpleShape, which register
 * drawn cells in shapeCells and defer other shapes into pendingShapes, shapeParents and shapeIds.
 * Connects then turn deferred shapes into attached edges via AddConnector, and
 * AddDeferredConnector draws the rest as free edges. After scaling, LayoutRoot prunes empty cells
 * and BuildPageXml serializes the page. The dictionaries are keyed by page ID plus shape ID and
 * are never cleared, so they span every page of one conversion.
 */
using Aspose.Diagram;
using Aspose.Diagram.Saving;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class DrawioWriter
{
	private bool compressed;

	/// <summary>
	/// Bumped each time AddDeferredConnector inserts an edge at an explicit position. It is added
	/// to the recorded child index, so each later insertion lands one slot further than its
	/// recorded index.
	/// </summary>
	private int shapeCounter;

	/// <summary>
	/// Cells created for drawn shapes, keyed by page ID and shape ID. AddConnector looks up
	/// connector sources and targets here, so shapes must be drawn before connects are processed.
	/// </summary>
	private Dictionary<ShapeKey, TreeNode3> shapeCells;

	/// <summary>
	/// Shapes that got no cell during the shape pass. AddConnector removes those that have
	/// connects. AddPage draws the remainder of the current page as unattached edges.
	/// </summary>
	private Dictionary<ShapeKey, Shape> pendingShapes;

	/// <summary>
	/// Child count of the parent at the moment a shape was deferred, i.e. the sibling position its
	/// edge should later take.
	/// </summary>
	private Dictionary<ShapeKey, int> shapeIds;

	/// <summary>
	/// Drawn shapes keyed by page ID and shape ID. A repeated key replaces the earlier shape.
	/// </summary>
	private Dictionary<ShapeKey, Shape> topShapes;

	/// <summary>
	/// Cell under which a deferred shape's edge will be created. Its frame height is also the
	/// coordinate height for that edge.
	/// </summary>
	private Dictionary<ShapeKey, TreeNode3> shapeParents;

	/// <summary>
	/// Every layer name seen, with spaces turned into underscores. It is appended to on each page
	/// and never reset.
	/// </summary>
	private List<string> layerNames;

	private StringBuilder output;

	private Diagram diagram;

	public DrawioWriter()
	{
		this.SetShapeCells(new Dictionary<ShapeKey, TreeNode3>());
		this.SetPendingShapes(new Dictionary<ShapeKey, Shape>());
		this.SetShapeIds(new Dictionary<ShapeKey, int>());
		this.SetTopShapes(new Dictionary<ShapeKey, Shape>());
		this.SetShapeParents(new Dictionary<ShapeKey, TreeNode3>());
		this.SetLayerNames(new List<string>());
		this.SetCompressed(false);
		this.SetShapeCounter(0);
	}

	public bool IsCompressed()
	{
		return this.compressed;
	}

	public void SetCompressed(bool e)
	{
		this.compressed = e;
	}

	public int GetShapeCounter()
	{
		return this.shapeCounter;
	}

	public void SetShapeCounter(int e)
	{
		this.shapeCounter = e;
	}

	public Dictionary<ShapeKey, TreeNode3> GetShapeCells()
	{
		return this.shapeCells;
	}

	public void SetShapeCells(Dictionary<ShapeKey, TreeNode3> e)
	{
		this.shapeCells = e;
	}

	public Dictionary<ShapeKey, Shape> GetPendingShapes()
	{
		return this.pendingShapes;
	}

	public void SetPendingShapes(Dictionary<ShapeKey, Shape> e)
	{
		this.pendingShapes = e;
	}

	public Dictionary<ShapeKey, int> GetShapeIds()
	{
		return this.shapeIds;
	}

	public void SetShapeIds(Dictionary<ShapeKey, int> e)
	{
		this.shapeIds = e;
	}

	public Dictionary<ShapeKey, Shape> GetTopShapes()
	{
		return this.topShapes;
	}

	public void SetTopShapes(Dictionary<ShapeKey, Shape> e)
	{
		this.topShapes = e;
	}

	public Dictionary<ShapeKey, TreeNode3> GetShapeParents()
	{
		return this.shapeParents;
	}

	public void SetShapeParents(Dictionary<ShapeKey, TreeNode3> e)
	{
		this.shapeParents = e;
	}

	public List<string> GetLayerNames()
	{
		return this.layerNames;
	}

	public void SetLayerNames(List<string> e)
	{
		this.layerNames = e;
	}

	private StringBuilder GetOutput()
	{
		return this.output;
	}

	private void SetOutput(StringBuilder e)
	{
		this.output = e;
	}

	private Diagram GetDiagram()
	{
		return this.diagram;
	}

	private void SetDiagram(Diagram e)
	{
		this.diagram = e;
	}

	/// <summary>
	/// Writes UTF-8 bytes with no preamble, because Encoding.UTF8.GetBytes emits none. The stream
	/// is neither flushed nor closed here.
	/// </summary>
	public static void Save(Stream stream, DrawioSaveOptions options, Diagram source)
	{
		string text = new DrawioWriter().ConvertDiagram(source, options.Compressed);
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		stream.Write(bytes, 0, bytes.Length);
	}

	public string ConvertDiagram(Diagram source, bool compress)
	{
		// BuildDiagramXml reads the diagram from this field, so it must be set before that call.
		this.SetDiagram(source);
		return this.BuildDiagramXml(compress);
	}

	/// <summary>
	/// Output is a header resource, then one wrapped block per page, then a closing resource. A
	/// diagram with no pages yields just the header and the closing text.
	/// </summary>
	public string BuildDiagramXml(bool compress)
	{
		this.SetOutput(new StringBuilder(StringResources.ResourceText04));
		if (this.GetDiagram().Pages.Count == 0)
		{
			this.GetOutput().Append(StringResources.off);
			return this.GetOutput().ToString();
		}
		foreach (Page page in this.GetDiagram().Pages)
		{
			CanvasFactory canvas = this.CreateCanvas();
			this.AddPage(page, canvas, canvas.vqu(), true);
			// The canvas is multiplied by page scale over drawing scale. For example, a page scale
			// of 1 and a drawing scale of 0.5 give a factor of 2.
			double scale = DiagramConverter.GetPageScale(page) / DiagramConverter.GetDrawingScale(page);
			DiagramScaler.ScaleDiagram(canvas, (float)scale);
			// Pruning runs after scaling, so the negative-size normalisation in RemoveEmptyCells
			// works on scaled frames.
			this.LayoutRoot(canvas);
			this.GetOutput().Append(StringResources.EmptyText);
			this.GetOutput().Append(this.BuildPageXml(canvas, page, compress));
			this.GetOutput().Append(StringResources.ResourceText03);
		}
		this.GetOutput().Append(StringResources.off);
		return this.GetOutput().ToString();
	}

	/// <summary>
	/// Each page gets a fresh canvas, so cells of different pages never share a tree.
	/// </summary>
	private CanvasFactory CreateCanvas()
	{
		CanvasFactory canvas = new CanvasFactory(null, null);
		canvas.vqb(false);
		canvas.vqe(false);
		canvas.vqf(false);
		canvas.vqg(true);
		canvas.vqb().SetAutoCleanup(false);
		return canvas;
	}

	private double AddPage(Page page, CanvasFactory canvas, TreeNode3 parent, bool isTopLevel)
	{
		// A background page is added first, recursively and into the same canvas. So its content
		// precedes this page's shapes, beneath a new cell named after the background page.
		Page backPage = page.BackPage;
		if (backPage != null)
		{
			canvas.vqb().SetValue(canvas.vqu(), page.Name);
			TreeNode3 backCell = new TreeNode3((object)backPage.Name);
			canvas.vqb(backCell, canvas.vqb().GetRoot(), 0.0, (TreeNode3)null, (TreeNode3)null);
			this.AddPage(backPage, canvas, canvas.vqu(), isTopLevel);
		}
		LayerCollection layers = page.PageSheet.Layers;
		ShapeCollection shapes = page.Shapes;
		List<string> hiddenLayers = new List<string>();
		foreach (Layer layer in layers)
		{
			// Layers whose Visible cell is False are also collected into hiddenLayers, which is
			// handed to the canvas at the end.
			string layerName = layer.Name.Value.Replace(' ', '_');
			this.GetLayerNames().Add(layerName);
			if (layer.Visible.Value == BOOL.False)
			{
				hiddenLayers.Add(layerName);
			}
		}
		foreach (Shape shape in shapes)
		{
			// AddShape returns null for deferred shapes, so layer assignment only happens for
			// shapes that got a cell.
			TreeNode3 cell = this.AddShape(canvas, shape, parent, page, DiagramConverter.GetPageSize(page).GetY());
			if (shape.LayerMem != null)
			{
				List<string> shapeLayers = this.GetLayerList(shape.LayerMem.LayerMember.Value);
				if (cell != null && shapeLayers != null)
				{
					List<TreeNode3> cells = new List<TreeNode3>();
					cells.Add(cell);
					canvas.vqb(cells, shapeLayers);
				}
			}
		}
		// Connects are grouped by their from-sheet. Only the first two in each group are read, the
		// first building the endpoints and the second completing them.
		Dictionary<long, List<Connect>> connectsByFrom = DiagramConverter.GroupConnectsByFrom(page);
		foreach (List<Connect> connects in connectsByFrom.Values)
		{
			ConnectorEndpoints endpoints = new ConnectorEndpoints(connects[0]);
			if (connects.Count > 1)
			{
				endpoints.LoadConnect(connects[1]);
			}
			ShapeKey key = this.AddConnector(canvas, endpoints, page);
			// A null key means the connector shape was not pending, so nothing is removed.
			// Removing it stops the loop below from drawing the shape a second time.
			if (key != null)
			{
				this.GetPendingShapes().Remove(key);
			}
		}
		// pendingShapes holds entries from every page processed so far, hence the filter on the
		// key's abbs() against this page's ID.
		foreach (KeyValuePair<ShapeKey, Shape> pair in this.GetPendingShapes())
		{
			if (pair.Key.abbs() == page.ID)
			{
				TreeNode3 connectorCell = this.AddDeferredConnector(canvas, this.GetShapeParents()[pair.Key], pair.Value, page, DiagramConverter.GetPageSize(page).GetY());
				List<string> connectorLayers = this.GetLayerList(pair.Value.LayerMem.LayerMember.Value);
				if (connectorLayers != null)
				{
					List<TreeNode3> connectorCells = new List<TreeNode3>();
					connectorCells.Add(connectorCell);
					canvas.vqb(connectorCells, connectorLayers);
				}
			}
		}
		// If any collected layer name is missing from the canvas layer list, one empty, unselected
		// cell is added under the parent and given all collected names.
		if (this.GetLayerNames() != null && this.GetLayerNames().Count > 0)
		{
			List<string> canvasLayers = canvas.vqw();
			bool hasMissingLayer = false;
			foreach (string item in this.GetLayerNames())
			{
				if (!canvasLayers.Contains(item))
				{
					hasMissingLayer = true;
					break;
				}
			}
			if (hasMissingLayer)
			{
				TreeNode3 layerCell = canvas.vqb(parent, null, null, 0.0, 0.0, 0.0, 0.0, null, false);
				List<TreeNode3> layerCells = new List<TreeNode3>();
				layerCells.Add(layerCell);
				canvas.vqb(layerCells, this.GetLayerNames());
				layerCell.SetIsSelected(false);
			}
			canvas.vqb(hiddenLayers);
		}
		if (!isTopLevel)
		{
			this.LayoutRoot(canvas);
		}
		// The return value is the page height (the Y of the page size). It is the same value used
		// as pageHeight for top-level shapes.
		return DiagramConverter.GetPageSize(page).GetY();
	}

	private void VisitShapes(ShapeCollection shapes)
	{
		if (shapes != null)
		{
			foreach (Shape shape in shapes)
			{
				this.VisitShapes(shape.Shapes);
			}
		}
	}

	/// <summary>
	/// Only Shape, Foreign and Group types are handled; any other type returns null. Shapes for
	/// which IsExcludedShape is true become cells: groups via AddShapeTree, the rest via
	/// AddSimpleShape. Every other handled shape is deferred for later drawing as an edge and
	/// returns null. A deferred group still gets a container cell first, drawn with forceHidden
	/// set.
	/// </summary>
	private TreeNode3 AddShape(CanvasFactory canvas, Shape shape, TreeNode3 parent, Page page, double pageHeight)
	{
		if (shape.Type == TypeValue.Shape || shape.Type == TypeValue.Foreign || shape.Type == TypeValue.Group)
		{
			long shapeId = shape.ID;
			if (DiagramConverter.IsExcludedShape(page, shape))
			{
				TreeNode3 cell;
				if (shape.Type == TypeValue.Group)
				{
					cell = this.AddShapeTree(canvas, shape, parent, page, pageHeight, false);
				}
				else
				{
					cell = this.AddSimpleShape(canvas, shape, parent, page, pageHeight);
				}
				ShapeKey key = new ShapeKey(page.ID, shapeId);
				if (this.GetTopShapes().ContainsKey(key))
				{
					this.GetTopShapes()[key] = shape;
				}
				else
				{
					this.GetTopShapes().Add(key, shape);
				}
				return cell;
			}
			if (shape.Type == TypeValue.Group)
			{
				this.AddShapeTree(canvas, shape, parent, page, pageHeight, true);
			}
			ShapeKey pendingKey = new ShapeKey(page.ID, shape.ID);
			// Records the parent's current child count as the deferred edge's slot. For example,
			// if the parent already has 3 children, 3 is stored and AddDeferredConnector later
			// inserts at 3 plus the counter.
			if (this.GetShapeIds().ContainsKey(pendingKey))
			{
				this.GetShapeIds()[pendingKey] = canvas.vqb().GetChildCount(parent);
			}
			else
			{
				this.GetShapeIds().Add(pendingKey, canvas.vqb().GetChildCount(parent));
			}
			if (this.GetPendingShapes().ContainsKey(pendingKey))
			{
				this.GetPendingShapes()[pendingKey] = shape;
			}
			else
			{
				this.GetPendingShapes().Add(pendingKey, shape);
			}
			if (this.GetShapeParents().ContainsKey(pendingKey))
			{
				this.GetShapeParents()[pendingKey] = parent;
			}
			else
			{
				this.GetShapeParents().Add(pendingKey, parent);
			}
		}
		return null;
	}

	/// <summary>
	/// Builds a cell for a group or shape and recurses into its children. Children are laid out
	/// with this shape's height as their page height, so their coordinates are relative to this
	/// cell. The cell is registered in shapeCells and returned.
	/// </summary>
	public TreeNode3 AddShapeTree(CanvasFactory canvas, Shape shape, TreeNode3 parent, Page page, double pageHeight, bool forceHidden)
	{
		Master master = shape.Master;
		Dictionary<string, string> attributes = DiagramConverter.BuildShapeAttributes(shape, page);
		bool inheritGeoms = shape.InheritGeoms;
		// forceHidden overrides fill and line attributes whatever the shape defines. This is the
		// case for groups that AddShape defers.
		if (DiagramConverter.HasOnlyHiddenFills(shape) || forceHidden)
		{
			attributes[StringResources.ResourceText38] = StringTable.GetString2(-231427594);
			attributes[StringResources.ResourceText46] = StringTable.GetString2(-231427594);
		}
		if (DiagramConverter.HasOnlyHiddenLines(shape) || forceHidden)
		{
			attributes[StringResources.ResourceText63] = StringTable.GetString2(-231427594);
		}
		attributes[StringTable.GetString2(-231430876)] = StringTable.GetString2(-231419467);
		attributes[StringResources.ResourceText68] = StringTable.GetString2(-231430849);
		bool hasChildren = shape.Shapes != null && shape.Shapes.Count > 0;
		// Containers get no label at creation; their text is handed to DiagramConverter.owp after
		// the children are added.
		bool isContainer = DiagramConverter.IsTextRotatedLayout(shape) || DiagramConverter.HasTextAngle(shape) || hasChildren;
		Point2D size = DiagramConverter.GetShapeSize(shape);
		Point2D offset = DiagramConverter.ComputeShapeOffset(shape, pageHeight, true);
		TreeNode3 cell;
		if (isContainer)
		{
			string style = DiagramConverter.JoinAttributes(attributes, StringTable.GetString2(-231430862));
			// Each coordinate is rounded to two decimals, then floored. For example, 12.347
			// becomes 1234.7, rounds to 1235, gives 12.35 and floors to 12. But 12.996 gives 13.00
			// and stays 13.
			cell = canvas.vqb(parent, null, null, Math.Floor(Math.Round(offset.GetX() * 100.0) / 100.0), Math.Floor(Math.Round(offset.GetY() * 100.0) / 100.0), Math.Floor(Math.Round(size.GetX() * 100.0) / 100.0), Math.Floor(Math.Round(size.GetY() * 100.0) / 100.0), style, false);
		}
		else
		{
			string labelText = DiagramConverter.RenderShapeText(shape, attributes, false);
			string style = DiagramConverter.JoinAttributes(attributes, StringTable.GetString2(-231430862));
			cell = canvas.vqb(parent, null, labelText, Math.Floor(Math.Round(offset.GetX() * 100.0) / 100.0), Math.Floor(Math.Round(offset.GetY() * 100.0) / 100.0), Math.Floor(Math.Round(size.GetX() * 100.0) / 100.0), Math.Floor(Math.Round(size.GetY() * 100.0) / 100.0), style, false);
		}
		// Starts from this cell's own height, so the fix-up below only fires when a child is
		// taller than zero.
		double maxChildHeight = cell.GetFormat().Height();
		foreach (Shape child in shape.Shapes)
		{
			long childId = child.ID;
			if (DiagramConverter.IsExcludedShape(page, child))
			{
				if (child.Type == TypeValue.Shape || child.Type == TypeValue.Foreign || child.Type == TypeValue.Group)
				{
					if (DiagramConverter.IsExcludedShape(page, child))
					{
						TreeNode3 childCell;
						if (child.Type == TypeValue.Group)
						{
							childCell = this.AddShapeTree(canvas, child, cell, page, size.GetY(), false);
						}
						else
						{
							childCell = this.AddSimpleShape(canvas, child, cell, page, size.GetY());
						}
						if (childCell != null && childCell.GetFormat() != null)
						{
							maxChildHeight = Math.Max(childCell.GetFormat().Height(), maxChildHeight);
						}
					}
				}
				// Only children of shapes without a master are recorded in topShapes.
				if (master == null)
				{
					ShapeKey key = new ShapeKey(page.ID, childId);
					if (this.GetTopShapes().ContainsKey(key))
					{
						this.GetTopShapes()[key] = child;
					}
					else
					{
						this.GetTopShapes().Add(key, child);
					}
				}
			}
			else if (master == null)
			{
				// Children deferred here get no shapeIds entry. AddDeferredConnector therefore
				// finds index 0 for them and appends rather than inserts.
				ShapeKey pendingKey = new ShapeKey(page.ID, childId);
				if (this.GetPendingShapes().ContainsKey(pendingKey))
				{
					this.GetPendingShapes()[pendingKey] = child;
				}
				else
				{
					this.GetPendingShapes().Add(pendingKey, child);
				}
				if (this.GetShapeParents().ContainsKey(pendingKey))
				{
					this.GetShapeParents()[pendingKey] = cell;
				}
				else
				{
					this.GetShapeParents().Add(pendingKey, cell);
				}
			}
			else
			{
				// Under a mastered shape, a child that is not drawn as a cell is immediately
				// turned into an edge inside this cell.
				this.AddDeferredConnector(canvas, cell, child, page, pageHeight);
			}
		}
		// A zero-height cell with children takes the tallest child height and pushes every child
		// down by it. For example, height 0 with a 40-high child becomes 40, and each child's Y
		// grows by 40.
		if (cell.GetChildren() != null && cell.GetFormat().Height() == 0.0 && maxChildHeight > 0.0)
		{
			cell.GetFormat().SetHeight(maxChildHeight);
			foreach (TreeNode3 childCell in cell.GetChildren())
			{
				if (childCell.GetFormat() != null)
				{
					ShapeFrame frame = childCell.GetFormat();
					frame.SetY(frame.GetY() + maxChildHeight);
				}
			}
		}
		if (isContainer)
		{
			DiagramConverter.owp(shape, canvas, cell, attributes, size);
		}
		// Children are rotated about this cell's centre, half its width and half its height, using
		// its total rotation.
		double rotation = DiagramConverter.GetTotalRotation(shape);
		if (rotation != 0.0)
		{
			ShapeFrame frame = cell.GetFormat();
			double centerX = frame.Width() / 2.0;
			double centerY = frame.Height() / 2.0;
			for (int j = 0; j < cell.ChildCount(); j++)
			{
				TreeNode3 childCell = cell.GetChild(j);
				DiagramConverter.owp(childCell.GetFormat(), rotation, centerX, centerY);
			}
		}
		ShapeKey cellKey = new ShapeKey(page.ID, shape.ID);
		if (this.GetShapeCells().ContainsKey(cellKey))
		{
			this.GetShapeCells()[cellKey] = cell;
		}
		else
		{
			this.GetShapeCells().Add(cellKey, cell);
		}
		return cell;
	}

	/// <summary>
	/// Builds a cell for a non-group shape. It returns null only when the shape has neither fill
	/// key and DiagramConverter.RenderShapeText returned null. With rotated text the label stays
	/// string.Empty, so a cell is still made.
	/// </summary>
	private TreeNode3 AddSimpleShape(CanvasFactory canvas, Shape shape, TreeNode3 parent, Page page, double pageHeight)
	{
		string labelText = string.Empty;
		bool isRotatedText = DiagramConverter.IsTextRotatedLayout(shape) || DiagramConverter.HasTextAngle(shape);
		Point2D size = DiagramConverter.GetShapeSize(shape);
		Dictionary<string, string> attributes = DiagramConverter.BuildShapeAttributes(shape, page);
		if (!isRotatedText)
		{
			labelText = DiagramConverter.RenderShapeText(shape, attributes, false);
		}
		attributes[StringTable.GetString2(-231430876)] = StringTable.GetString2(-231419467);
		bool hasFill = attributes.ContainsKey(StringResources.ResourceText53) || attributes.ContainsKey(StringTable.GetString2(-231430902));
		// Without a fill, all three resource keys are forced to the same value. With a fill, two
		// of them are only set when absent and the third is left alone.
		if (!attributes.ContainsKey(StringResources.ResourceText38) || !hasFill)
		{
			attributes[StringResources.ResourceText38] = StringTable.GetString2(-231427594);
		}
		if (!hasFill)
		{
			attributes[StringResources.ResourceText63] = StringTable.GetString2(-231427594);
		}
		if (!attributes.ContainsKey(StringResources.ResourceText46) || !hasFill)
		{
			attributes[StringResources.ResourceText46] = StringTable.GetString2(-231427594);
		}
		attributes[StringResources.ResourceText68] = StringTable.GetString2(-231430849);
		Point2D offset = DiagramConverter.ComputeShapeOffset(shape, pageHeight, true);
		if (hasFill || labelText != null)
		{
			string style = DiagramConverter.JoinAttributes(attributes, StringTable.GetString2(-231430862));
			TreeNode3 cell;
			if (isRotatedText)
			{
				cell = canvas.vqb(parent, null, null, Math.Floor(Math.Round(offset.GetX() * 100.0) / 100.0), Math.Floor(Math.Round(offset.GetY() * 100.0) / 100.0), Math.Floor(Math.Round(size.GetX() * 100.0) / 100.0), Math.Floor(Math.Round(size.GetY() * 100.0) / 100.0), style, false);
			}
			else
			{
				cell = canvas.vqb(parent, null, labelText, Math.Floor(Math.Round(offset.GetX() * 100.0) / 100.0), Math.Floor(Math.Round(offset.GetY() * 100.0) / 100.0), Math.Floor(Math.Round(size.GetX() * 100.0) / 100.0), Math.Floor(Math.Round(size.GetY() * 100.0) / 100.0), style, false);
			}
			ShapeKey key = new ShapeKey(page.ID, shape.ID);
			if (this.GetShapeCells().ContainsKey(key))
			{
				this.GetShapeCells()[key] = cell;
			}
			else
			{
				this.GetShapeCells().Add(key, cell);
			}
			// Receives the final style string, after all the attribute overrides above.
			DiagramConverter.ApplyShapeBehavior(shape, cell, style);
			if (isRotatedText)
			{
				DiagramConverter.owp(shape, canvas, cell, attributes, size);
			}
			return cell;
		}
		return null;
	}

	/// <summary>
	/// Resolves the canvas tree through ContentResolver and renders it as XML. When a page is
	/// given, a header is prefixed carrying the escaped page name, plus a suffix for background
	/// pages, and the page ID with spaces turned into underscores. With compress set, the XML body
	/// is replaced by DiagramConverter.CompressToBase64 output.
	/// </summary>
	private string BuildPageXml(CanvasFactory canvas, Page page, bool compress)
	{
		ContentResolver resolver = new ContentResolver(null);
		TreeNode2 node = resolver.ResolveObject(canvas.vqb());
		if ((object)node is AttributeNode)
		{
			((AttributeNode)(object)node).SetValue(StringTable.GetString2(-231430618), StringTable.GetString2(-231430888));
		}
		string xml = DiagramConverter.RenderNodeXml(node, StringTable.GetString2(-231430683));
		StringBuilder stringBuilder = new StringBuilder();
		if (page != null)
		{
			string pageName = DiagramConverter.EscapeSpecialChars(page.Name) + ((page.Background == BOOL.True) ? StringTable.GetString2(-231430663) : string.Empty);
			string pageId = DiagramConverter.EscapeSpecialChars(page.ID.ToString());
			stringBuilder.Append(StringTable.GetString2(-231430715));
			stringBuilder.Append(pageName);
			stringBuilder.Append(StringTable.GetString2(-231430701));
			stringBuilder.Append(pageId.Replace(' ', '_'));
			stringBuilder.Append(StringTable.GetString2(-231430752));
		}
		stringBuilder.Append(compress ? DiagramConverter.CompressToBase64(xml) : xml);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Turns a pending connector shape into an edge bound to the shapes at its begin and end. It
	/// returns the key so the caller can drop it from pendingShapes. It returns null when the
	/// from-sheet is not pending. Coordinates use the parent cell's height when one exists,
	/// otherwise the page height, and are rotated by the parent's angle before terminals are
	/// resolved.
	/// </summary>
	private ShapeKey AddConnector(CanvasFactory canvas, ConnectorEndpoints endpoints, Page page)
	{
		double fromSheet = endpoints.GetFromSheet();
		ShapeKey key = new ShapeKey(page.ID, fromSheet);
		Shape shape = null;
		if (this.GetPendingShapes().ContainsKey(key))
		{
			shape = this.GetPendingShapes()[key];
		}
		if (shape == null)
		{
			return null;
		}
		ShapeKey parentKey = new ShapeKey(page.ID, shape.ID);
		TreeNode3 parent = null;
		if (this.GetShapeParents().ContainsKey(parentKey))
		{
			parent = this.GetShapeParents()[parentKey];
		}
		double height = DiagramConverter.GetPageSize(page).GetY();
		if (parent != null)
		{
			ShapeFrame parentFrame = canvas.vqb().GetGeometry(parent);
			if (parentFrame != null)
			{
				height = parentFrame.Height();
			}
		}
		Point2D begin = DiagramConverter.GetBeginPoint(shape, height);
		Point2D end = DiagramConverter.GetEndPoint(shape, height);
		List<Point2D> points = DiagramConverter.ComputeLinePoints(shape, height, begin, DiagramConverter.GetTotalRotation(shape));
		this.RotateConnectorPoints(canvas.vqb(), parent, begin, end, points);
		Point2D sourceAnchor = null;
		double beginPosition = endpoints.GetBeginPosition();
		TreeNode3 source = null;
		if (!double.IsNaN(beginPosition))
		{
			ShapeKey sourceKey = new ShapeKey(page.ID, beginPosition);
			if (this.GetShapeCells().ContainsKey(sourceKey))
			{
				source = this.GetShapeCells()[sourceKey];
			}
		}
		bool removeFirstPoint = true;
		// A missing or zero-sized source is replaced by a new zero-size cell at the begin point,
		// so the edge always has a terminal.
		if (source == null || source.GetFormat().Width() == 0.0 || source.GetFormat().Height() == 0.0)
		{
			source = canvas.vqb(parent, null, null, Math.Floor(Math.Round(begin.GetX() * 100.0) / 100.0), Math.Floor(Math.Round(begin.GetY() * 100.0) / 100.0), 0.0, 0.0, null, false);
		}
		else if (source.GetTitle() != null && !source.GetTitle().Contains(StringTable.GetString2(-231430727)))
		{
			Point2D sourceOffset = this.GetAbsoluteOffset(source);
			Point2D parentOffset = this.GetAbsoluteOffset(parent);
			ShapeFrame sourceFrame = source.GetFormat();
			// The anchor is the begin point as a fraction of the source's size, in absolute
			// coordinates. For example, parent at (100,50), begin (20,10), source at (100,40)
			// sized 40×20 give ((120−100)/40, (60−40)/20) = (0.5, 1.0).
			sourceAnchor = new Point2D((parentOffset.GetX() + begin.GetX() - sourceOffset.GetX()) / sourceFrame.Width(), (parentOffset.GetY() + begin.GetY() - sourceOffset.GetY()) / sourceFrame.Height());
		}
		else
		{
			// A source whose title contains the resource text keeps the first waypoint and gets no
			// fixed anchor.
			removeFirstPoint = false;
		}
		Point2D targetAnchor = null;
		double endPosition = endpoints.GetEndPosition();
		TreeNode3 target = null;
		if (!double.IsNaN(endPosition))
		{
			ShapeKey targetKey = new ShapeKey(page.ID, endPosition);
			if (this.GetShapeCells().ContainsKey(targetKey))
			{
				target = this.GetShapeCells()[targetKey];
			}
		}
		bool removeLastPoint = true;
		if (target == null || target.GetFormat().Width() == 0.0 || target.GetFormat().Height() == 0.0)
		{
			target = canvas.vqb(parent, null, null, Math.Floor(Math.Round(end.GetX() * 100.0) / 100.0), Math.Floor(Math.Round(end.GetY() * 100.0) / 100.0), 0.0, 0.0, null, false);
		}
		else if (target.GetTitle() != null && !target.GetTitle().Contains(StringTable.GetString2(-231430727)))
		{
			Point2D targetOffset = this.GetAbsoluteOffset(target);
			Point2D parentOffset = this.GetAbsoluteOffset(parent);
			ShapeFrame targetFrame = target.GetFormat();
			targetAnchor = new Point2D((parentOffset.GetX() + end.GetX() - targetOffset.GetX()) / targetFrame.Width(), (parentOffset.GetY() + end.GetY() - targetOffset.GetY()) / targetFrame.Height());
		}
		else
		{
			removeLastPoint = false;
		}
		Dictionary<string, string> style = DiagramConverter.BuildShapeStyle(shape, page, height);
		double rotation = DiagramConverter.GetTotalRotation(shape);
		string labelText = string.Empty;
		bool hasRotatedText = DiagramConverter.IsTextRotatedLayout(shape) || DiagramConverter.HasTextAngle(shape) || rotation != 0.0;
		Point2D textOffset = DiagramConverter.ComputeTextOffset(shape, canvas.vqd(), points);
		if (!hasRotatedText)
		{
			labelText = DiagramConverter.RenderShapeText(shape, style, true);
		}
		TreeNode3 edge = canvas.vqb(parent, null, labelText, source, target, DiagramConverter.JoinAttributes(style, StringTable.GetString2(-231430862)));
		if (hasRotatedText)
		{
			this.AttachRotatedLabel(canvas, edge, shape, rotation, style, textOffset);
		}
		else
		{
			edge.GetFormat().Label(textOffset);
		}
		if (sourceAnchor != null)
		{
			canvas.vqc(edge, source, true, new StyleSettings(sourceAnchor, false, null, 0f, 0f));
		}
		// The first waypoint is dropped when the source terminal, an anchor or a placeholder cell,
		// already fixes that end.
		if (removeFirstPoint && points.Count > 0)
		{
			points.RemoveAt(0);
		}
		if (targetAnchor != null)
		{
			canvas.vqc(edge, target, false, new StyleSettings(targetAnchor, false, null, 0f, 0f));
		}
		if (removeLastPoint && points.Count > 0)
		{
			points.RemoveAt(points.Count - 1);
		}
		ShapeFrame edgeFrame = canvas.vqb().GetGeometry(edge);
		// When source and target sit under different parents, the edge is moved under the source's
		// parent. Its waypoints are then shifted by the summed frame offsets of the whole parent
		// chain, unless either parent's note equals the resource value.
		if (source.GetParentNode() != target.GetParentNode() && parent != null && !parent.GetNote().Equals(StringTable.GetString2(-231419467)) && !source.GetParentNode().GetNote().Equals(StringTable.GetString2(-231419467)))
		{
			double offsetX = 0.0;
			double offsetY = 0.0;
			TreeNode3 ancestor = parent;
			do
			{
				ShapeFrame frame = ancestor.GetFormat();
				if (frame != null)
				{
					offsetX += frame.GetX();
					offsetY += frame.GetY();
				}
				ancestor = ancestor.GetParentNode();
			}
			while (ancestor != null);
			edge.SetParentNode(source.GetParentNode());
			for (int j = 0; j < points.Count; j++)
			{
				Point2D point = points[j];
				point.SetX(point.GetX() + offsetX);
				point.SetY(point.GetY() + offsetY);
			}
		}
		edgeFrame.Children(points);
		// When this style entry holds that value, the straight waypoints are replaced with points
		// from DiagramConverter.ComputeNurbsPoints.
		if (style.ContainsKey(StringTable.GetString2(-231430774)) && object.Equals(style[StringTable.GetString2(-231430774)], StringTable.GetString2(-231419467)))
		{
			edgeFrame = canvas.vqb().GetGeometry(edge);
			List<Point2D> nurbsPoints = DiagramConverter.ComputeNurbsPoints(shape, height);
			edgeFrame.Children(nurbsPoints);
		}
		DiagramConverter.ApplyArcFlag(shape, edge);
		List<string> shapeLayers = this.GetLayerList(shape.LayerMem.LayerMember.Value);
		if (shapeLayers != null)
		{
			List<TreeNode3> cells = new List<TreeNode3>();
			cells.Add(edge);
			canvas.vqb(cells, shapeLayers);
		}
		return key;
	}

	/// <summary>
	/// Draws a deferred shape as an edge with no terminal cells; both ends are set as fixed points.
	/// A recorded child index of 0, or no index, appends the edge. Otherwise it is inserted at
	/// index plus shapeCounter, which then grows. For example, indices 2 and 5 insert at 2 and then
	/// at 6.
	/// </summary>
	private TreeNode3 AddDeferredConnector(CanvasFactory canvas, TreeNode3 parent, Shape shape, Page page, double pageHeight)
	{
		double height = pageHeight;
		if (parent != null)
		{
			ShapeFrame parentFrame = canvas.vqb().GetGeometry(parent);
			if (parentFrame != null)
			{
				height = parentFrame.Height();
			}
		}
		Point2D begin = DiagramConverter.GetBeginPoint(shape, height);
		Point2D end = DiagramConverter.GetEndPoint(shape, height);
		Dictionary<string, string> style = DiagramConverter.BuildShapeStyle(shape, page, height);
		List<Point2D> points = DiagramConverter.ComputeLinePoints(shape, height, begin, DiagramConverter.GetTotalRotation(shape));
		double rotation = DiagramConverter.GetTotalRotation(shape);
		string labelText = string.Empty;
		bool hasRotatedText = DiagramConverter.IsTextRotatedLayout(shape) || DiagramConverter.HasTextAngle(shape) || rotation != 0.0;
		Point2D textOffset = DiagramConverter.ComputeTextOffset(shape, canvas.vqd(), points);
		if (!hasRotatedText)
		{
			labelText = DiagramConverter.RenderShapeText(shape, style, true);
		}
		ShapeKey key = new ShapeKey(page.ID, shape.ID);
		int childIndex = 0;
		if (this.GetShapeIds().ContainsKey(key))
		{
			childIndex = this.GetShapeIds()[key];
		}
		TreeNode3 edge;
		if (childIndex == 0)
		{
			edge = canvas.vqb(parent, null, labelText, (TreeNode3)null, (TreeNode3)null, DiagramConverter.JoinAttributes(style, StringTable.GetString2(-231430862)));
		}
		else
		{
			edge = canvas.vqc(parent, null, labelText, (TreeNode3)null, (TreeNode3)null, DiagramConverter.JoinAttributes(style, StringTable.GetString2(-231430862)));
			int counter = this.GetShapeCounter();
			this.SetShapeCounter(counter + 1);
			canvas.vqb(edge, parent, (TreeNode3)null, (TreeNode3)null, (double)(childIndex + counter));
		}
		if (hasRotatedText)
		{
			this.AttachRotatedLabel(canvas, edge, shape, rotation, style, textOffset);
		}
		else
		{
			edge.GetFormat().Label(textOffset);
		}
		this.RotateConnectorPoints(canvas.vqb(), parent, begin, end, points);
		ShapeFrame edgeFrame = canvas.vqb().GetGeometry(edge);
		// Begin and end are assigned explicitly below, so the outer points are removed from the
		// waypoints. For example, [b, p1, p2, e] becomes [p1, p2], and a single point leaves none.
		if (points.Count >= 1)
		{
			if (points.Count > 1)
			{
				points.RemoveAt(points.Count - 1);
				points.RemoveAt(0);
			}
			else
			{
				points.Clear();
			}
		}
		edgeFrame.Children(points);
		edgeFrame.AssignEnd(begin, true);
		edgeFrame.AssignEnd(end, false);
		if (style.ContainsKey(StringTable.GetString2(-231430774)) && object.Equals(style[StringTable.GetString2(-231430774)], StringTable.GetString2(-231419467)))
		{
			edgeFrame = canvas.vqb().GetGeometry(edge);
			List<Point2D> nurbsPoints = DiagramConverter.ComputeNurbsPoints(shape, height);
			edgeFrame.Children(nurbsPoints);
		}
		DiagramConverter.ApplyArcFlag(shape, edge);
		return edge;
	}

	/// <summary>
	/// Adds the text as a separate label cell via DiagramConverter.owp and positions it. Any angle
	/// parsed from the label title is added to the rotation. Angles strictly between 60 and 240 are
	/// turned by 180 modulo 360: 90 becomes 270 and 200 becomes 20, while 45 and 240 stay. The
	/// title's angle entry is then rewritten with the result.
	/// </summary>
	private void AttachRotatedLabel(CanvasFactory canvas, TreeNode3 cell, Shape shape, double rotation, Dictionary<string, string> style, Point2D textOffset)
	{
		ShapeFrame frame = null;
		Point2D size = DiagramConverter.GetShapeSize(shape);
		TreeNode3 label = DiagramConverter.owp(shape, canvas, cell, style, size);
		if (label != null)
		{
			if (rotation != 0.0)
			{
				string title = label.GetTitle();
				Match match = Regex.Match(title, StringTable.GetString2(-231430753));
				if (match.Success)
				{
					rotation += double.Parse(match.Groups[1].Value);
				}
				rotation = ((rotation > 60.0 && rotation < 240.0) ? ((rotation + 180.0) % 360.0) : rotation);
				label.SetTitle(title.Replace(StringTable.GetString2(-231430727) + match.Groups[1].Value, string.Empty) + StringTable.GetString2(-231430727) + rotation);
			}
			frame = label.GetFormat();
			frame.SetX(0.0);
			frame.SetY(0.0);
			frame.IsLocked(true);
			if (textOffset == null)
			{
				textOffset = new Point2D(0.0, 0.0);
			}
			// The label is pinned at the origin and offset so that textOffset is its centre. For
			// example, offset (30,10) with a 40×20 label gives (10,0).
			frame.Label(new Point2D(textOffset.GetX() - frame.Width() / 2.0, textOffset.GetY() - frame.Height() / 2.0));
		}
	}

	/// <summary>
	/// Reads an angle from the parent cell's name. The number runs from nine characters past the
	/// matched resource text up to the next semicolon. Begin, end and every waypoint are rotated in
	/// place about the parent's centre. If the cell, frame, name or matched text is missing,
	/// nothing changes.
	/// </summary>
	private void RotateConnectorPoints(NodeTree tree, TreeNode3 cell, Point2D begin, Point2D end, List<Point2D> points)
	{
		if (cell != null)
		{
			ShapeFrame frame = tree.GetGeometry(cell);
			string name = tree.GetNodeName(cell);
			if (frame != null && name != null)
			{
				int start = name.IndexOf(StringTable.GetString2(-231431069));
				if (start > -1)
				{
					int stop = name.IndexOf(';', start);
					double angle = double.Parse(name.Substring(start + 9, stop - (start + 9)));
					double centerX = frame.Width() / 2.0;
					double centerY = frame.Height() / 2.0;
					this.RotatePoint(begin, angle, centerX, centerY);
					this.RotatePoint(end, angle, centerX, centerY);
					for (int j = 0; j < points.Count; j++)
					{
						this.RotatePoint(points[j], angle, centerX, centerY);
					}
				}
			}
		}
	}

	/// <summary>
	/// Rotates by degrees about the centre and rounds each coordinate to a whole number. For
	/// example, (10,0) turned 90° about (0,0) gives x ≈ 0 and y = 10, so (0,10), and the rounding
	/// clears floating residue.
	/// </summary>
	private void RotatePoint(Point2D point, double angle, double centerX, double centerY)
	{
		angle = angle * 3.141592653589793 / 180.0;
		double cos = Math.Cos(angle);
		double sin = Math.Sin(angle);
		double dx = point.GetX() - centerX;
		double dy = point.GetY() - centerY;
		double x = dx * cos - dy * sin;
		double y = dy * cos + dx * sin;
		point.SetX((double)((float)Math.Round(x + centerX)));
		point.SetY((double)((float)Math.Round(y + centerY)));
	}

	public void LayoutRoot(CanvasFactory canvas)
	{
		TreeNode3 root = canvas.vqb().FindLastNode(null);
		// The return value is ignored, so the root itself is never removed.
		this.RemoveEmptyCells(canvas, root);
	}

	/// <summary>
	/// Works post-order and returns true when the caller should remove this cell. Children flagged
	/// by the recursion are collected and removed after the loop, so removal does not shift the
	/// indices being iterated.
	/// </summary>
	private bool RemoveEmptyCells(CanvasFactory canvas, TreeNode3 cell)
	{
		NodeTree tree = canvas.vqb();
		int childCount = tree.GetChildCount(cell);
		List<TreeNode3> emptyChildren = new List<TreeNode3>();
		for (int j = 0; j < childCount; j++)
		{
			TreeNode3 child = tree.GetChildAt(cell, j);
			if (this.RemoveEmptyCells(canvas, child))
			{
				emptyChildren.Add(child);
			}
		}
		foreach (TreeNode3 child in emptyChildren)
		{
			tree.RemoveNode(child);
		}
		if (cell.GetFormat() != null)
		{
			// A negative height is made positive, and Y moves up by that height, with a marker
			// appended to the title. For example, Y 100 and height −30 become Y 70 and height 30.
			// Width is handled the same way with X.
			if (cell.GetFormat().Height() < 0.0)
			{
				cell.GetFormat().SetHeight(Math.Abs(cell.GetFormat().Height()));
				ShapeFrame frame = cell.GetFormat();
				frame.SetY(frame.GetY() - cell.GetFormat().Height());
				cell.SetTitle(cell.GetTitle() + StringTable.GetString2(-231431053));
			}
			if (cell.GetFormat().Width() < 0.0)
			{
				cell.GetFormat().SetWidth(Math.Abs(cell.GetFormat().Width()));
				ShapeFrame frame = cell.GetFormat();
				frame.SetX(frame.GetX() - cell.GetFormat().Width());
				cell.SetTitle(cell.GetTitle() + StringTable.GetString2(-231431101));
			}
		}
		// The count is re-read so that children removed above no longer count.
		if (childCount > 0)
		{
			childCount = tree.GetChildCount(cell);
		}
		string value = (tree.GetNodeValue(cell) != null) ? tree.GetNodeValue(cell).ToString() : string.Empty;
		string name = tree.GetNodeName(cell);
		// Removable only when the cell has no children, IsPinnedLeft holds, its value is null or
		// empty, and its name holds both key-and-resource pairs but not the third resource text.
		if (childCount == 0 && tree.IsPinnedLeft(cell))
		{
			if (tree.GetNodeValue(cell) == null || value.Length == 0)
			{
				if (name != null && name.Contains(StringResources.ResourceText38 + StringTable.GetString2(-231431085)) && name.Contains(StringResources.ResourceText63 + StringTable.GetString2(-231431085)) && !name.Contains(StringTable.GetString2(-231431129)))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Never returns null. A non-empty member gives a one-element list with that raw value;
	/// otherwise the list holds one default name.
	/// </summary>
	private List<string> GetLayerList(string layerMember)
	{
		if (layerMember != null && layerMember.Length > 0)
		{
			List<string> list = new List<string>();
			list.Add(layerMember);
			return list;
		}
		List<string> defaultList = new List<string>();
		defaultList.Add(StringTable.GetString2(-231431116));
		return defaultList;
	}

	/// <summary>
	/// Sums frame X and Y up the parent chain, skipping frameless nodes. For example, a child at
	/// (5,5) in a parent at (100,50) gives (105,55). A null cell gives (0,0).
	/// </summary>
	private Point2D GetAbsoluteOffset(TreeNode3 cell)
	{
		double x = 0.0;
		double y = 0.0;
		while (cell != null)
		{
			ShapeFrame frame = cell.GetFormat();
			if (frame != null)
			{
				x += frame.GetX();
				y += frame.GetY();
			}
			cell = cell.GetParentNode();
		}
		return new Point2D(x, y);
	}
}
