/*
 * Handles script reads and writes of attributes on a ShapeStyle target. ApplyAttribute hashes the
 * attribute name to pick a branch, then compares the full name to a resource string before acting.
 * Setter branches convert the first argument and pass it to a ShapeStyle method, then fall through
 * to the base ApplyAttribute. Getter branches return a wrapped value directly. RegisterAttributes
 * declares four read-write names through elrs, and the static constructor fixes the type that
 * TargetType reports.
 */
using System;
using System.Globalization;

internal sealed class ShapeAttributeBinder : AttributeBinderBase
{
    /// <summary>
    /// Runs once before any instance is used, so every call to TargetType returns the same
    /// ShapeStyle type.
    /// </summary>
    static ShapeAttributeBinder() {
        fibi = typeof(ShapeStyle);
    }
    public override void RegisterAttributes() {
        elrs(ResourceStrings.yfi(990261335), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990771192), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990109054), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990425675), AttributeFlags.ReadWrite);
    }
    public override Type TargetType() {
        return fibi;
    }
    protected override Type SourceType() {
        return ElementSupport.dlbi;
    }
    protected override AttributeNode ApplyAttribute(string name, AttributeNode target, AttributeNode[] args) {
        ShapeStyle style = (ShapeStyle)target.aalw();
        // The hash only narrows the choice. Each branch still compares the exact text, so a
        // different name that shares a hash falls through to the LookupException.
        uint hash = HashCalculator.bbda(name);
        if (hash <= 2288413965u) {
            if (hash != 1004589009u) {
                if (hash != 1457600882u) {
                    if (hash != 1465882933u) {
                        if (hash == 2288413965u) {
                            if (name == ResourceStrings.yfi(990857262)) {
                                // NumberStyles.Any with the invariant culture reads "1,234.5" as
                                // 1234.5 whatever the thread culture is. Text that is not a number
                                // makes float.Parse throw FormatException.
                                style.aseb(new float?(float.Parse(args[0].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture)));
                                return base.ApplyAttribute(name, target, args);
                            }
                        }
                    } else if (name == ResourceStrings.yfi(990261319)) {
                        // When the target holds no style, the result of cqmp() is returned instead
                        // of reading asea.
                        if (style == null) {
                            return cqmp();
                        }
                        float? value = style.asea();
                        return cqmv(value.Value);
                    }
                } else if (name == ResourceStrings.yfi(990261501)) {
                    style.asef(args[0].ToString());
                    return base.ApplyAttribute(name, target, args);
                }
            } else if (name == ResourceStrings.yfi(990261427)) {
                // Uses the same aseb setter as the parsed-text branch, but takes the argument's
                // numeric form from aflm() and narrows it to float.
                style.aseb(new float?((float)args[0].aflm()));
                return base.ApplyAttribute(name, target, args);
            }
        } else if (hash <= 3584675115u) {
            if (hash != 2435123967u) {
                if (hash == 3118792910u) {
                    if (name == ResourceStrings.yfi(990261379)) {
                        return cqmt(style.asee());
                    }
                } else if (hash == 3584675115u && name == ResourceStrings.yfi(990261423)) {
                    return cqmt(style.asec());
                }
            } else if (name == ResourceStrings.yfi(990261405)) {
                style.ased(args[0].ToString());
                return base.ApplyAttribute(name, target, args);
            }
        } else if (hash == 3844420137u && name == ResourceStrings.yfi(990857278)) {
            if (style == null) {
                return cqmp();
            }
            float? value = style.asea();
            // Reads the same asea value as the earlier getter, but returns it as text in the
            // invariant culture, so 0.5 reads "0.5" and never "0,5".
            return cqmt(value.Value.ToString(CultureInfo.InvariantCulture));
        }
        // Reached by any name that matched no branch, or that matched a hash but not the exact
        // text.
        throw new LookupException(ResourceStrings.yfi(990261487));
    }
}
