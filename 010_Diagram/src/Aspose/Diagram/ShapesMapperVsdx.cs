namespace Aspose.Diagram {
	/// <summary>
	/// Maps the shapes element.
	/// </summary>
	internal class ShapesMapperVsdx :CollectionMapper{
		private ShapeCollection m_shapes;
		private Diagram m_diagram;
		private Shape m_ParentShape;

		private int index;

        public ShapesMapperVsdx(Shape parentShape, Diagram diagram, ShapeCollection shapes, XmlHelper xmlHelper)
            : base(shapes.GetParentObject(), xmlHelper) {
            m_ParentShape = parentShape;
			m_shapes = shapes;
			this.m_diagram = diagram;
			FillKeyFunc();
		}

		protected void FillKeyFunc() {
            KeyFunc.Add(ShapeElements.ShapeString, new KeyFunc[] { new KeyFunc(this, "NewShape") });
		}

		public void NewShape() {
            Shape shape = new Shape(ReaderParam);
			// The index tells the child its position, so it can pick the parent master's child at
			// the same position.
			new ShapeMapperVsdx(m_ParentShape, index, m_diagram ,shape, ReaderAdapter).Load();
			// The shape is added only after it is fully loaded.
			m_shapes.Add(shape);
			//here need index++,eg:when load shape2 the index must be 1 to indicate the second parent's child
			index++;
		}
	}
}
