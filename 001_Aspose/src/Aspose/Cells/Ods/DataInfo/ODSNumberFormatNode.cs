using System;
using System.Collections;
using Aspose.Cells.Ods;

namespace Aspose.Cells.Ods.DataInfo
{
    /// <summary>
    /// ODS number format节点
    /// </summary>
    class ODSNumberFormatNode
    {
        /// <summary>
        /// 类型
        /// </summary>
        internal ODSNumberFormatNodeType Type;//number date currency 
        /// <summary>
        /// 属性
        /// </summary>
        internal ArrayList Properties;
        /// <summary>
        /// number:text节点的值
        /// </summary>
        internal string NodeValue;

        /// <summary>
        /// Properties always starts as an empty list, so callers can add to it without a null
        /// check.
        /// </summary>
        internal ODSNumberFormatNode(ODSNumberFormatNodeType type, string value)
        {
            Type = type;
            NodeValue = value;
            this.Properties = new ArrayList();
        }

        internal void AddNumberOption()
        {

        }
    }

}
