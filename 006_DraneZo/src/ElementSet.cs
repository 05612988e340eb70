/*
 * Supplies blocks for a Document9 owner: an empty table list and a single glyph node built from
 * three looked-up strings, with the owner as that node's provider.
 */
using System.Web;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows;
using System.Collections.Concurrent;
using System.Linq;

internal sealed class ElementSet : IBlockProvider {
	private Document9 owner;

	internal Document9 GetOwner() {
		return owner;
	}

	internal void SetOwner(Document9 a) {
		owner = a;
	}

	public QualifiedName2[] GetTables() {
		return new QualifiedName2[0];
	}

	public ChildNode[] GetGlyphs() {
		ChildNode[] glyphs = new ChildNode[1];
		// Set the owner first; a non-null owner that is not an IBlockProvider makes this cast
		// throw.
		glyphs[0] = new ChildNode(StringTable5.Lookup(-845108487), StringTable5.Lookup(-844728534), (IBlockProvider)owner, StringTable5.Lookup(-845108811));
		return glyphs;
	}
}
