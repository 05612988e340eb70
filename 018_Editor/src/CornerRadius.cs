/*
 * Immutable value made of two lengths, an optional third length and an optional packed color, with
 * a kind byte recording which optional parts are present. The four static factories are the only
 * way to build one. Each factory validates its lengths, picks the kind code, and fills absent
 * parts with Length.UnitlessZero or PackedColor.NamedColors.Default. The Has and Get accessors
 * read the kind code, and SerializeDefault joins the present parts into text. Equality and hashing
 * cover all five fields, which works because absent parts always hold the same fill values.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct CornerRadius : 
                      IEquatable<CornerRadius>, 
                      IDefaultValue, 
                      IEquatable<IDefaultValue>
                      {

    /// <summary>
    /// Presence code: 0 means only the two lengths, 1 adds the third length, 2 adds the color, 3
    /// adds both. Bit 0 marks the third length and bit 1 the color, so 3 (binary 11) sets both.
    /// </summary>
    private readonly byte kind;
    
    private readonly Length first;
    
    private readonly Length second;
    
    private readonly Length third;
    
    /// <summary>
    /// Color slot; it holds PackedColor.NamedColors.Default when the kind code says no color was
    /// given.
    /// </summary>
    private readonly PackedColor option;

    private CornerRadius
                (
                byte kind,
                Length first,
                Length second,
                Length third,
                PackedColor option
                )

    {
      this.kind = kind;
      this.first = first;
      this.second = second;
      this.third = third;
      this.option = option;
    }

    public bool IsDefault
    {
      get
      {
        // Default means kind 0 with both lengths unitless zero. The third length and color are not
        // inspected, because CreatePair, the kind-0 factory, sets them to their fill values.
        if ((int) this.kind == 0 && this.first.IsUnitlessZero)
          return this.second.IsUnitlessZero;

        return false;
      }
    }

    public bool HasThirdLength()
    {
      // True for kinds 1 and 3: kind 1 returns true directly, and every other kind falls through
      // to the kind == 3 test.
      if ((int) this.kind != 1)
        return (int) this.kind == 3;
      return true;
    }

    public bool HasFourthOption()
    {
      // True for kinds 2 and 3, by the same pattern as HasThirdLength.
      if ((int) this.kind != 2)
        return (int) this.kind == 3;
      return true;
    }

    public Length GetFirstLength()
    {
      return this.first;
    }

    public Length GetSecondLength()
    {
      return this.second;
    }

    public Length GetThirdLength()
    {
      // Reading an absent part throws instead of returning the UnitlessZero filler, so callers
      // must check HasThirdLength first.
      if (!this.HasThirdLength())
        throw new InvalidOperationException(StringResolver.GetString(-1069058168));

      return this.third;
    }

    public PackedColor GetFourthOption()
    {
      // As with the third length, an absent color throws instead of returning the Default filler.
      if (!this.HasFourthOption())
        throw new InvalidOperationException(StringResolver.GetString(-1069058248));

      return this.option;
    }

    public string SerializeDefault()
    {
      // Both lengths always go into the format. The third and fourth slots receive the separator
      // string plus that part's text when the part is present, or an empty string otherwise, so
      // kind 0 yields just the two lengths.
      return string.Format(StringResolver.GetString(-1069048129), (object) this.first.SerializeDefault(), 
                                                  (object) this.second.SerializeDefault(), 
                                                  this.HasThirdLength() ? (object) (StringResolver.GetString(-1069069169) + this.GetThirdLength().SerializeDefault()) : (object) string.Empty, 
                                                  this.HasFourthOption() ? (object) (StringResolver.GetString(-1069069169) + this.GetFourthOption().SerializeDefault()) : (object) string.Empty);
    }

    private static bool AreEqual(CornerRadius left, CornerRadius right)
    {
      // Compares every field, including the filler slots. For example, two kind-0 values with
      // equal lengths match because both carry the same fillers.
      if ((int) left.kind == (int) right.kind && left.first == right.first && left.second == right.second && left.third == right.third)
        return left.option == right.option;

      return false;
    }

    private static bool AreEqual(CornerRadius left, object right)
    {
      // Only a boxed CornerRadius can be equal; null or any other type gives false.
      if (!(right is CornerRadius))
        return false;

      CornerRadius other = (CornerRadius) right;

      if ((int) left.kind == (int) other.kind && left.first == other.first && left.second == other.second && left.third == other.third)
        return left.option == other.option;

      return false;
    }

    public bool Equals(CornerRadius other)
    {
      return AreEqual(this, other);
    }

    public bool Equals(IDefaultValue other)
    {
      // An IDefaultValue argument goes through the object overload, so it matches only when it is
      // a boxed CornerRadius.
      return AreEqual(this, (object) other);
    }

    public override bool Equals(object obj)
    {
      return AreEqual(this, obj);
    }

    public override int GetHashCode()
    {
      // Combines the five field hashes in field order by repeated multiply-by-397 and XOR, using
      // the same fields AreEqual compares, so equal values hash alike.
      return ((((int) this.kind.GetHashCode() * 397 ^ this.first.GetHashCode()) * 397 ^ 
              this.second.GetHashCode()) * 397 ^ 
              this.third.GetHashCode()) * 397 ^ 
              this.option.GetHashCode();
    }

    public static bool operator ==(CornerRadius left, CornerRadius right)
    {
      return left.Equals(right);
    }

    public static bool operator !=(CornerRadius left, CornerRadius right)
    {
      return !left.Equals(right);
    }

    /// <summary>
    /// Offsets may be negative, but they must carry a unit (or be unitless zero) and must not be
    /// percentages. The unitless checks run first, so a unitless 5 reports that error rather than
    /// any other.
    /// </summary>
    private static void ValidateOffsets(Length horizontalOffset, Length verticalOffset)
    {
      if (horizontalOffset.IsUnitlessNonZero)
        throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069048253), (object) horizontalOffset, StringResolver.GetString(-1069048232));

      if (verticalOffset.IsUnitlessNonZero)
        throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069048310), (object) verticalOffset, StringResolver.GetString(-1069048232));

      if (horizontalOffset.UnitType == Length.Unit.Percent)
        throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069048313), (object) horizontalOffset, StringResolver.GetString(-1069048292));

      if (verticalOffset.UnitType == Length.Unit.Percent)
        throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069048267), (object) verticalOffset, StringResolver.GetString(-1069048292));
    }

    /// <summary>
    /// The radius follows the same unitless and percent rules as the offsets and additionally must
    /// not be negative. The checks run in the order unitless, percent, negative.
    /// </summary>
    private static void ValidateRadius(Length radius)
    {
      if (radius.IsUnitlessNonZero)
        throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069051454), (object) radius, StringResolver.GetString(-1069048232));

      if (radius.UnitType == Length.Unit.Percent)
        throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069051425), (object) radius, StringResolver.GetString(-1069048292));

      if (radius.IsNegative)
        throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069051436), (object) radius, StringResolver.GetString(-1069051423));
    }

    /// <summary>
    /// Each factory validates first and throws ArgumentOutOfRangeException before anything is
    /// built. The kind code it passes must match the parts it actually fills.
    /// </summary>
    public static CornerRadius CreatePair(Length horizontalOffset, Length verticalOffset)
    {
      ValidateOffsets(horizontalOffset, verticalOffset);
      // Kind 0: the third length and the color take their filler values.
      return new CornerRadius((byte) 0, horizontalOffset, verticalOffset, Length.UnitlessZero, PackedColor.NamedColors.Default);
    }

    public static CornerRadius CreateWithThird(Length horizontalOffset, Length verticalOffset, Length blurRadius)
    {
      ValidateOffsets(horizontalOffset, verticalOffset);
      ValidateRadius(blurRadius);
      // Kind 1: the blur radius is validated and stored, and the color is the filler.
      return new CornerRadius((byte) 1, horizontalOffset, verticalOffset, blurRadius, PackedColor.NamedColors.Default);
    }

    public static CornerRadius CreateWithOption(Length horizontalOffset, Length verticalOffset, PackedColor color)
    {
      ValidateOffsets(horizontalOffset, verticalOffset);
      // Kind 2: there is no radius to validate, so only the offsets are checked.
      return new CornerRadius((byte) 2, horizontalOffset, verticalOffset, Length.UnitlessZero, color);
    }

    public static CornerRadius CreateWithThirdAndOption(Length horizontalOffset, Length verticalOffset, Length blurRadius, PackedColor color)
    {
      ValidateOffsets(horizontalOffset, verticalOffset);
      ValidateRadius(blurRadius);
      // Kind 3: every part is supplied, so both validators run.
      return new CornerRadius((byte) 3, horizontalOffset, verticalOffset, blurRadius, color);
    }
}
