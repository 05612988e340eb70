/*
 * Resolves a value for the top operand and pushes the outcome onto the render context. It has one
 * branch for a FontResource operand, one for a StreamBase operand, and a FallbackRule report for
 * anything else. Four exception types are each turned into their own error object passed to
 * FontSource2.crsz, and every path that returns at all returns true.
 */
using System;
using System.IO;

[Serializable]
internal sealed class ValueLookupCommand : ActionCommand
{
    public override string GetKind()
    {
        return StringTable2.ezih(936399447);
    }

    /// <summary>
    /// On success the FontResource branch pushes the resource, the value and true, while the
    /// StreamBase branch pushes only the value and true. A null value pushes just false. Exceptions
    /// of other types are not caught here.
    /// </summary>
    public override bool Execute(RenderContext2 obj)
    {
        try
        {
            if (obj.__n416d091659b4486e0d80e1ce(typeof(FontResource)))
            {
                FontResource resource = obj.__n245a8a2586c4f9688290e87a();
                FontSource2 value = resource.__n6c2ed2d4caebf6e5411d0a73(obj.__ne0d3dfd37290fb0db8807a94(), obj.__n03daf225f4984ea4697ab51d());
                if (value != null)
                {
                    obj.__n3571f72049776f893f95dcc1(resource);
                    obj.__n3571f72049776f893f95dcc1(value);
                    obj.__n3571f72049776f893f95dcc1(true);
                }
                else
                {
                    obj.__n3571f72049776f893f95dcc1(false);
                }
            }
            else if (obj.__n416d091659b4486e0d80e1ce(typeof(StreamBase)))
            {
                // The operand is cast to Resolver, so an object of another type ends in the
                // InvalidCastException handler.
                FontSource2 value = ((Resolver)obj.__n874a9f747999318ed7872426()).__n6c2ed2d4caebf6e5411d0a73(obj.__ne0d3dfd37290fb0db8807a94(), obj.__n03daf225f4984ea4697ab51d());
                if (value != null)
                {
                    obj.__n3571f72049776f893f95dcc1(value);
                    obj.__n3571f72049776f893f95dcc1(true);
                }
                else
                {
                    obj.__n3571f72049776f893f95dcc1(false);
                }
            }
            else
            {
                FontSource2.crsz(obj, new FallbackRule());
                return true;
            }
        }
        catch (InvalidCastException)
        {
            FontSource2.crsz(obj, new CastError());
            return true;
        }
        catch (IOException)
        {
            FontSource2.crsz(obj, new IoError());
            return true;
        }
        catch (ParseError2)
        {
            FontSource2.crsz(obj, new FormatError());
            return true;
        }
        catch (DecodeFailure)
        {
            FontSource2.crsz(obj, new DecodeError());
            return true;
        }
        return true;
    }
}
