/*
 * Writes CSS style sheets, rule lists, single rules, or a page element with an attribute entry to
 * a TextWriter; each of these has an overload that also takes IOutputOptions.
 */
using System.IO;
using SelneNo;

internal interface ITextSerializer
{
	void Serialize(ICssStyleSheet p0, TextWriter p1);

	void Serialize(ICssStyleSheet p0, TextWriter p1, IOutputOptions p2);

	void Serialize(ICssRuleList p0, TextWriter p1);

	void Serialize(ICssRuleList p0, TextWriter p1, IOutputOptions p2);

	void Serialize(ICssRule p0, TextWriter p1);

	void Serialize(ICssRule p0, TextWriter p1, IOutputOptions p2);

	void SerializePage(Element3 p0, AttributeEntry p1, TextWriter p2);

	void SerializePage(Element3 p0, AttributeEntry p1, TextWriter p2, IOutputOptions p3);
}
