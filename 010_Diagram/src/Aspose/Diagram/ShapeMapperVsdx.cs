/*
 * Reads one shape element of a VSDX page into a Shape. The constructor fills the KeyFunc table:
 * section mappers bound to the shape's sections, plus child element names tied to the Load methods
 * of this class by method name. It then sets group defaults before any element is read.
 * ReadAttributes takes the shape's ID, resolves its master and master shape, and derives a default
 * name from the master. Props, XForm values and Geom flags not given in the file come from the
 * master shape. Child shapes are read through ShapesMapperVsdx, which builds one ShapeMapperVsdx
 * per child and passes the child's position among its siblings.
 */
using System;
namespace Aspose.Diagram {


	/// <summary>
	/// map the shape element 
	/// </summary>
    internal class ShapeMapperVsdx : FilteredChildrenMapper{

		/// <summary>
		/// Diagram whose Masters and StyleSheets collections are used to resolve master and style
		/// references.
		/// </summary>
		private Diagram m_diagram;
        /// <summary>
        /// Target shape that every handler in this mapper writes into.
        /// </summary>
        private Shape m_Shape;
        /// <summary>
        /// Shape containing this one, or null for a shape with no parent shape; its Master is used
        /// to resolve this shape's master shape.
        /// </summary>
        private Shape m_ParentShape;
		// position of this shape among the children of its parent shape,
		// used to pick the matching child shape of the parent's master
		private int m_index;

        /// <summary>
        /// The base mapper is built on the shape's parent object. Handlers are registered and group
        /// defaults set here, so both are in place before Load is called on this instance.
        /// </summary>
        public ShapeMapperVsdx(Shape parentShape, int index, Diagram diagram, Shape shape, XmlHelper xmlHelper)
            : base(shape.GetParentObject(), xmlHelper) {
            m_ParentShape = parentShape;
			m_diagram = diagram;
            m_Shape = shape;
			m_index = index;
            FillKeyFuncShapeMapper();
            InitGroup();
        }

		protected void FillKeyFuncShapeMapper() {
			// Each section mapper is built on one section object of the shape and contributes its
			// own KeyFunc entries, which are merged into this mapper's table.
			KeyFunc.Add(new XFormMapperVsdx(m_Shape.XForm, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new XForm1DMapperVsdx(m_Shape.XForm1D, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new ProtectionMapperVsdx(m_Shape.Protection, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new LineMapperVsdx(m_Shape.Line, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new FillMapperVsdx(m_Shape.Fill, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new EffectMapperVsdx(m_Shape.GetEffect(), ReaderAdapter).KeyFunc);
			KeyFunc.Add(new ThreeDFormatMapperVsdx(m_Shape.ThreeDFormat, ReaderAdapter).KeyFunc);
			// Line and Fill are each handed to two mappers, so the plain and gradient handlers
			// both write into the same section object.
			KeyFunc.Add(new GradientLineMapperVsdx(m_Shape.Line, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new GradientFillMapperVsdx(m_Shape.Fill, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new GroupMapperVsdx(m_Shape.Group, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new EventMapperVsdx(m_Shape.Event, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new HelpMapperVsdx(m_Shape.Help, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new LayoutMapperVsdx(m_Shape.Layout, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new TextXFormMapperVsdx(m_Shape.TextXForm, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new TextBlockMapperVsdx(m_Shape.TextBlock, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new ThemePropsMapperVsdx(m_Shape.GetThemeProps(), ReaderAdapter).KeyFunc);
			KeyFunc.Add(new MiscMapperVsdx(m_Shape.Misc, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new ForeignMapperVsdx(m_Shape.Foreign, ReaderAdapter).KeyFunc);
			KeyFunc.Add(new ImageMapperVsdx(m_Shape.Image, ReaderAdapter).KeyFunc);

			// These keys name methods of this class as strings, so renaming any Load method below
			// means changing its string here too.
			KeyFunc.Add(ShapeElements.ConnectionString, new KeyFunc[] { new KeyFunc(this, "LoadConnection") });
			KeyFunc.Add(ShapeElements.LayerMemString, new KeyFunc[] { new KeyFunc(this, "LoadLayerMem") });
			KeyFunc.Add(ShapeElements.Data1String, new KeyFunc[] { new KeyFunc(this, "LoadData1") });
			KeyFunc.Add(ShapeElements.Data2String, new KeyFunc[] { new KeyFunc(this, "LoadData2") });
			KeyFunc.Add(ShapeElements.Data3String, new KeyFunc[] { new KeyFunc(this, "LoadData3") });
			KeyFunc.Add(ShapeElements.ClippingPathString, new KeyFunc[] { new KeyFunc(this, "LoadClippingPath") });
			KeyFunc.Add(ShapeElements.RowString, new KeyFunc[] { new KeyFunc(this, "LoadLcProps") });
			KeyFunc.Add(ShapeElements.ControlString, new KeyFunc[] { new KeyFunc(this, "LoadControls") });
			KeyFunc.Add(ShapeElements.UserString, new KeyFunc[] { new KeyFunc(this, "LoadUsers") });
			KeyFunc.Add(ShapeElements.ActionString, new KeyFunc[] { new KeyFunc(this, "LoadActions") });
			KeyFunc.Add(ShapeElements.CharString, new KeyFunc[] { new KeyFunc(this, "LoadChars") });
			KeyFunc.Add(ShapeElements.GeomString, new KeyFunc[] { new KeyFunc(this, "LoadGeom") });
			KeyFunc.Add(ShapeElements.ShapesString, new KeyFunc[] { new KeyFunc(this, "LoadShapes") });
			KeyFunc.Add(ShapeElements.HyperlinkString, new KeyFunc[] { new KeyFunc(this, "LoadHyperlinks") });
			KeyFunc.Add(ShapeElements.TabsString, new KeyFunc[] { new KeyFunc(this, "LoadTabs") });
			KeyFunc.Add(ShapeElements.ScratchString, new KeyFunc[] { new KeyFunc(this, "LoadScratch") });
			KeyFunc.Add(ShapeElements.TextString, new KeyFunc[] { new KeyFunc(this, "LoadText") });
			KeyFunc.Add(ShapeElements.ParaString, new KeyFunc[] { new KeyFunc(this, "LoadParas") });
			KeyFunc.Add(ShapeElements.FieldString, new KeyFunc[] { new KeyFunc(this, "LoadFields") });
			KeyFunc.Add(ShapeElements.ForeignDataString, new KeyFunc[] { new KeyFunc(this, "LoadForeignData") });
			KeyFunc.Add(ShapeElements.PropString, new KeyFunc[] { new KeyFunc(this, "LoadProps") });

		}

        protected override void ReadAttributes() {
			// ID is read first because CombineMasterShapeName appends it to the derived name.
			this.m_Shape.ID = ReaderAdapter.GetAttribute(ShapeSheet.IDString, m_Shape.ID);
			m_Shape.Del = ReaderAdapter.GetAttribute(ShapeElements.delString, m_Shape.Del);
            // The master is resolved before Name and NameU are read, so the name fallback below
            // can use it.
            LoadMasterAndMasterShape();

			this.m_Shape.UniqueID = ReaderAdapter.GetAttribute(ShapeElements.UniqueIDString, m_Shape.UniqueID);
			this.m_Shape.Name = ReaderAdapter.GetAttribute(MasterPageElements.NameString, m_Shape.Name);
			this.m_Shape.NameU = ReaderAdapter.GetAttribute(MasterPageElements.NameUString, m_Shape.NameU);
            //If the master is Valid , create the name for each shape based on it's master
            //<Master ID="4" NameU="STAR.13.01" IsCustomName="1" Name="星形, 有 32 个点, 5 个锐端 #13">
            //<v:shape ID="4" NameU="星形" Name="星形" Type="Shape" Master="4" MasterShape="4">
            if (m_Shape.Master != null && m_Shape.Name.Length == 0 && m_Shape.NameU.Length == 0) {
                CombineMasterShapeName();
            }
            // Type is parsed only when the attribute is present; otherwise the shape keeps its
            // current Type.
            string shapeType = ReaderAdapter.GetAttribute(ShapeElements.TypeString, string.Empty);
            if (shapeType != string.Empty)
                m_Shape.Type = Enum.ParseShapeType(shapeType);

            // -1 marks a missing style attribute and is passed on to GetStyleSheet unchanged.
            int fillStyle = ReaderAdapter.GetAttribute(ShapeSheet.FillStyleString, -1);
            int lineStyle = ReaderAdapter.GetAttribute(ShapeSheet.LineStyleString, -1);
            int textStyle = ReaderAdapter.GetAttribute(ShapeSheet.TextStyleString, -1);
            m_Shape.FillStyle = m_diagram.StyleSheets.GetStyleSheet(fillStyle);
            m_Shape.LineStyle = m_diagram.StyleSheets.GetStyleSheet(lineStyle);
            m_Shape.TextStyle = m_diagram.StyleSheets.GetStyleSheet(textStyle);
        }

        /// <summary>
        /// Applies to shapes that already have a Group section; the two defaults are set before the
        /// file is read.
        /// </summary>
        private void InitGroup()
        {
            if (m_Shape.Group != null)
            {
                m_Shape.Group.SelectMode.Value = SelectModeValue.GroupShapeFirst;
                m_Shape.Group.DisplayMode.Value = DisplayModeValue.DisplaysShapeFrontMemberShapes;
            }
        }

        public void LoadMasterAndMasterShape() {
			// -1 marks an absent Master or MasterShape attribute in both checks below.
			int masterId = ReaderAdapter.GetAttribute(ShapeSheet.JMasterString, -1);
			long masterShapeId = ReaderAdapter.GetAttribute(ShapeElements.MasterShapeString, -1L);
            if (masterId != -1)
            {
				// When the shape has the same master as its parent and no MasterShape attribute,
				// its master shape is the parent master's child at the same position. The bound
				// check keeps an index past the master's children from being used, and in that
				// case the diagram's master is used instead. This branch sets m_Shape.Master
				// to the parent's master.
				if (m_ParentShape != null && m_ParentShape.Master != null && m_ParentShape.Master.ID == masterId && masterShapeId == -1 && m_index < m_ParentShape.Master.Shapes[0].Shapes.Count)
                {
					m_Shape.Master = m_ParentShape.Master;
					m_Shape.MasterShape = m_ParentShape.Master.Shapes[0].Shapes[m_index];
                }
                else
                {
				// Taken when there is no usable parent master or the index is out of range: the
				// diagram's master is looked up by ID, and its first shape becomes the master
				// shape.
				m_Shape.Master = m_diagram.Masters.GetMaster(masterId);
					m_Shape.MasterShape = m_Shape.Master.Shapes[0];
                }
            }
            // An explicit MasterShape attribute takes priority over the result above. The shape is
            // found by ID in the parent master's collection, for example MasterShape="6" yields
            // Shapes.GetShape(6), and Master is set to the parent's master.
            if (m_ParentShape != null && m_ParentShape.Master != null && masterShapeId != -1)
            {
                m_Shape.MasterShape = m_ParentShape.Master.Shapes.GetShape(masterShapeId);
                m_Shape.Master = m_ParentShape.Master;
            }
            // Inheritance from the master shape happens only when one was resolved.
            if (m_Shape.MasterShape != null) {
                //inherite properties from MasterShape
                m_Shape.Props = new PropCollection(m_Shape.GetParentObject());
                foreach(Prop prop in m_Shape.MasterShape.Props)
                {
                    m_Shape.Props.Add(prop.Clone());
                }
                // Only angle, flips, width and height are copied from the master shape; position
                // values are not.
                m_Shape.XForm.Angle.Value = m_Shape.MasterShape.XForm.Angle.Value;
				m_Shape.XForm.FlipX.Value = m_Shape.MasterShape.XForm.FlipX.Value;
				m_Shape.XForm.FlipY.Value = m_Shape.MasterShape.XForm.FlipY.Value;
				m_Shape.XForm.Width.Value = m_Shape.MasterShape.XForm.Width.Value;
				m_Shape.XForm.Height.Value = m_Shape.MasterShape.XForm.Height.Value;
            }
        }

        /// <summary>
        /// Builds Name and NameU from the master's names. Each name is cut at the first ShapeName
        /// separator and then gets the separator plus this shape's ID. For example, a master name
        /// of A, separator, 13 on a shape with ID 4 gives A, separator, 4. A master name without
        /// the separator is kept whole before the suffix.
        /// </summary>
        private void CombineMasterShapeName() {
            string masterName = m_Shape.Master.Name;
            string masterNameU = m_Shape.Master.NameU;
            int index = masterName.IndexOf(MagicNumberVsdx.ShapeName);
            int indexU = masterNameU.IndexOf(MagicNumberVsdx.ShapeName);
            if (index != -1) {
                masterName = masterName.Substring(0, index);
            }
            if (indexU != -1) {
                masterNameU = masterNameU.Substring(0, indexU);
            }
            m_Shape.Name = masterName + MagicNumberVsdx.ShapeName +m_Shape.ID;
            m_Shape.NameU = masterNameU + MagicNumberVsdx.ShapeName + m_Shape.ID;
        }

        public void LoadConnection() {
            new ConnectionsMapperVsdx(m_Shape.GetParentObject(), m_Shape.Connections, ReaderAdapter).Load();
        }

        public void LoadLayerMem() {
			LoadCell(m_Shape.LayerMem.LayerMember);
        }

        public void LoadData1() {
            // Data1, Data2 and Data3 take the element's text content as is.
            m_Shape.Data1 = ReaderAdapter.GetText();
        }

        public void LoadData2() {
            m_Shape.Data2 = ReaderAdapter.GetText();
        }

        public void LoadData3() {
            m_Shape.Data3 = ReaderAdapter.GetText();
        }

		public void LoadClippingPath() {
			// The value is read from an attribute of the ClippingPath element, not from its text.
			m_Shape.ClippingPath = ReaderAdapter.GetAttribute(ShapeSheet.ClippingPathString, string.Empty);
		}

        public void LoadControls() {
            new ControlsMapperVsdx(m_Shape.GetParentObject(), m_Shape.Controls, ReaderAdapter).Load();
        }

        public void LoadUsers() {
            new UsersMapperVsdx(m_Shape.GetParentObject(), m_Shape.Users, ReaderAdapter).Load();
            // Runs after the whole Users collection is loaded, so the ID fix sees every user row.
            IDValidateVsdx.FixUserValuesID(m_Shape);
        }

        public void LoadActions() {
            new ActionsMapperVsdx(m_Shape.GetParentObject(), m_Shape.Acts, ReaderAdapter).Load();
        }

        public void LoadChars() {
            new CharsMapperVsdx(m_Shape.GetParentObject(), m_diagram, m_Shape.Chars, ReaderAdapter).Load();
        }

        public void LoadGeom() {
            Geom geom = new Geom(ReaderParam);
			// int.MinValue stands for a missing IX. The geom is still loaded, and the master
			// lookup below uses that value.
			geom.IX = ReaderAdapter.GetAttribute(ShapeSheet.IXString, int.MinValue);
            new GeomMapperVsdx(geom, ReaderAdapter).Load();
            // Master defaults are merged before the geom is added, so the collection only receives
            // the merged geom.
            GetAttributesFromMaster(geom);
            m_Shape.Geoms.Add(geom);
        }

        public void GetAttributesFromMaster(Geom geom) {
            if(m_Shape.MasterShape != null)
            {
                Geom tempGeom = m_Shape.MasterShape.Geoms.GetGeom(geom.IX);
                if(tempGeom != null)
                {
                    // For each flag, the master geom's value is used only when this geom's flag is
                    // still at its default, so values set in the file win.
                    geom.NoFill.Value = geom.NoFill.IsDefault ? tempGeom.NoFill.Value : geom.NoFill.Value;
                    geom.NoLine.Value = geom.NoLine.IsDefault ? tempGeom.NoLine.Value : geom.NoLine.Value;
                    geom.NoQuickDrag.Value = geom.NoQuickDrag.IsDefault ? tempGeom.NoQuickDrag.Value : geom.NoQuickDrag.Value;
                    geom.NoShow.Value = geom.NoShow.IsDefault ? tempGeom.NoShow.Value : geom.NoShow.Value;
                    geom.NoSnap.Value = geom.NoSnap.IsDefault ? tempGeom.NoSnap.Value : geom.NoSnap.Value;
                }
            }
        }

        public void LoadShapes() {
            // This shape is passed as the parent, so each child resolves its master shape against
            // this shape's master and its position among the siblings.
            new ShapesMapperVsdx(m_Shape, m_diagram, m_Shape.Shapes, ReaderAdapter).Load();
        }

        public void LoadHyperlinks() {
            new HyperlinksMapperVsdx(m_Shape.GetParentObject(), m_Shape.Hyperlinks, ReaderAdapter).Load();
        }

        public void LoadTabs() {
            new TabsMapperVsdx(m_Shape.GetParentObject(), m_Shape.TabsCollection, ReaderAdapter).Load();
        }

        public void LoadScratch() {
            new ScratchMapperVsdx(m_Shape.GetParentObject(), m_Shape.Scratchs, ReaderAdapter).Load();
        }

        public void LoadText() {
			new TextMapperVsdx(m_Shape, ReaderAdapter).Load();
            // The text is marked as initialized only after TextMapperVsdx has finished reading it.
            m_Shape.SetInitText(true);
        }

        public void LoadParas() {
            new ParasMapperVsdx(m_Shape.GetParentObject(), m_Shape.Paras, m_diagram, ReaderAdapter).Load();
        }

        public void LoadFields() {
            new FieldsMapperVsdx(m_Shape.GetParentObject(), m_Shape.Fields, ReaderAdapter).Load();
        }

		public void LoadForeignData() {
			new ForeignDataMapperVsdx(m_Shape.ForeignData, ReaderAdapter).Load();
			// The Control bit of the ObjectType flags decides the case. The ForeignData value is
			// then wrapped in an UnknownControl with StreamInit persistence, inside a
			// ForeignPictSource whose link target is the shape's current Name.
			if((m_Shape.ForeignData.ObjectType & ObjectType.Control) != 0) {
				ForeignPictSource pictSource = new ForeignPictSource(m_Shape, false);
				pictSource.ControlImpl = new ActiveXControls.UnknownControl(m_Shape, m_Shape.ForeignData.Value, ActiveXControls.ActiveXPersistenceType.StreamInit);
				pictSource.LinkTarget = m_Shape.Name;
				m_Shape.m_Control = pictSource;
			}
		}

        public void LoadLcProps() {
            LcPropItem lcProp = new LcPropItem();
            LcPropMapper lcPropMapper = new LcPropMapper();
			// Steps over consecutive Row elements with the same item and mapper until
			// NextSameElement returns false; the loop body is empty because the call itself does
			// the work.
			while (ReaderAdapter.NextSameElement(lcProp, lcPropMapper, ShapeElements.RowString)) {
            }
        }

        public void LoadProps() {
            // Loads into m_Shape.Props, which LoadMasterAndMasterShape may already have filled
            // with clones of the master shape's props.
            new PropsMapperVsdx(m_Shape.GetParentObject(), m_Shape.Props, ReaderAdapter).Load();
        }
    }
}
