/*
 * Translates indexes between two axes. Plain index lookups go through the target provider. Minimum
 * and maximum values come from the source provider's mapped index, converted by the source mapper.
 * The offset overloads pass an extra offset to the provider, and the array forms change the
 * caller's array in place.
 */
namespace Aspose.Cells
{
	internal sealed class AxisMapper : Accessor
	{
		private readonly IndexMapper targetMapper;

		private readonly IndexProvider targetProvider;

		private readonly IndexMapper sourceMapper;

		private readonly IndexProvider sourceProvider;

		internal AxisMapper(IndexMapper sourceMapper, IndexProvider sourceProvider, IndexMapper targetMapper, IndexProvider targetProvider)
		{
			this.sourceMapper = sourceMapper;
			this.sourceProvider = sourceProvider;
			this.targetMapper = targetMapper;
			this.targetProvider = targetProvider;
		}

		public int MapIndex(int index)
		{
			return targetProvider.Map(index);
		}

		public double MapMinimum(int index)
		{
			return sourceMapper.ToMinimum(sourceProvider.Map(index));
		}

		public double MapMaximum(int index)
		{
			return sourceMapper.ToMaximum(sourceProvider.Map(index));
		}

		public int MapIndexWithOffset(int index, int offset)
		{
			return targetProvider.Map(index, offset);
		}

		public double MapMinimumWithOffset(int index, int offset)
		{
			return sourceMapper.ToMinimum(sourceProvider.Map(index, offset));
		}

		public double MapMaximumWithOffset(int index, int offset)
		{
			return sourceMapper.ToMaximum(sourceProvider.Map(index, offset));
		}

		public void MapIndexArray(int[] indices)
		{
			targetProvider.Map(indices);
		}

		/// <summary>
		/// Needs an array of at least three elements. Elements 1 and 2 become internal values
		/// before the provider maps the array and become external values again afterwards, so the
		/// provider works only in internal terms.
		/// </summary>
		public void MapMinimumArray(int[] indices)
		{
			indices[1] = sourceMapper.ToInternal(indices[1]);
			indices[2] = sourceMapper.ToInternal(indices[2]);
			sourceProvider.Map(indices);
			indices[1] = sourceMapper.ToExternal(indices[1]);
			indices[2] = sourceMapper.ToExternal(indices[2]);
		}
	}
}
