/*
 * Configuration container node with a fixed category code and a fixed list of allowed child
 * element names. ParentNode makes a fresh empty instance. The two accessors look only at the first
 * child. GetFirstValue turns it into text through ValueElement.ConvertToString, and GetFirstObject
 * returns it as a ConfigNode. With no children they give an empty string and null.
 */
#region Using directives

using System.Text;
using DraneZo;
using DraneZo.TaggedContent;
using DraneZo.Text;
using DraneZo.Annotations;
using SelneNo;
using DraneZo.Printing;

#endregion

internal sealed class SelectionInfo : ContainerNode2
{
    /// <summary>
    /// Создание экземпляра данных.
    /// </summary>
    /// <returns>Данные.</returns>
    internal override ConfigNode ParentNode()
    {
        return new SelectionInfo();
    }

    internal static string GetCategoryName()
    {
        return StringDecoder2.GetString(1581033231);
    }

    internal override string GetCode()
    {
        return SelectionInfo.GetCategoryName();
    }

    internal override string[] GetChildNames()
    {
        return new string[]
        {
            StringDecoder2.GetString(1580226420),
            StringDecoder2.GetString(1580670740),
            StringDecoder2.GetString(1580460384),
            StringDecoder2.GetString(1580449328),
            StringDecoder2.GetString(1580916829),
            StringDecoder2.GetString(1580695505),
            ImageElement6.GetElementName(),
            StringDecoder2.GetString(1580340959),
            StringDecoder2.GetString(1580669769),
            StringDecoder2.GetString(1580375630)
        };
    }

    internal string GetFirstValue()
    {
        if (this.GetChildren().GetCount() == 0)
        {
            return string.Empty;
        }

        // A direct cast, so a first child that is not a ConfigNode throws here.
        return ValueElement.ConvertToString((ConfigNode)this.GetChildren().GetItems()[0]);
    }

    internal ConfigNode GetFirstObject()
    {
        if (this.GetChildren().GetCount() == 0)
        {
            return null;
        }

        // Uses as, so a first child that is not a ConfigNode gives null instead of throwing.
        return this.GetChildren().GetItems()[0] as ConfigNode;
    }
}
