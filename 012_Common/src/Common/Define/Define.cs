namespace Common.Define
{
    /// <summary>
    /// 压缩方式
    /// </summary>
    public enum CompressType
    {
        /// <summary>
        /// 清晰优先
        /// </summary>       
        COMPRESS_TYPE_CLARITY = 0,
        /// <summary>
        /// 平衡级
        /// </summary>       
        COMPRESS_TYPE_NORMAL = 1,
        /// <summary>
        /// 大小优先
        /// </summary>       
        COMPRESS_TYPE_CONDENSE = 2
    }


    /// <summary>
    /// 图片旋转角度
    /// </summary>
    public enum EnumImgRotate
    {
        /// <summary>
        /// 图片保持原角度
        /// </summary>
        ROTATE_0,
        /// <summary>
        /// 图片顺时针旋转90°
        /// </summary>
        ROTATE_90,
        /// <summary>
        /// 图片顺时针旋转180°
        /// </summary>
        ROTATE_180,
        /// <summary>
        /// 图片顺时针旋转270°
        /// </summary>
        ROTATE_270,
        /// <summary>
        /// 水平翻转
        /// </summary>
        ROTATE_HORI,
        /// <summary>
        /// 垂直翻转
        /// </summary>
        ROTATE_VERT
    }

    /// <summary>
    /// 水印类型
    /// </summary>
    public enum EnumWatermarkType
    {
        /// <summary>
        /// 文本水印
        /// </summary>
        WATERMAEK_TYPE_TEXT = 1,
        /// <summary>
        /// 图片水印
        /// </summary>
        WATERMAEK_TYPE_IMAGE = 2
    }

    /// <summary>
    /// 水印位置
    /// </summary>
    public enum EnumWatermarkPos
    {
        /// <summary>
        /// 左上
        /// </summary>
        WATERMAEK_POS_0,
        /// <summary>
        /// 上
        /// </summary>
        WATERMAEK_POS_1,
        /// <summary>
        /// 右上
        /// </summary>
        WATERMAEK_POS_2,
        /// <summary>
        /// 左
        /// </summary>
        WATERMAEK_POS_3,
        /// <summary>
        /// 中
        /// </summary>
        WATERMAEK_POS_4,
        /// <summary>
        /// 右
        /// </summary>
        WATERMAEK_POS_5,
        /// <summary>
        /// 左下
        /// </summary>
        WATERMAEK_POS_6,
        /// <summary>
        /// 下
        /// </summary>
        WATERMAEK_POS_7,
        /// <summary>
        /// 右下
        /// </summary>
        WATERMAEK_POS_8,
        /// <summary>
        /// 平铺
        /// </summary>
        WATERMAEK_POS_9
    }


    /// <summary>
    /// 图片指定大小，图片宽：像素值（即，最大分辨率）
    /// 非标准大小的，只支持像素值，并默认是
    /// </summary>
    public enum IMAGEDPI
    {
        /// <summary>
        /// Values are the resolution numbers themselves, so a member cast to int gives its dpi.
        /// </summary>
        IMAGE_DPI_72 = 72,
        IMAGE_DPI_96 = 96,
        IMAGE_DPI_100 = 100,
        IMAGE_DPI_150 = 150
    }
}
