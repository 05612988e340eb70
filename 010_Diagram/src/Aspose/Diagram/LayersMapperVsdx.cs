/*
 * Builds a LayerCollection from XML. The NODE_NAME handler, NewLayer, creates a Layer, reads its
 * IX attribute and appends it to m_Layers. Every other handler fills one property of m_Layer, the
 * layer created most recently. NewLayer must therefore run before any Load handler, since m_Layer
 * is null until then.
 */
using System;

namespace Aspose.Diagram
{
	internal class LayersMapperVsdx : LayersMapper
	{
		/// <summary>
		/// Holds the current layer. Each NewLayer call replaces it, so later cells fill only the
		/// last layer created.
		/// </summary>
		private Layer m_Layer;
		private LayerCollection m_Layers;

		public LayersMapperVsdx(INode parentNode, LayerCollection layers, XmlHelper xmlHelper)
			: base(parentNode, xmlHelper)
		{
			this.m_Layers = layers;

			this.FillKeyFunc();
		}

		protected void FillKeyFunc()
		{
			this.m_FuncFill.Add(LayerNames.NODE_NAME, new Function(this.NewLayer));
			this.m_FuncFill.Add(LayerNames.NAME, new Function(this.LoadName));
			this.m_FuncFill.Add(LayerNames.COLOR, new Function(this.LoadColor));
			this.m_FuncFill.Add(LayerNames.STATUS, new Function(this.LoadStatus));
			this.m_FuncFill.Add(LayerNames.VISIBLE, new Function(this.LoadVisible));
			this.m_FuncFill.Add(LayerNames.PRINT, new Function(this.LoadPrint));
			this.m_FuncFill.Add(LayerNames.ACTIVE, new Function(this.LoadActive));
			this.m_FuncFill.Add(LayerNames.LOCK, new Function(this.LoadLock));
			this.m_FuncFill.Add(LayerNames.SNAP, new Function(this.LoadSnap));
			this.m_FuncFill.Add(LayerNames.GLUE, new Function(this.LoadGlue));
			this.m_FuncFill.Add(LayerNames.NAME_UNIV, new Function(this.LoadNameUniv));
			this.m_FuncFill.Add(LayerNames.COLOR_TRANS, new Function(this.LoadColorTrans));
		}

		public void NewLayer()
		{
			this.m_Layer = new Layer(this.GetIndex());
			// Int32.MinValue is passed as the fallback when the element carries no IX attribute.
			this.m_Layer.IX = this.m_Attributes.ReadIntegerAttribute(LayerNames.IX, Int32.MinValue);
			// The layer is added before its cells are read, so the collection holds the same
			// object that later Load handlers change.
			this.m_Layers.Add(this.m_Layer);
		}

		public void LoadName()
		{
			this.FillVisAttr(this.m_Layer.Name);
		}

		public void LoadColor()
		{
			this.FillVisAttr(this.m_Layer.Color);
		}

		public void LoadStatus()
		{
			this.FillVisAttr(this.m_Layer.Status);
		}

		public void LoadVisible()
		{
			this.FillVisAttr(this.m_Layer.Visible);
		}

		public void LoadPrint()
		{
			this.FillVisAttr(this.m_Layer.Print);
		}

		public void LoadActive()
		{
			this.FillVisAttr(this.m_Layer.Active);
		}

		public void LoadLock()
		{
			this.FillVisAttr(this.m_Layer.Lock);
		}

		public void LoadSnap()
		{
			this.FillVisAttr(this.m_Layer.Snap);
		}

		public void LoadGlue()
		{
			this.FillVisAttr(this.m_Layer.Glue);
		}

		public void LoadNameUniv()
		{
			this.FillVisAttr(this.m_Layer.NameUniv);
		}

		public void LoadColorTrans()
		{
			this.FillVisAttr(this.m_Layer.ColorTrans);
		}
	}
}
