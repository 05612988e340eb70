using System.Collections.Generic;


using DraneZo;

/// <summary>
/// Children come back as a List, so the result supports adding and removing items.
/// </summary>
internal interface IDomContainer : INodeTree {
    INameValueMap GetAttributes();

    List<INodeTree> GetChildren();
}
