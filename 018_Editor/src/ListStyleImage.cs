/*
 * Holds a list-style-image value. Kind 1 carries an image resource, kind 0 means a null resource
 * was given, and kinds 2 to 4 are the Disc, Circle and Square instances. Both Equals overloads and
 * both operators delegate to AreEqual.
 */
using System;

internal sealed partial class ListStyleImage : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<ListStyleImage> {
    public const string Name = "list-style-image";

    private byte kind;

    private ResourceBase image;

    private ListStyleImage(byte kind) {
        this.kind = kind;
    }

    /// <summary>
    /// A null image is not rejected: it yields kind 0 with no image stored.
    /// </summary>
    private ListStyleImage(ResourceBase image) {
        if (image == null) {
            kind = 0;
            return;
        }

        kind = 1;
        this.image = image;
    }

    public static readonly ListStyleImage Disc = new ListStyleImage((byte)2);

    public static readonly ListStyleImage Circle = new ListStyleImage((byte)3);

    public static readonly ListStyleImage Square = new ListStyleImage((byte)4);

    public bool Equals(ListStyleImage other) {
        return AreEqual(this, other);
    }

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }

        // as yields null for any other type, so that object reaches AreEqual as null.
        ListStyleImage other = obj as ListStyleImage;
        return AreEqual(this, other);
    }

    public static bool operator ==(ListStyleImage left, ListStyleImage right) {
        return AreEqual(left, right);
    }

    public static bool operator !=(ListStyleImage left, ListStyleImage right) {
        return !AreEqual(left, right);
    }
}
