/*
 * Abstract renderer whose nested LayerView exposes two integer indices held by LayerBase through
 * named getters.
 */
using Layout;
using TextEvents;

namespace Rendering
{
	internal abstract class Renderer : RenderBase, IDrawable, IClippable, IAnnotatable
	{
		protected class LayerView : LayerBase
		{
			public int GetFirstIndex()
			{
				return int_1;
			}

			public int GetSecondIndex()
			{
				return int_2;
			}
		}
	}
}
