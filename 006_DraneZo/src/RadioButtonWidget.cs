/*
 * A radio-button widget whose text and selection live in the field dictionary ajvl, found by its
 * one-based Index ajvm. Text reads and replaces the option entry at ajvm-1; for a pair entry,
 * element 1 holds the text. Selected keeps an ascending list of chosen zero-based indices under
 * one ajvl key. Setting it edits that list, rebuilds the matching values through
 * UpdateSelectedValues, then notifies ajvn when present.
 */
using System;

internal sealed class RadioButtonWidget : cca
{
    internal RadioButtonWidget(tvc owner, int index, DraneZo.Forms.Field field) : base(owner, index, field)
    {
    }

    public override string Name
    {
        get
        {
            return base.Name;
        }
        set
        {
            base.Name = value;
        }
    }

    public override string Text
    {
        get
        {
            // With no options list the result is null. For a pair entry (bapj) element 1 is
            // returned, otherwise the entry itself, so ajvm 1 reads entry 0.
            acl options = flb.dwwa(this.ajvl);
            if (options != null)
            {
                if (options[this.ajvm - 1].bapj())
                {
                    return options[this.ajvm - 1].aasw()[1].aasw().brjv();
                }
                return options[this.ajvm - 1].aasw().brjv();
            }
            return null;
        }
        set
        {
            acl options = flb.dwwa(this.ajvl);
            if (options != null)
            {
                // A pair keeps element 0 and has element 1 replaced. A plain entry is removed and
                // a new kzl is inserted at the same place, so the options keep their order.
                if (options[this.ajvm - 1].bapj())
                {
                    options[this.ajvm - 1].aasw().abss(1);
                    options[this.ajvm - 1].aasw().abss(new kzl(options, value), 1);
                    return;
                }
                options.abss(this.ajvm - 1);
                options.abss(new kzl(options, value), this.ajvm - 1);
            }
        }
    }

    public override bool Selected
    {
        get
        {
            // The scan stops at the first larger index, which relies on the ascending order the
            // setter keeps. A missing or non-array entry means not selected.
            if (this.ajvl.aata(StringTable.belq(-8406694)) && this.ajvl[StringTable.belq(-8406694)].bapj())
            {
                foreach (ght item in this.ajvl[StringTable.belq(-8406694)].aasw())
                {
                    if (item.bapp())
                    {
                        if (item.aasw().aehq() == this.ajvm - 1)
                        {
                            return true;
                        }
                        if (item.aasw().aehq() >= this.ajvm)
                        {
                            break;
                        }
                    }
                }
            }
            return false;
        }
        set
        {
            // Only fields with bit 2097152 set in the dovc flags accept a change; others throw
            // ArgumentException. An existing selection entry that is not an acl throws
            // ApplicationException, and a missing one is created empty.
            if ((DraneZo.Annotations.WidgetAnnotation.dovc(this.ajvl) & 2097152) != 0)
            {
                acl selection = this.ajvl[StringTable.belq(-8406694)] as acl;
                if (selection == null)
                {
                    if (this.ajvl.aata(StringTable.belq(-8406694)))
                    {
                        throw new System.ApplicationException(
                            StringTable.belq(-9110668)
                        );
                    }
                    selection = new dkx(this.ajvl);
                    this.ajvl.aasz(StringTable.belq(-8406694), selection);
                }
                // The position stops at the first index not below ajvm-1, or at the end. True
                // inserts there and false removes an exact match, so [0, 3] with ajvm 2 set to
                // true becomes [0, 1, 3].
                int position = 0;
                foreach (ght item in selection)
                {
                    if (item.bapp() && item.aasw().aehq() >= this.ajvm - 1)
                    {
                        break;
                    }
                    position++;
                }
                if (selection.abss() > position)
                {
                    if (selection[position].aasw().aehq() == this.ajvm - 1)
                    {
                        if (!value)
                        {
                            selection.abss(position);
                        }
                    }
                    else if (value)
                    {
                        selection.abss(new atk((double)(this.ajvm - 1)), position);
                    }
                }
                else if (value)
                {
                    selection.abss(new atk((double)(this.ajvm - 1)), position);
                }
            }
            else
            {
                throw new System.ArgumentException(
                    StringTable.belq(-9116454)
                );
            }
            this.UpdateSelectedValues();
            if (this.ajvn != null)
            {
                this.ajvn.doko();
            }
        }
    }

    public override int Index
    {
        get
        {
            return this.ajvm;
        }
    }

    private void UpdateSelectedValues()
    {
        acl selection = this.ajvl[StringTable.belq(-8406694)] as acl;
        acl options = flb.dwwa(this.ajvl);
        dkx values = new dkx(this.ajvl);
        // Each selected index is turned into its option's value, element 0 of a pair; the list is
        // rebuilt from scratch.
        foreach (gzg current in selection)
        {
            if (current != null)
            {
                int index = current.aehq();
                klk option = options[index].bapj() ? options[index].aasw()[0].aasw() : options[index].aasw();
                values.abss(new kzl(this.ajvl, option.brjv()));
            }
        }
        this.ajvl.aata(StringTable.belq(-8436087), values);
    }
}
