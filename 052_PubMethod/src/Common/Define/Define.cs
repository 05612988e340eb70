namespace Common.Define
{
    #region DPI类型定义
    /// <summary>
    /// DPI类型定义
    /// </summary>
    public enum IMAGEDPI
    {
        /// <summary>
        /// The values are the DPI numbers themselves, so a member can be cast straight to int.
        /// </summary>
        IMAGE_DPI_72 = 72,
        IMAGE_DPI_96 = 96,
        IMAGE_DPI_100 = 100,
        IMAGE_DPI_150 = 150,
    }
    #endregion

    #region 图片旋转方向定义
    /// <summary>
    /// 图片旋转方向定义
    /// </summary>
    public enum EnumImgRotate
    {
        /// <summary>
        /// Values 0-5 in declaration order; code that passes rotation as an int relies on this
        /// order.
        /// </summary>
        ROTATE_0 = 0,             //方向不变
        ROTATE_90,                //顺时针90度
        ROTATE_180,               //顺时针180度
        ROTATE_270,               //顺时针270度
        ROTATE_HORI,              //以竖中线为轴水平翻转
        ROTATE_VERT               //以横中线为轴垂直翻转
    }
    #endregion

    #region 水印位置定义
    /// <summary>
    /// 水印位置定义
    /// </summary>
    public enum EnumWatermarkPos
    {
        /// <summary>
        /// 0 means stretch to fit; 1-9 read like a 3x3 grid, row by row from the top left, so 5 is
        /// the centre.
        /// </summary>
        WATERMAEK_POS_0 = 0,      //自拉伸
        WATERMAEK_POS_1 = 1,      //靠左上角
        WATERMAEK_POS_2 = 2,      //靠上边,水平居中
        WATERMAEK_POS_3 = 3,      //靠右上角
        WATERMAEK_POS_4 = 4,      //靠左边,垂直居中
        WATERMAEK_POS_5 = 5,      //中央
        WATERMAEK_POS_6 = 6,      //靠右边,垂直居中
        WATERMAEK_POS_7 = 7,      //靠左下角
        WATERMAEK_POS_8 = 8,      //靠下边,水平居中
        WATERMAEK_POS_9 = 9       //靠右下角
    }
    #endregion

    #region 水印类型定义
    /// <summary>
    /// 水印类型定义
    /// </summary>
    public enum EnumWatermarkType
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a valid type.
        /// </summary>
        WATERMAEK_TYPE_TEXT = 1,  //文字
        WATERMAEK_TYPE_IMAGE = 2, //图片
    }
    #endregion

    #region 压缩类型定义
    /// <summary>
    /// 压缩类型定义
    /// </summary>
    public enum CompressType
    {
        /// <summary>
        /// Ordered from best quality (0) to strongest compression (2).
        /// </summary>
        COMPRESS_TYPE_CLARITY = 0,    //清晰
        COMPRESS_TYPE_NORMAL = 1,     //普通
        COMPRESS_TYPE_CONDENSE = 2    //压缩
    }
    #endregion
}
