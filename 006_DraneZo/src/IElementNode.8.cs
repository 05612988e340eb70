/*
 * Element contract with getters for children, attributes, style, script, header, body, footer,
 * title and layout. It also has a PointF position that SetPosition sets from two floats and a
 * bool, and a Refresh method.
 */
using System.Drawing;

internal interface IElementNode
{
	hpj<IBinaryValue> GetChildren();

	fxd GetAttributes();

	vxk GetStyle();

	znj GetScript();

	swk GetFooter();

	rob GetHeader();

	yti GetBody();

	gqg GetTitle();

	xbl GetLayout();

	PointF GetPosition();

	void SetPosition(float p0, float p1, bool p2);

	void Refresh();
}
