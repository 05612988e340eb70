/*
 * Attaches FloatBoxBase instances to FloatAnchor keys, queries those attachments and exposes a
 * BoundsOptions snapshot.
 */
namespace DraneZo
{
	internal interface IBindingSource
	{
		BoundsOptions Snapshot();

		void Attach(FloatAnchor p0, FloatBoxBase p1);

		bool IsAttached(FloatAnchor p0);

		FloatBoxBase GetAttached(FloatAnchor p0);
	}
}
