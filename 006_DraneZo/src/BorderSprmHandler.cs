/*
 * Collects six paragraph border properties (top, left, bottom, right, between and bar) from sprm
 * entries and hands them out as named link entries. A caller feeds each SprmEntry to
 * TryAssignBorder, which stores a BorderProperties for the side its operation code selects.
 * BuildLinkEntries later reads those six fields. The fields are the only shared state, so entries
 * fed after BuildLinkEntries are not in its result. BuildEntries returns an empty array and
 * ApplyState does nothing with its arguments.
 */
using System.Collections.Generic;

sealed class BorderSprmHandler : IResources
{
    BorderProperties topBorder;
    BorderProperties leftBorder;
    BorderProperties bottomBorder;
    BorderProperties rightBorder;
    BorderProperties betweenBorder;
    BorderProperties barBorder;
    
    /// <summary>
    /// Each side accepts two operation codes, the one ending in 80 and the one without, and both
    /// build BorderProperties from the whole entry in the same way. A later entry for the same side
    /// replaces the earlier one. Any other code returns false and changes no field, which lets a
    /// caller pass the entry on to another handler.
    /// </summary>
    internal bool TryAssignBorder(SprmEntry entry)
    {
        bool handled = true;
        switch ((SprmOperation) entry.GetSprm().ewso())
        {
            case SprmOperation.sprmPBrcTop80:
            case SprmOperation.sprmPBrcTop:
            {
                topBorder = new BorderProperties(entry);
                break;
            }

            case SprmOperation.sprmPBrcLeft80:
            case SprmOperation.sprmPBrcLeft:
            {
                leftBorder = new BorderProperties(entry);
                break;
            }

            case SprmOperation.sprmPBrcBottom80:
            case SprmOperation.sprmPBrcBottom:
            {
                bottomBorder = new BorderProperties(entry);
                break;
            }

            case SprmOperation.sprmPBrcRight80:
            case SprmOperation.sprmPBrcRight:
            {
                rightBorder = new BorderProperties(entry);
                break;
            }

            case SprmOperation.sprmPBrcBetween80:
            case SprmOperation.sprmPBrcBetween:
            {
                betweenBorder = new BorderProperties(entry);
                break;
            }

            case SprmOperation.sprmPBrcBar80:
            case SprmOperation.sprmPBrcBar:
            {
                barBorder = new BorderProperties(entry);
                break;
            }

            default:
                handled = false;
                break;
        }

        return handled;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[0];
    }
    
    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> list = new List<ItemDescriptor4>();
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580697898), topBorder));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580725851), leftBorder));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719880), bottomBorder));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719903), rightBorder));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672201), betweenBorder));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672223), barBorder));
        return list.ToArray();
    }

    internal void ApplyState(RtfContainer container, StyleCatalog2 styles)
    {
    }
}
