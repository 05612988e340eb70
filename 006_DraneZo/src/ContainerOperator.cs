/*
 * Represents a container resource node that holds child resources and an expanded flag, and writes
 * itself to an output device as fixed decoded strings.
 */
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.ComponentModel;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

internal sealed class ContainerOperator : ResourceBase2
{
    /// <summary>
    /// GetChildren returns this list itself, not a copy, and SetChildren stores the caller's list,
    /// so both sides share one list.
    /// </summary>
    private System.Collections.Generic.List<ResourceBase2> children =
        new System.Collections.Generic.List<ResourceBase2>();

    private bool isExpanded = false;

    internal ContainerOperator() : base(NodeKind13.Container)
    {

    }

    internal System.Collections.Generic.List<ResourceBase2> GetChildren()
    {
        return children;
    }

    internal void SetChildren(System.Collections.Generic.List<ResourceBase2> value)
    {
        children = value;
    }

    /// <summary>
    /// Writes one decoded string through cgwc in every case, then a second one through cgvz only
    /// when isExpanded is set; the children are not written here.
    /// </summary>
    internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter device)
    {
        device.cgwc(StringDecoder2.GetString(1579593804));
        if (isExpanded)
            device.cgvz(StringDecoder2.GetString(1579583216));
    }

    internal bool GetIsExpanded()
    {
        return isExpanded;
    }

    internal void SetIsExpanded(bool value)
    {
        isExpanded = value;
    }

    /// <summary>
    /// Drops the child list, so GetChildren returns null after disposal.
    /// </summary>
    public override void Dispose()
    {
        children = null;
    }
}
