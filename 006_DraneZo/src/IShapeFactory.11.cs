/// <summary>
/// Builds shapes and attributes from hce and LockTarget, and event listeners either by name or from
/// an object.
/// </summary>
internal interface IShapeFactory
{Element2 CreateShape(hce p0, LockTarget p1);
	MarkupAttribute CreateAttribute(hce p0, LockTarget p1);
	IEventListener CreateNamed(tvd p0, string p1);
	IEventListener CreateFromObject(tvd p0, object p1);
}
