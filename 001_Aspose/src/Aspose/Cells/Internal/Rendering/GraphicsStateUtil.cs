namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// Graphics state utilities.
	/// </summary>
	internal class GraphicsStateUtil
	{
		#region is need graphics state

		/// <summary>
		/// Check whether the graphics node need graphics state.
		/// </summary>
		/// <param name="node">
		/// The graphics node to check.
		/// </param>
		/// <returns>
		/// <c>true</c> if the graphics node need graphics state.
		/// </returns>
		internal static bool IsAffectGraphicsState(ICanModifyGraphicsState node)
		{
			// Any true condition means the node must save and restore graphics state around its
			// drawing. The checks stop at the first one that matches.
			return IsMatrixAffectsGraphicsState(node)
				|| IsClippingAffectsGraphicsState(node)
				|| node.IsForceGraphicsStateSaving
                || HasBrush(node)
                || HasRenderingHints(node);
		}
        internal static bool HasBrush(ICanModifyGraphicsState node)
        {
            // Only GarmenixPath nodes can count here. Every other node type returns false.
            if (node is GarmenixPath && ((GarmenixPath)node).Brush != null)
            {
                return true;
            }
            return false;
        }
		/// <summary>
		/// Check whether the transform will affect graphics state.
		/// </summary>
		/// <param name="node">
		/// The graphics node to be checked.
		/// </param>
		/// <returns>
		/// <c>true</c> if the transform will affect graphics state.
		/// </returns>
		internal static bool IsMatrixAffectsGraphicsState(ICanModifyGraphicsState node)
		{
			// A null transform or an identity transform leaves the state unchanged, so neither one
			// forces a save.
			return (node.RenderTransform != null) && !node.RenderTransform.IsIdentity;
		}

		/// <summary>
		/// Check whether the clip will affect graphics state.
		/// </summary>
		/// <param name="node">
		/// The graphics node to be checked.
		/// </param>
		/// <returns>
		/// <c>true</c> if the clip will affect graphics state.
		/// </returns>
		internal static bool IsClippingAffectsGraphicsState(ICanModifyGraphicsState node)
		{
			return node.Clip != null;
		}
        internal static bool HasRenderingHints(ICanModifyGraphicsState node)
        {
            if (HasSmoothingMode(node))
            {
                return true;
            }
            if (HasTextRenderingHints(node))
            {
                return true;
            }
            return false;
        }
        internal static bool HasSmoothingMode(ICanModifyGraphicsState node)
        {
            // Only GarmenixCanvas nodes carry smoothing and text rendering hints. All other nodes
            // return false.
            if (node is GarmenixCanvas && ((GarmenixCanvas)node).IsSmoothingModeBeSet)
            {
                return true;
            }
            return false;
        }
        internal static bool HasTextRenderingHints(ICanModifyGraphicsState node)
        {
            if (node is GarmenixCanvas && ((GarmenixCanvas)node).IsTextRenderingHintBeSet)
            {
                return true;
            }
            return false;
        }

		#endregion
	}
}
