/*
 * Acts as a node that offers a fixed set of child nodes. When written, it records properties on a
 * stylesheet-properties object taken from the element: a true flag, its display name and a value
 * read from a related object. If a looked-up flag equals true, it also records three transform
 * targets built from the element and two related objects. It then calls two methods on one related
 * object and reports false.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal class NodeRegistry : ibi, ISerializable
{
    /// <summary>
    /// Static, so every instance shares these 29 child instances, created once when the type is
    /// initialised; GetChildNodes returns this same array.
    /// </summary>
    private static ibi[] nodes = new ibi[] {
        new icv(),
        new dml(),
        new eac(),
        new ibj(),
        new vbo(),
        new dko(),
        new dlq(),
        new fhv(),
        new hyi(),
        new amy(),
        new xju(),
        new MarkerEntity(),
        new xme(),
        new gdl(),
        new nmd(),
        new uyj(),
        new abbi(),
        new epz(),
        new fxk(),
        new jwj(),
        new gdm(),
        new ewq(),
        new ogc(),
        new khz(),
        new SingularMatrixFallback(),
        new vct(),
        new fxt(),
        new vcu(),
        new gwj(),
    };
    public override ibi[] GetChildNodes()
    {
        return nodes;
    }

    public override bool WriteNode(Container element)
    {
        ldr styleSheetProperties = element.__n2324800efa37dea4ba68f925().__n4ef68253f6af9cc0e44f204e();
        styleSheetProperties.__n8a0253ec5290002d2d2be2aa(
            StringTable2.GetString2(2121801287), new sop(true));
        styleSheetProperties.__n8a0253ec5290002d2d2be2aa(
            StringTable2.GetString2(2121801398), 
            new scj(this.GetDisplayName()));

        styleSheetProperties.__n8a0253ec5290002d2d2be2aa(
            StringTable2.GetString2(2122285102),
            element.__n72b9664b34d3839e5ec21a1f().__n3d0283f8673fa17387bfb8ca(1));
        // The value is compared with Equals against a fresh sop(true), so the block runs only when
        // the stored value equals true, not merely when it is present.
        if (styleSheetProperties.__n446a5c196ec094da9a61ec12(
                StringTable2.GetString2(2121801469)).Equals(new sop(true)))
        {
            styleSheetProperties.__n8a0253ec5290002d2d2be2aa(
                StringTable2.GetString2(2121801366), CreateTarget(
                    element, 
                    element.__ned21c30364aa61c40136325e()));
            styleSheetProperties.__n8a0253ec5290002d2d2be2aa(
                StringTable2.GetString2(2121801347), CreateTarget(
                    element.__n72b9664b34d3839e5ec21a1f(), 
                    element.__ned21c30364aa61c40136325e()));
            styleSheetProperties.__n8a0253ec5290002d2d2be2aa(
                StringTable2.GetString2(2121801456), CreateTarget(
                    element.__n2324800efa37dea4ba68f925(), 
                    element.__ned21c30364aa61c40136325e()));
        }
        element.__n72b9664b34d3839e5ec21a1f().__n7e6793094f2a69994775b799();
        element.__n72b9664b34d3839e5ec21a1f().__n5584a52501c5e8b4cd83ff9a(
            StringTable2.GetString2(2121984328));
        return false;
    }

    /// <summary>
    /// The target is built from elt's value and the specified flag, then handed to elt before the
    /// same object is returned.
    /// </summary>
    private static TransformTarget CreateTarget(enf elt, bool specified)
    {
        TransformTarget result = new TransformTarget(elt.__na079f0ec45448a64d0071947(), specified);
        elt.__n8d4e7ff22fe5f7721dd88da0(result);
        return result;
    }

    public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }
}
