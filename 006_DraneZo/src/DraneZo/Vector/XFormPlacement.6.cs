/*
 * Models one drawing of a form XObject on a page, tied to the Do operator that paints it.
 * Instances come from the nested builder or from Clone, since the constructor is private. The
 * builder sets the parent, the child elements (shared or cloned) and the form's operators, and
 * Build replaces any unset collection with an empty one. The placement matrix is the graphic
 * state's matrix, multiplied by the form's own matrix when it has one; it is computed in the
 * constructor and again whenever Position is set, and Rectangle maps the form's bounding box
 * through it.
 */
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Vector
{
	/// <summary>Represents an XFormPlacement.</summary>
	public sealed class XFormPlacement : GraphicElement
	{
		/// <summary>
		/// Child elements of the form; never null after Build.
		/// </summary>
		private GraphicElementCollection _elements;

		private readonly XForm _xForm;

		/// <summary>
		/// Operators of the form's content, separate from the single Do operator held by the base
		/// class.
		/// </summary>
		private List<Operator> _xFormOperators;

		/// <summary>
		/// The Do operator is passed to the base as a one-item list, which is why GetDoOperator
		/// reads index 0.
		/// </summary>
		private XFormPlacement(XForm xForm, Do operatorDo, GraphicState graphicState, OperatorCollection currentContent, Page page)
			: base(new List<Operator> { operatorDo }, graphicState, currentContent, page)
		{
			_xForm = xForm;
			_matrix = ((this.XForm.Matrix != null) ? graphicState.Matrix.Multiply(this.XForm.Matrix) : graphicState.Matrix);
		}

		internal static XFormPlacementBuilder Create(XForm xForm, Do operatorDo, GraphicState graphicState, OperatorCollection currentContent, Page page)
		{
			return new XFormPlacementBuilder(xForm, operatorDo, graphicState, currentContent, page);
		}

		/// <summary>
		///     Gets name in page resources.
		/// </summary>
		/// <value>The name.</value>
		public string Name => GetDoOperator().Name;

		/// <summary>
		///     Gets form xobject.
		/// </summary>
		/// <value>The form xobject.</value>
		public XForm XForm => _xForm;

		/// <summary>
		///     Elements in XObject.
		/// </summary>
		public GraphicElementCollection Elements => _elements;

		internal void SetElements(GraphicElementCollection elements)
		{
			_elements = elements;
		}

		internal List<Operator> GetOperators()
		{
			return _xFormOperators;
		}

		private void SetOperators(List<Operator> operators)
		{
			_xFormOperators = operators;
		}

		internal Do GetDoOperator()
		{
			// The `as` cast yields null rather than throwing if the first operator is not a Do.
			return _operators[0] as Do;
		}

		/// <summary>
		/// The bounding box is mapped through the combined matrix, so both the graphic state and
		/// the form's own matrix affect the result.
		/// </summary>
		public override Rectangle Rectangle => _matrix.Transform(XForm.BBox);

		/// <exclude />
		public override Point Position
		{
			set
			{
				base.Position = value;
				// The matrix is rebuilt from the graphic state as it stands after the base setter
				// has run, using the same rule as the constructor.
				_matrix = ((XForm.Matrix != null) ? GetGraphicState().Matrix.Multiply(XForm.Matrix) : GetGraphicState().Matrix);
			}
		}

		internal override GraphicElement Clone(XFormPlacement parent)
		{
			XFormPlacement placement = new XFormPlacement(XForm, GetDoOperator(), _graphicState, _currentContent, _page) { Parent = parent };
			// The clone shares this placement's element collection; the collection is not copied.
			placement.SetElements(_elements);
			return placement;
		}

		/// <summary>
		///     Add element to page.
		/// </summary>
		/// <param name="destination">Destination page.</param>
		public override void AddOnPage(Page destination)
		{
			List<Operator> list = new List<Operator>();
			// The Do operator is copied into the destination page along with this placement's
			// graphic state, then added there under the same Parent.
			Operator operatorDo = PageOperatorFactory.CopyDoOperator(destination, GetDoOperator(), _graphicState, null);
			list.Add(operatorDo);
			PageOperatorFactory.AddToPage(destination, _graphicState, Parent, list);
		}

		protected override void GetInitialPoint(out double x, out double y)
		{
			// The lower-left corner of the form's bounding box, untransformed.
			x = XForm.BBox.LLX;
			y = XForm.BBox.LLY;
		}

		internal sealed class XFormPlacementBuilder
		{
			private readonly XFormPlacement _placement;

			internal XFormPlacementBuilder(XForm xForm, Do operatorDo, GraphicState graphicState, OperatorCollection currentContent, Page page)
			{
				_placement = new XFormPlacement(xForm, operatorDo, graphicState, currentContent, page);
			}

			internal XFormPlacementBuilder SetParent(XFormPlacement parent)
			{
				_placement.Parent = parent;
				return this;
			}

			internal XFormPlacementBuilder SetElements(GraphicElementCollection elements, bool clone)
			{
				// With clone set, each element is cloned with the new placement as its parent;
				// otherwise the caller's collection is used as is.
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

			internal XFormPlacementBuilder SetOperators(List<Operator> operators)
			{
				_placement.SetOperators(operators);
				return this;
			}

			internal XFormPlacement Build()
			{
				// Fills unset collections so Elements and GetOperators never return null after
				// Build; a null input to SetElements ends up as an empty collection here.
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
				// Null in gives null out, which Build later turns into an empty collection.
				if (elements == null)
				{
					return null;
				}
				List<GraphicElement> list = elements.GetList();
				// Three source elements give a new collection of three clones, in the same order.
				List<GraphicElement> list2 = new List<GraphicElement>(list.Count);
				for (int i = 0; i < list.Count; i++)
				{
					GraphicElement element = list[i];
					list2.Add(element.Clone(parent));
				}
				return new GraphicElementCollection(list2);
			}
		}
	}
}
