/*
 * Static helpers that append fixed markup fragments and computed numbers to text builders: a block
 * describing a staff and its point heights, and a descriptor for a band with four optional
 * anchors. Lengths become integer units by multiplying by 20 and rounding up, while positions use
 * a factor of 12 through ToRoundedUnits. FormatPosition joins a flag text, that unit value and a
 * label resolved by MarkupRenderer.
 */
using System;

internal sealed class TimingFormatter : MemberAccessor
{
    public TimingFormatter()
    {
        Initialize(this);
    }

    protected static void Initialize(TimingFormatter formatter)
    {
    }

    public static void WriteNoteBlock(Staff staff, TextBuilderWrapper builder)
    {
        builder.Builder.Append(StringTable5.Lookup(-843959226));
        builder.Builder.Append(StringTable5.Lookup(-843959224));
        builder.Builder.Append(StringTable5.Lookup(-843959208));
        double num = 0.0;
        // num becomes 1 only when both checks are false and cfol is positive; it then adds 2 to
        // the first written value and takes 1 from cfol in the second.
        if (!staff.__n45a7d24ecb8b7cab9db4cb23() && !staff.FirstVoice().__n86edd00035447c3d1cf5d9f6().__n45a7d24ecb8b7cab9db4cb23() && staff.cfol > 0.0)
        {
            num = 1.0;
        }
        // Worked example: a base value of 3.01 with num 1 gives (3.01 + 2) * 20 = 100.2, which
        // Ceiling raises to 101.
        builder.Builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843959295), ValueConverter2.cpzx((object)(int)global::System.Math.Ceiling((staff.__n82ebfe51149e986c07e88cc6() + num * 2.0) * 20.0))), StringTable5.Lookup(-843959268))));
        builder.Builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843959244), ValueConverter2.cpzx((object)(int)global::System.Math.Ceiling((staff.cfol - num) * 20.0))), StringTable5.Lookup(-843959090))));
        builder.Builder.Append(StringTable5.Lookup(-843959065));
        builder.Builder.Append(StringTable5.Lookup(-843959054));
        builder.Builder.Append(StringTable5.Lookup(-843959118));
        builder.Builder.Append(StringTable5.Lookup(-843958927));
        builder.Builder.Append(StringTable5.Lookup(-843958978));
        builder.Builder.Append(StringTable5.Lookup(-843958788));
        builder.Builder.Append(StringTable5.Lookup(-843958856));
        builder.Builder.Append(StringTable5.Lookup(-843958780));
        builder.Builder.Append(StringTable5.Lookup(-843958754));
        // The point list is written only when the staff is locked and has at least two points;
        // otherwise the block ends here, without the list's opening and closing strings.
        if (!staff.IsLocked || staff.Points.eviz <= 1)
        {
            return;
        }
        builder.Builder.Append(StringTable5.Lookup(-843958739));
        int num2 = 0;
        ElementList3<object> points = staff.Points;
        while (num2 < points.eviz)
        {
            BoundingBox5 point = (BoundingBox5)points[num2];
            num2++;
            // Each point contributes its height times 20, rounded up, so a height of 0.51 becomes
            // 11.
            builder.Builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843958725), ValueConverter2.cpzx((object)(int)global::System.Math.Ceiling(point.Height * 20.0))), StringTable5.Lookup(-843720722))));
        }
        builder.Builder.Append(StringTable5.Lookup(-843958572));
    }

    public static string OpeningTag()
    {
        return StringTable5.Lookup(-843958560);
    }

    public static string ClosingTag()
    {
        return StringTable5.Lookup(-843958541);
    }

    public static string GetFlagText(SaveState state)
    {
        if (!state.efrd)
        {
            return StringTable5.Lookup(-845108315);
        }
        return StringTable5.Lookup(-844740289);
    }

    public static int ToRoundedUnits(double value)
    {
        // Scales by 12 before rounding through clke; for example, 0.5 passes 6.0 to clke.
        return Equality.clke(value * 12.0);
    }

    public static int GetUnitIndex(SaveState state)
    {
        return ToRoundedUnits(state.scale);
    }

    public static string FormatPosition(SaveState state)
    {
        string text = ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843958651), GetFlagText(state)), StringTable5.Lookup(-843958633));
        text = ValueConverter2.cqab(ValueConverter2.cqab(text, ValueConverter2.cpzx((object)GetUnitIndex(state))), StringTable5.Lookup(-843958632));
        return ValueConverter2.cqab(ValueConverter2.cqab(text, MarkupRenderer.ResolveLabel(state)), StringTable5.Lookup(-844745277));
    }

    public static TextBuilderWrapper BuildDescriptor(PriceBand band)
    {
        TextBuilderWrapper obj = new TextBuilderWrapper();
        // value collects a fixed fragment for each missing anchor, checked in right, top, left,
        // bottom order; right is checked first, so it assigns where the other three append.
        string value = string.Empty;
        obj.Builder.Append(StringTable5.Lookup(-843958598));
        // Source is optional, and when it is null its fragment is left out.
        if (band.Source != null)
        {
            obj.Builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843958453), band.Source.__n175279ea14402e97ff8c634e()), StringTable5.Lookup(-843720722))));
        }
        // The width comes from the point at index Group in the bound target's point list,
        // multiplied by 20 and rounded up.
        obj.Builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843958408), ValueConverter2.cpzx((object)(int)global::System.Math.Ceiling(((BoundingBox5)band.GetBoundTarget().Points[band.Group]).Width * 20.0))), StringTable5.Lookup(-843959090))));
        // The level is written only when it is above 1.
        if (band.GetLevel() > 1)
        {
            obj.Builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843958507), ValueConverter2.cpzx((object)band.GetLevel())), StringTable5.Lookup(-843720722))));
        }
        if (band.HasRightAnchor())
        {
            obj.Builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843958485), FormatPosition(band.RightAnchor)), StringTable5.Lookup(-844706391))));
        }
        else
        {
            value = StringTable5.Lookup(-843958468);
        }
        if (band.HasTopAnchor())
        {
            obj.Builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843958297), FormatPosition(band.TopAnchor)), StringTable5.Lookup(-844706391))));
        }
        else
        {
            value = ValueConverter2.cqab(value, StringTable5.Lookup(-843958281));
        }
        if (band.HasLeftAnchor())
        {
            obj.Builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843958383), FormatPosition(band.LeftAnchor)), StringTable5.Lookup(-844706391))));
        }
        else
        {
            value = ValueConverter2.cqab(value, StringTable5.Lookup(-843958365));
        }
        if (band.HasBottomAnchor())
        {
            obj.Builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843960241), FormatPosition(band.BottomAnchor)), StringTable5.Lookup(-844706391))));
        }
        else
        {
            value = ValueConverter2.cqab(value, StringTable5.Lookup(-843960226));
        }
        if (band.EndKind == Alignment6.ftxl)
        {
            obj.Builder.Append(StringTable5.Lookup(-843960313));
        }
        // The missing-anchor list is written only if at least one anchor was absent; when all four
        // are present, value stays empty and nothing is added.
        if (value.Length > 0)
        {
            obj.Builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843960282), value), StringTable5.Lookup(-843960266))));
        }
        obj.Builder.Append(StringTable5.Lookup(-843960123));
        return obj;
    }
}
