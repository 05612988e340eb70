using System;

/// <summary>
/// Reads an integer command index from a token. When the visited context is a state machine, it
/// runs the matching navigation or state step. ToString puts the index back into a label template.
/// </summary>
internal sealed class SwitchOperand : NumberFormatterBase
{
    int index;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey () => StringDecoder2.GetString(1581197363);

    public int GetIndex ()
    {
        return index;
    }

    public void SetIndex (int j)
    {
        index = j;
    }

    public override int Parse (string value)
    {
        // The inner text lies between two leading characters and one trailing character. An empty
        // inner text gives index 0, which makes Accept call MoveNext.
        string str = value.Substring(2, value.Length - 1 - 2);
        if (str.Length > 0)
            index = Int32.Parse(str);
        else
            index = 0;
        return 0;
    }

    public override void Accept (IGraphicsContext3 smtV)
    {
        // A context that is not an IStateMachine2 is ignored for every index.
        // NotSupportedException is thrown only when the context is a state machine and the index
        // falls outside 0 to 10.
        if (smtV is IStateMachine2)
        {
            var vis = (IStateMachine2)smtV;
            // Indexes 0 and 1 act on the machine itself, 2 and 3 set its final flag, and 4 to 10
            // act on GetCurrent(). For example, 8 removes the current item of that object.
            switch (index)
            {
                case 0:
                    vis.MoveNext();
                    break;
                case 1:
                    vis.Restart();
                    break;
                case 2:
                    vis.SetFinal(true);
                    break;
                case 3:
                    vis.SetFinal(false);
                    break;
                case 4:
                    // GetCurrent is called twice, so the item comes from the same object it is
                    // applied to only if both calls return that object.
                    vis.GetCurrent().Select(vis.GetCurrent().GetCurrentItem());
                    break;
                case 5:
                    vis.GetCurrent().MoveFirst();
                    break;
                case 6:
                    vis.GetCurrent().MovePrevious();
                    break;
                case 7:
                    vis.GetCurrent().MoveLast();
                    break;
                case 8:
                    vis.GetCurrent().Remove(vis.GetCurrent().GetCurrentItem());
                    break;
                case 9:
                    vis.GetCurrent().SetExpanded(vis.GetCurrent().GetCurrentItem(), true);
                    break;
                case 10:
                    vis.GetCurrent().SetExpanded(vis.GetCurrent().GetCurrentItem(), false);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }
    }

    public override string ToString ()
    {
        // The index is written in plain decimal form into the template in place of the marker
        // string.
        string numStr = index.ToString();
        return DefaultLabel + StringDecoder2.GetString(1581197509).Replace(StringDecoder2.GetString(1580711850), numStr);
    }
}
