/*
 * Creates a tree node from an element name. On first use it builds a shared dictionary that maps
 * each looked-up name to its position in a fixed id list. A switch then turns that position into
 * one concrete node class. A null or unknown name is logged and yields null.
 */
using System.Collections.Generic;

internal sealed class CommandFactory
{
    /// <summary>
    /// Every node is built from the same three arguments: the context, the attribute map and an
    /// empty string. Only the class differs from name to name.
    /// </summary>
    public TreeNode2 CreateByName(string name, AttributeMap attributes, ActionBase3 context)
    {
        // A null name skips the lookup and goes straight to the logging path at the end, so the
        // caller gets null.
        if (name != null)
        {
            // The table is built lazily and stored in a static field, so it is made once and then
            // shared by every factory instance. There is no lock around the check and the
            // assignment.
            if (EncodingTables2.MacRomanCodes == null)
            {
                // The order of these ids fixes the indexes used by the switch below. The first id
                // gives 0 and the last gives 81. Inserting, removing or reordering an id shifts
                // every later case, and each case must be moved to match.
                int[] keyIds =
                {
                    -844725484, -844703021, -844750416, -844724904, -844702568, -844702392, -844699977, -844729668,
                    -844683289, -844725929, -844705360, -844727062, -844725826, -844678936, -844679036, -844748546,
                    -844679015, -844678991, -844727159, -844727196, -844724878, -844724991, -844724975, -844727666,
                    -844702541, -844678829, -844678814, -844678789, -844678894, -844678865, -844725433, -844725402,
                    -844729587, -844678852, -844729797, -844729968, -844730069, -844730083, -844703956, -844703969,
                    -844729706, -844705923, -844729540, -844714505, -844730022, -844729648, -844729979, -844717856,
                    -844705070, -844717951, -844705013, -844717399, -844726377, -844702667, -844717836, -844714937,
                    -844728507, -844702394, -844705515, -844705298, -844677588, -844705486, -844677435, -844705288,
                    -844678704, -844678672, -844678771, -844678758, -844678723, -844678562, -844678529, -844678633,
                    -844678623, -844678457, -844678440, -844678513, -844700611, -844700655, -844700638, -844700240,
                    -844700062, -844678475
                };

                // The capacity of 82 equals the number of ids, which is also the number of cases
                // in the switch.
                Dictionary<string, int> map = new Dictionary<string, int>(82);
                for (int i = 0; i < keyIds.Length; i++)
                {
                    // Dictionary.Add throws if two ids resolve to the same string. The map is only
                    // published after every id has been added, so a failure here leaves the static
                    // field null, and the next call tries again.
                    map.Add(StringTable5.Lookup(keyIds[i]), i);
                }
                // The finished map is assigned in one step. Callers that see a non-null field
                // always get the complete table.
                EncodingTables2.MacRomanCodes = map;
            }

            int index;
            // The lookup uses the dictionary's default string comparer, which is ordinal and case
            // sensitive. A name that differs from a stored key only in case is treated as unknown.
            if (EncodingTables2.MacRomanCodes.TryGetValue(name, out index))
            {
                // Each index from 0 to 81 has its own case. An index outside that range, which the
                // map cannot produce, would fall through to the log-and-null path.
                switch (index)
                {
                    case 0:
                        // Index 0 is the first id in the list.
                        return new PassThroughNode(context, attributes, string.Empty);
                    case 1:
                        return new IdleState2(context, attributes, string.Empty);
                    case 2:
                        return new KeywordToken02(context, attributes, string.Empty);
                    case 3:
                        return new CollectionNode(context, attributes, string.Empty);
                    case 4:
                        return new KeywordToken04(context, attributes, string.Empty);
                    case 5:
                        return new DefaultElement(context, attributes, string.Empty);
                    case 6:
                        return new KeywordToken06(context, attributes, string.Empty);
                    case 7:
                        return new KeywordToken07(context, attributes, string.Empty);
                    case 8:
                        return new KeywordToken08(context, attributes, string.Empty);
                    case 9:
                        return new ImageEditor(context, attributes, string.Empty);
                    case 10:
                        return new KeywordToken10(context, attributes, string.Empty);
                    case 11:
                        return new KeywordToken11(context, attributes, string.Empty);
                    case 12:
                        return new KeywordToken12(context, attributes, string.Empty);
                    case 13:
                        return new KeywordToken13(context, attributes, string.Empty);
                    case 14:
                        return new LayoutState6(context, attributes, string.Empty);
                    case 15:
                        return new KeywordToken15(context, attributes, string.Empty);
                    case 16:
                        return new KeywordToken16(context, attributes, string.Empty);
                    case 17:
                        return new KeywordToken17(context, attributes, string.Empty);
                    case 18:
                        return new ResourceCollection(context, attributes, string.Empty);
                    case 19:
                        return new KeywordToken19(context, attributes, string.Empty);
                    case 20:
                        return new KeywordToken20(context, attributes, string.Empty);
                    case 21:
                        return new WrapperNode(context, attributes, string.Empty);
                    case 22:
                        return new KeywordToken22(context, attributes, string.Empty);
                    case 23:
                        return new KeywordToken23(context, attributes, string.Empty);
                    case 24:
                        return new KeywordToken24(context, attributes, string.Empty);
                    case 25:
                        return new KeywordToken25(context, attributes, string.Empty);
                    case 26:
                        return new EmptyTask(context, attributes, string.Empty);
                    case 27:
                        return new ActionBase(context, attributes, string.Empty);
                    case 28:
                        return new PlaceholderElement2(context, attributes, string.Empty);
                    case 29:
                        return new TitleMarkupNode(context, attributes, string.Empty);
                    case 30:
                        return new KeywordToken30(context, attributes, string.Empty);
                    case 31:
                        return new DefaultItem(context, attributes, string.Empty);
                    case 32:
                        return new DataNode(context, attributes, string.Empty);
                    case 33:
                        return new KeywordToken33(context, attributes, string.Empty);
                    case 34:
                        return new KeywordToken34(context, attributes, string.Empty);
                    case 35:
                        return new ConnectorElement(context, attributes, string.Empty);
                    case 36:
                        return new ShapeRenderState(context, attributes, string.Empty);
                    case 37:
                        return new ResourceMapper(context, attributes, string.Empty);
                    case 38:
                        return new KeywordToken38(context, attributes, string.Empty);
                    case 39:
                        return new KeywordToken39(context, attributes, string.Empty);
                    case 40:
                        return new KeywordToken40(context, attributes, string.Empty);
                    case 41:
                        return new KeywordToken41(context, attributes, string.Empty);
                    case 42:
                        return new DefaultBehavior(context, attributes, string.Empty);
                    case 43:
                        return new KeywordToken43(context, attributes, string.Empty);
                    case 44:
                        return new ControlItem(context, attributes, string.Empty);
                    case 45:
                        return new KeywordToken45(context, attributes, string.Empty);
                    case 46:
                        return new KeywordToken46(context, attributes, string.Empty);
                    case 47:
                        return new ContainerNode2(context, attributes, string.Empty);
                    case 48:
                        return new KeywordToken48(context, attributes, string.Empty);
                    case 49:
                        return new KeywordToken49(context, attributes, string.Empty);
                    case 50:
                        return new KeywordToken50(context, attributes, string.Empty);
                    case 51:
                        return new LayoutContext(context, attributes, string.Empty);
                    case 52:
                        return new JobContext(context, attributes, string.Empty);
                    case 53:
                        return new KeywordToken53(context, attributes, string.Empty);
                    case 54:
                        return new KeywordToken54(context, attributes, string.Empty);
                    case 55:
                        return new KeywordToken55(context, attributes, string.Empty);
                    case 56:
                        return new PassThroughVisitor(context, attributes, string.Empty);
                    case 57:
                        return new KeywordToken57(context, attributes, string.Empty);
                    case 58:
                        return new EmptyTool(context, attributes, string.Empty);
                    case 59:
                        return new DefaultCommand(context, attributes, string.Empty);
                    case 60:
                        return new KeywordToken60(context, attributes, string.Empty);
                    case 61:
                        return new KeywordToken61(context, attributes, string.Empty);
                    case 62:
                        return new KeywordToken62(context, attributes, string.Empty);
                    case 63:
                        return new KeywordToken63(context, attributes, string.Empty);
                    case 64:
                        return new KeywordToken64(context, attributes, string.Empty);
                    case 65:
                        return new KeywordToken65(context, attributes, string.Empty);
                    case 66:
                        return new LabelMarkupNode(context, attributes, string.Empty);
                    case 67:
                        return new KeywordToken67(context, attributes, string.Empty);
                    case 68:
                        return new KeywordToken68(context, attributes, string.Empty);
                    case 69:
                        return new KeywordToken69(context, attributes, string.Empty);
                    case 70:
                        return new KeywordToken70(context, attributes, string.Empty);
                    case 71:
                        return new UnknownTarget(context, attributes, string.Empty);
                    case 72:
                        return new EmptyCommand(context, attributes, string.Empty);
                    case 73:
                        return new IdleState(context, attributes, string.Empty);
                    case 74:
                        return new PlaceholderElement(context, attributes, string.Empty);
                    case 75:
                        return new KeywordToken75(context, attributes, string.Empty);
                    case 76:
                        return new KeywordToken76(context, attributes, string.Empty);
                    case 77:
                        return new KeywordToken77(context, attributes, string.Empty);
                    case 78:
                        return new DefaultHandler(context, attributes, string.Empty);
                    case 79:
                        return new NoOpAction(context, attributes, string.Empty);
                    case 80:
                        return new KeywordToken80(context, attributes, string.Empty);
                    case 81:
                        // Index 81 is the last id in the list.
                        return new KeywordToken81(context, attributes, string.Empty);
                }
            }
        }

        // Both unknown and null names reach this point. The log message is a looked-up prefix
        // followed by the name, and a null name adds nothing after the prefix. Callers must handle
        // the null result.
        ErrorLogger2.Log(StringTable5.Lookup(-844678327) + name);
        return null;
    }
}
