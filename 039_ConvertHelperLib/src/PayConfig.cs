namespace ConvertHelper.Lib
{
    /// <summary>
    /// 支付模型
    /// </summary>
    public static class PayConfig
    {
        /// <summary>
        /// 公众账号id
        /// </summary>
        public static string AppId = "YOUR_WECHAT_APP_ID";
        /// <summary>
        /// 商户号
        /// </summary>
        public static string MchId = "YOUR_WECHAT_MCH_ID";
        /// <summary>
        /// 商户Key
        /// </summary>
        public static string Key = "YOUR_WECHAT_MCH_KEY";
        /// <summary>
        /// 应用密钥
        /// </summary>
        public static string AppSecret = "YOUR_WECHAT_APP_SECRET";
        /// <summary>
        /// 支付宝公匙
        /// </summary>
        public static string alipay_public_key = "YOUR_ALIPAY_PUBLIC_KEY";
        /// <summary>
        /// 商户私有key
        /// </summary>
        public static string merchant_private_key = "YOUR_MERCHANT_PRIVATE_KEY";
        /// <summary>
        /// 支付宝应用ID
        /// </summary>
        public static string AlipayAppId = "YOUR_ALIPAY_APP_ID";
        /// <summary>
        /// 签约合作者身份ID
        /// </summary>
        public static string AlipayPartnerId = "YOUR_ALIPAY_PARTNER_ID";
    }
}
