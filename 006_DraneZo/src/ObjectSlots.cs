/*
 * Stores objects by index while keeping the one-object case cheap. Until an index above 0 is set,
 * the field holds the object itself; after that it holds an ObjectHolder array whose slot 0
 * carries the former object. Every access checks the field's runtime type to learn which form is
 * in use, and index 0 always goes through the two helper methods. Reading an index outside the
 * array returns null, and storing null outside it does nothing.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ObjectSlots
{
    private Object realObjectOrObjectArray = null;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static Object sectOrNonSect_GetIdx0(ObjectSlots instance)
    {
        // With the holder array in place, index 0 is its first payload; otherwise the field is the
        // object itself, or null if nothing was stored.
        ObjectHolder[] sectOrNonSectArr = instance.realObjectOrObjectArray as ObjectHolder[];
        if (sectOrNonSectArr != null)
        {
            return sectOrNonSectArr[0].Payload;
        }
        else
        {
            return instance.realObjectOrObjectArray;
        }
    }

    private static void sectOrNonSect_SetIdx0(ObjectSlots instance, Object value)
    {
        ObjectHolder[] sectOrNonSectArr = instance.realObjectOrObjectArray as ObjectHolder[];
        if (sectOrNonSectArr != null)
        {
            sectOrNonSectArr[0].Payload = value;
        }
        else
        {
            instance.realObjectOrObjectArray = value;
        }
    }

    internal Object GetFirst()
    {
        return sectOrNonSect_GetIdx0(this);
    }

    internal void SetFirst(Object value)
    {
        sectOrNonSect_SetIdx0(this, value);
    }

    /// <summary>
    /// For example, storing A at 0 and then B at 3 makes a four-holder array with A in slot 0, B in
    /// slot 3 and null payloads in slots 1 and 2.
    /// </summary>
    internal Object this[Int32 idx]
    {
        get
        {
            if (idx == 0)
            {
                return sectOrNonSect_GetIdx0(this);
            }
            ObjectHolder[] sectOrNonSectArr = realObjectOrObjectArray as ObjectHolder[];
            if (sectOrNonSectArr != null && idx >= 0 && idx < sectOrNonSectArr.Length)
            {
                return sectOrNonSectArr[idx].Payload;
            }
            else
            {
                return null;
            }
        }
        set
        {
            if (idx == 0)
            {
                sectOrNonSect_SetIdx0(this, value);
                return;
            }
            ObjectHolder[] sectOrNonSectArr = realObjectOrObjectArray as ObjectHolder[];
            if (sectOrNonSectArr != null)
            {
                if (idx < 0 || idx >= sectOrNonSectArr.Length)
                {
                    // Storing null past the end needs no slot, so the array is not grown.
                    if (value == null)
                    {
                        return;
                    }
                    // Resize leaves the new slots null, so each new slot gets its holder here.
                    int oldLength = sectOrNonSectArr.Length;
                    Array.Resize<ObjectHolder>(ref sectOrNonSectArr, idx + 1);
                    for (int i = oldLength; i < sectOrNonSectArr.Length; i++)
                    {
                        sectOrNonSectArr[i] = new ObjectHolder();
                    }
                    realObjectOrObjectArray = sectOrNonSectArr;
                }
            }
            else
            {
                // Likewise, setting null at a higher index does not switch from the single object
                // to an array.
                if (value == null)
                {
                    return;
                }
                sectOrNonSectArr = new ObjectHolder[idx + 1];
                InitSectOrNonSectArr(sectOrNonSectArr, idx + 1);
                // The object held so far moves into slot 0 before the field is replaced, so index
                // 0 keeps its value.
                sectOrNonSectArr[0].Payload = realObjectOrObjectArray;
                realObjectOrObjectArray = sectOrNonSectArr;
            }
            if (sectOrNonSectArr[idx] == null)
            {
                sectOrNonSectArr[idx] = new ObjectHolder();
            }
            sectOrNonSectArr[idx].Payload = value;
        }
    }

    private static void InitSectOrNonSectArr(ObjectHolder[] arr, Int32 idx)
    {
        for (int i = 0; i < idx; i++)
        {
            arr[i] = new ObjectHolder();
        }
    }
}
