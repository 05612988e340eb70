/*
 * Stores five integer components, each starting at -10 to mean unset, and converts them to and
 * from a compact text of digit runs followed by letters. __nc8c13654abbd54905304b386 fills the
 * components from such text, and ToString writes the set ones back with suffix letters. WriteTo
 * hands this value to the output's transform and passes the angle along only when it is set.
 */
using System;
using System.Text;

internal sealed class LengthUnitValue : AttributeBase
{
    private int feet = -10;
    private int seconds = -10;
    private int turns = -10;
    private int angle = -10;
    private int unit = -10;

    public LengthUnitValue()
    {
    }

    public override string GetKey()
    {
        return StringTable2.GetString2(2121772254);
    }

    public int GetFeet()
    {
        return this.feet;
    }

    public void SetFeet(int value)
    {
        this.feet = value;
    }

    public int GetTurns()
    {
        return this.turns;
    }

    public void SetTurns(int value)
    {
        this.turns = value;
    }

    public int GetSeconds()
    {
        return this.seconds;
    }

    public void SetSeconds(int value)
    {
        this.seconds = value;
    }

    public int GetAngle()
    {
        return this.angle;
    }

    public void SetAngle(int value)
    {
        this.angle = value;
    }

    public override int __nc8c13654abbd54905304b386(string value)
    {
        // The first two characters are skipped without a length check, so input shorter than two
        // characters throws ArgumentOutOfRangeException.
        value = value.Substring(2);
        StringBuilder digits = new StringBuilder();
        // Digits collect until a letter assigns them: "xx12f3S" sets feet to 12 and seconds to 3.
        // Other characters are ignored, so "xx-5f" also sets feet to 5. Digits after the last
        // letter are dropped.
        foreach (char ch in value)
        {
            if (char.IsLetter(ch))
            {
                this.ApplyComponent(ch, digits);
                digits = new StringBuilder();
            }
            else if (char.IsDigit(ch))
            {
                digits.Append(ch);
            }
        }

        return 0;
    }

    public override void WriteTo(IOutputBuffer output)
    {
        // Only unit values -3, 1 and 3 set a cursor from UnitTable; the unset -10 and every other
        // value skip it.
        if (this.unit == -3 || this.unit == 1 || this.unit == 3)
        {
            UnitInfo info = UnitTable.aglx(this.unit);
            output.SetCursor(info);
        }

        output.GetTransform().__n20844755af9558053959da30(this);
        if (this.angle != -10)
        {
            output.__nfb6f962d1502bf35497a5add(this.angle);
        }
    }

    public override string ToString()
    {
        StringBuilder text = new StringBuilder(AttributeBase.ajag);
        text.Append(StringTable2.GetString2(2121772254));
        if (this.feet != -10)
        {
            text.Append(this.feet);
            text.Append('f');
        }

        if (this.seconds != -10)
        {
            text.Append(this.seconds);
            text.Append('s');
        }

        if (this.turns != -10)
        {
            text.Append(this.turns);
            text.Append('t');
        }

        if (this.angle != -10)
        {
            text.Append(this.angle);
            text.Append('a');
        }

        if (this.unit != -10)
        {
            text.Append(this.unit);
            text.Append('U');
        }

        // The final suffix is uppercased, so feet 3 and seconds 5 give text ending in "3f5S". A
        // trailing unit already ends in 'U'.
        char last = text[text.Length - 1];
        if (char.IsLower(last))
        {
            text.Replace(last, char.ToUpper(last), text.Length - 1, 1);
        }

        return text.ToString();
    }

    private void ApplyComponent(char letter, StringBuilder digits)
    {
        // A letter with no digits before it, as in the second 'f' of "12ff", changes nothing.
        // int.Parse throws OverflowException on a digit run beyond int range.
        if (digits.Length == 0)
        {
            return;
        }

        if (letter == 'F' || letter == 'f')
        {
            this.feet = int.Parse(digits.ToString());
            return;
        }

        if (letter == 'S' || letter == 's')
        {
            this.seconds = int.Parse(digits.ToString());
            return;
        }

        if (letter == 'T' || letter == 't')
        {
            this.turns = int.Parse(digits.ToString());
            return;
        }

        if (letter == 'U' || letter == 'u')
        {
            this.unit = int.Parse(digits.ToString());
            return;
        }

        if (letter == 'A' || letter == 'a')
        {
            this.angle = int.Parse(digits.ToString());
            // Angles above 1 are stored as 0: "2a" gives 0, while "1a" keeps 1.
            if (this.angle > 1)
            {
                this.angle = 0;
            }
        }
    }
}
