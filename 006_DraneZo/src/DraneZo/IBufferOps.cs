/*
 * Tree-node contract for lists of IShapeLayer. Its methods collect, test, slice and describe those
 * lists, and it can also write using an AnnotationEntry and an IndexCursor.
 */
using System.Collections.Generic;

namespace DraneZo
{
	internal interface IBufferOps : ITreeNode, LengthValue2
	{
		List<IShapeLayer> Collect(List<IShapeLayer> p0);

		List<IShapeLayer> Collect(List<IShapeLayer> p0, int p1);

		string Describe(AnnotationEntry p0);

		void Write(AnnotationEntry p0, IndexCursor p1);

		bool Contains(List<IShapeLayer> p0);

		bool Contains(List<IShapeLayer> p0, int p1);

		List<IShapeLayer> Slice(List<IShapeLayer> p0, int p1, int p2);
	}
}
