/*
 * Maps a placement number from 1 to 4 onto one of four replaceable formatters, and returns that
 * formatter's text followed by a fixed suffix. The constructor fills every slot with a shared
 * static default formatter. The four setters let callers swap any slot afterwards, and
 * GetTextRange reads whichever formatter is stored at the time of the call. The nested formatter
 * classes each report one fixed kind and return one fixed looked-up string, ignoring the value
 * passed to Format.
 */
using System;

internal sealed class FormatSelector : IRangeFormatter
{
    private ISerializableAsString m_placementTop;
    private ISerializableAsString m_placementBottom;
    private ISerializableAsString m_placementLeft;
    private ISerializableAsString m_placementRight;

    /// <summary>
    /// The static fields declared below are initialized before any instance constructor runs, so
    /// the defaults passed here already exist even though they appear later in the class.
    /// </summary>
    public FormatSelector()
    {
        this.ApplyFill(PLACEMENT_TOP);
        this.ApplyStroke(PLACEMENT_BOTTOM);
        this.ApplyFont(PLACEMENT_LEFT);
        this.ApplyStyle(PLACEMENT_RIGHT);
    }

    /// <summary>
    /// One instance of each default formatter is shared by every FormatSelector; the formatter
    /// classes have no fields, so sharing them carries no per-instance state.
    /// </summary>
    private static readonly ISerializableAsString PLACEMENT_TOP = new FormatterFive();
    private static readonly ISerializableAsString PLACEMENT_BOTTOM = new FormatterSix();
    private static readonly ISerializableAsString PLACEMENT_LEFT = new FormatterSeven();
    private static readonly ISerializableAsString PLACEMENT_RIGHT = new FormatterEight();

    #region Public methods

    public void ApplyFill(ISerializableAsString placementTop)
    {
        this.m_placementTop = placementTop;
    }

    public void ApplyStroke(ISerializableAsString placementBottom)
    {
        this.m_placementBottom = placementBottom;
    }

    public void ApplyFont(ISerializableAsString placementLeft)
    {
        this.m_placementLeft = placementLeft;
    }

    public void ApplyStyle(ISerializableAsString placementRight)
    {
        this.m_placementRight = placementRight;
    }

    /// <summary>
    /// Chooses the slot by placementType: 1 is top, 2 bottom, 3 left and 4 right. Any other value,
    /// including 0 or a negative number, throws ArgumentException. For example, 3 calls the left
    /// slot's Format with null and appends the fixed suffix to its result.
    /// </summary>
    public string GetTextRange(int placementType, int backgroundType)
    {
        string name;

        switch(placementType)
        {
            case 1:
                // The default formatters ignore the argument to Format, so passing null here has
                // no effect on their output.
                name = m_placementTop.Format(null);
                break;

            case 2:
                name = m_placementBottom.Format(null);
            break;

            case 3:
                name = m_placementLeft.Format(null);
                break;

            case 4:
                name = m_placementRight.Format(null);
                break;

            default:
                throw new ArgumentException(StringTable5.Lookup(-843779113));
        }
                return name + StringTable5.Lookup(-844715257);
    }

    #endregion

    #region Constant classes

    /// <summary>
    /// Each constant formatter reports the FormatKind2 value of the slot it is the default for and
    /// returns the same looked-up string every time.
    /// </summary>
    internal sealed class FormatterEight : ISerializableAsString
    {
        public FormatKind2 NumberingKind()
        {
            return FormatKind2.Right;
        }

        public string Format(object value)
        {
            return StringTable5.Lookup(-844679840);
        }
    }

    private sealed class FormatterFive : ISerializableAsString
    {
        public FormatKind2 NumberingKind()
        {
            return FormatKind2.Top;
        }

        public string Format(object value)
        {
            return StringTable5.Lookup(-844680260);
        }
    }

    internal sealed class FormatterSix : ISerializableAsString
    {
        public FormatKind2 NumberingKind()
        {
            return FormatKind2.Bottom;
        }

        public string Format(object value)
        {
            return StringTable5.Lookup(-844680365);
        }
    }

    internal sealed class FormatterSeven : ISerializableAsString
    {
        public FormatKind2 NumberingKind()
        {
            return FormatKind2.Left;
        }

        public string Format(object value)
        {
            return StringTable5.Lookup(-844682571);
        }
    }

    #endregion
}
