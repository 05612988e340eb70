/*
 * Represents one placement of an XForm that a Do operator draws on a page. The base operator list
 * holds only that Do operator, so GetDoOperator and Name read index 0. The placement's matrix is
 * the graphic-state matrix, combined through hazj with the form's own matrix when that matrix is
 * non-null. Instances come from PlacementBuilder, which can set the parent, the nested elements
 * and the inner operators, and whose Build fills any unset collection with an empty one. Bounds
 * are the form's BBox transformed by the matrix, and moving the element recomputes that matrix.
 */
using System.Collections.Generic;
using DraneZo.Operators;


namespace DraneZo.Vector
{
	/// <summary>
	/// Placement of <see cref="T:DraneZo.XForm" />.
	/// </summary>
	public sealed class XFormPlacement : GraphicElement
	{
		/// <summary>
		/// Nested elements of the placement; this stays null until SetElements runs or Build
		/// supplies an empty collection.
		/// </summary>
		private GraphicElementCollection _elements;

		/// <summary>
		/// Source <see cref="T:DraneZo.XForm" />.
		/// </summary>
		private readonly XForm _xForm;

		/// <summary>
		/// Operators inside the form, kept apart from the base _operators list, which holds only
		/// the Do operator.
		/// </summary>
		private List<Operator> _innerOperators;

		/// <summary>
		/// The base receives a one-item list, which is why GetDoOperator can rely on index 0.
		/// </summary>
		private XFormPlacement(XForm xForm, Do doOperator, GraphicState graphicState, OperatorCollection contents, Page page)
			: base(new List<Operator> { doOperator }, graphicState, contents, page)
		{
			_xForm = xForm;
			// Without a form matrix, the graphic-state matrix is used unchanged.
			_matrix = ((XForm.Matrix != null) ? graphicState.Matrix.hazj(XForm.Matrix) : graphicState.Matrix);
		}

		/// <summary>
		/// Callers must finish with Build, because that is the step that guarantees Elements and
		/// GetOperators are non-null.
		/// </summary>
		internal static PlacementBuilder Create(XForm xForm, Do doOperator, GraphicState graphicState, OperatorCollection contents, Page page)
		{
			return new PlacementBuilder(xForm, doOperator, graphicState, contents, page);
		}

		/// <summary>
		/// Name of referenced <see cref="T:DraneZo.XForm" />
		/// </summary>
		public string Name => GetDoOperator().Name;

		/// <summary>
		/// Referenced <see cref="T:DraneZo.XForm" />
		/// </summary>
		public XForm XForm => _xForm;

		/// <summary>
		/// Placed graphic elements.
		/// </summary>
		public GraphicElementCollection Elements => _elements;

		internal void SetElements(GraphicElementCollection elements)
		{
			_elements = elements;
		}

		internal List<Operator> GetOperators()
		{
			return _innerOperators;
		}

		private void SetOperators(List<Operator> operators)
		{
			_innerOperators = operators;
		}

		internal Do GetDoOperator()
		{
			// The `as` cast yields null if index 0 is not a Do, rather than throwing.
			return _operators[0] as Do;
		}

		/// <summary>
		/// The minimum rectangle that contains this element.
		/// </summary>
		public override Rectangle Rectangle => _matrix.Transform(XForm.BBox);

		public override Point Position
		{
			set
			{
				base.Position = value;
				// This uses the same rule as the constructor but reads the state returned by
				// heit(). Without this recomputation, Rectangle would keep the position from
				// before the move.
				_matrix = ((XForm.Matrix != null) ? heit().Matrix.hazj(XForm.Matrix) : heit().Matrix);
			}
		}

		/// <summary>
		/// The copy gets the given parent and the same elements collection reference, not a deep
		/// copy. Inner operators are not set on the copy.
		/// </summary>
		internal override GraphicElement __n97f7dcc5aeca9ff15095ca00(XFormPlacement parent)
		{
			XFormPlacement placement = new XFormPlacement(XForm, GetDoOperator(), _graphicState, _currentContent, _page)
			{
				Parent = parent
			};
			placement.SetElements(_elements);
			return placement;
		}

		/// <summary>
		/// Adds graphic element to specified page
		/// </summary>
		public override void AddOnPage(Page destination)
		{
			List<Operator> operators = new List<Operator>();
			// Only the Do operator is turned into a page operator here, built from the
			// destination, the graphic state and a null fourth argument. The placement's inner
			// operators are not used.
			Operator item = hdm.cfai(destination, GetDoOperator(), _graphicState, null);
			operators.Add(item);
			hdm.cfac(destination, _graphicState, Parent, operators);
		}

		/// <summary>
		/// The start point is the lower-left corner of the form's BBox, taken before the matrix is
		/// applied.
		/// </summary>
		protected override void GetInitialPoint(out double x, out double y)
		{
			x = XForm.BBox.LLX;
			y = XForm.BBox.LLY;
		}

		internal sealed class PlacementBuilder
		{
			private readonly XFormPlacement _placement;

			internal PlacementBuilder(XForm xForm, Do doOperator, GraphicState graphicState, OperatorCollection contents, Page page)
			{
				_placement = new XFormPlacement(xForm, doOperator, graphicState, contents, page);
			}

			internal PlacementBuilder SetParent(XFormPlacement parent)
			{
				_placement.Parent = parent;
				return this;
			}

			/// <summary>
			/// With clone set, each element is copied with this placement as its parent. Otherwise
			/// the caller's collection is shared as is.
			/// </summary>
			internal PlacementBuilder SetElements(GraphicElementCollection elements, bool clone)
			{
				if (clone)
				{
					_placement.SetElements(CloneElements(elements, _placement));
				}
				else
				{
					_placement.SetElements(elements);
				}
				return this;
			}

			internal PlacementBuilder SetOperators(List<Operator> operators)
			{
				_placement.SetOperators(operators);
				return this;
			}

			internal XFormPlacement Build()
			{
				// Build only fills collections the caller left null, so values set earlier are
				// kept.
				if (_placement.Elements == null)
				{
					_placement.SetElements(new GraphicElementCollection());
				}
				if (_placement.GetOperators() == null)
				{
					_placement.SetOperators(new List<Operator>());
				}
				return _placement;
			}

			private static GraphicElementCollection CloneElements(GraphicElementCollection elements, XFormPlacement parent)
			{
				// A null input passes through as null, and Build then replaces it with an empty
				// collection.
				if (elements == null)
				{
					return null;
				}
				List<GraphicElement> list = elements.heje();
				List<GraphicElement> list2 = new List<GraphicElement>(list.Count);
				// Copies keep the source order and are re-parented one by one.
				for (int i = 0; i < list.Count; i++)
				{
					list2.Add(list[i].__n97f7dcc5aeca9ff15095ca00(parent));
				}
				return new GraphicElementCollection(list2);
			}
		}
	}
}
