/*
 * Represents a transform property value as one of five byte kinds. Kind 0 is None, kind 1 is a
 * non-empty list of eh items, and kinds 2 to 4 are the Literal, Function and Composite shared
 * instances. CssText joins a list's items with single spaces and maps the other kinds to fixed
 * strings. Serialize and SerializeTo wrap that text as a markup attribute. Equality compares kinds
 * first, then list items in order.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class TransformValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<TransformValue>
{
    public const string Name = "transform";
    private readonly byte kind;
    /// <summary>
    /// Set only for kind 1. It stays null for the shared instances, which is why GetItems checks
    /// the kind.
    /// </summary>
    private readonly NonEmptyList<eh> transforms;

    private TransformValue(byte code) => this.kind = code;

    public TransformValue(eh transform)
    {
      if (transform == null)
        throw new ArgumentNullException(StringResolver.bsm(-1069109533));
      this.kind = (byte) 1;
      this.transforms = new NonEmptyList<eh>(transform);
    }

    public TransformValue(IList<eh> transforms)
    {
      if (transforms == null)
        throw new ArgumentNullException(StringResolver.bsm(-1069109512));
      this.kind = (byte) 1;
      this.transforms = new NonEmptyList<eh>((IEnumerable<eh>) transforms);
    }

    public string PropertyName() => StringResolver.bsm(-1069082601);

    public bool IsSerializable() => false;

    public ValueKind Category() => ValueKind.Transform;

    public bool IsDefault => this.kind == (byte) 0;

    /// <summary>
    /// True for Literal, Function and Composite. It is false for None and for item lists.
    /// </summary>
    public bool IsSpecial() => this.kind >= (byte) 2 && this.kind <= (byte) 4;

    public NonEmptyList<eh> GetItems()
    {
      if (this.kind != (byte) 1)
        throw new InvalidOperationException(StringResolver.bsm(-1069109515));
      return this.transforms;
    }

    public string CssText()
    {
      switch (this.kind)
      {
        case 0:
          return StringResolver.bsm(-1069024623);
        case 1:
          // The first item is written without a separator, so items A, B and C give "A B C".
          // Release returns the built text.
          StringBuilder stringBuilder = StringBuilderPool.Acquire();
          stringBuilder.Append(this.transforms.GetFirst().SerializeDefault());
          for (int index = 1; index < this.transforms.GetCount(); ++index)
          {
            stringBuilder.Append(' ');
            eh transform = this.transforms[index];
            stringBuilder.Append(transform.SerializeDefault());
          }
          return StringBuilderPool.Release(stringBuilder);
        case 2:
          return StringResolver.bsm(-1069031508);
        case 3:
          return StringResolver.bsm(-1069031580);
        case 4:
          return StringResolver.bsm(-1069031620);
        default:
          // A kind outside 0 to 4 can only come from the private constructor.
          throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069114007), (object) this.kind));
      }
    }

    public string Serialize(ISerializationOptions options) => MarkupWriter.SerializeAttribute(StringResolver.bsm(-1069082601), this.CssText(), options);

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
      MarkupWriter.WriteAttribute(StringResolver.bsm(-1069082601), this.CssText(), options, writer);
    }

    private static bool AreEqual(TransformValue a, object b)
    {
      if ((object) a == b)
        return true;
      if (b == null || (object) a == null)
        return false;
      // A non-TransformValue argument becomes null here, and the typed overload then returns
      // false.
      TransformValue another = b as TransformValue;
      return TransformValue.AreEqual(a, another);
    }

    private static bool AreEqual(TransformValue a, TransformValue b)
    {
      if ((object) a == (object) b)
        return true;
      if ((object) b == null || (object) a == null || (int) a.kind != (int) b.kind)
        return false;
      // Kinds 0, 2, 3 and 4 carry no data, so matching kinds are enough for equality.
      if ((int) a.kind == 0 || (int) a.kind == 2 || (int) a.kind == 3 || (int) a.kind == 4)
        return true;
      if ((int) a.kind != 1)
        throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069114007), (object) a.kind));
      if (a.transforms.GetCount() != b.transforms.GetCount())
        return false;
      for (int index = 0; index < a.transforms.GetCount(); ++index)
      {
        eh item = a.transforms[index];
        eh other = b.transforms[index];
        // Items are compared pairwise in order, so the same items in a different order are not
        // equal.
        if (!item.Equals((IDefaultValue) other))
          return false;
      }
      return true;
    }

    public bool Equals(TransformValue another) => TransformValue.AreEqual(this, (object) another);

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue another) => TransformValue.AreEqual(this, (object) another);

    public override bool Equals(object another) => TransformValue.AreEqual(this, another);

    public static bool operator ==(TransformValue a, TransformValue b) => TransformValue.AreEqual(a, (object) b);

    public static bool operator !=(TransformValue a, TransformValue b) => !TransformValue.AreEqual(a, (object) b);

    public static readonly TransformValue None = new TransformValue((byte) 0);
    public static readonly TransformValue Literal = new TransformValue((byte) 2);
    public static readonly TransformValue Function = new TransformValue((byte) 3);
    public static readonly TransformValue Composite = new TransformValue((byte) 4);
}
