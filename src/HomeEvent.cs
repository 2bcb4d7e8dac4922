namespace Events
{
    /// <summary>
    /// Message keys of the children's app hall.
    /// </summary>
    public static class HomeEvent
    {
        public const string CloseLoginPage = "CloseLoginPage";
        public const string LoginSuccess = "LoginSuccess";
        public const string ShareSuccess = "ShareSuccess";
        /// <summary>Payload: the picked photo's path.</summary>
        public const string GetPhotoSuccess = "GetPhotoSuccess";
        /// <summary>Payload: whether the payment went through.</summary>
        public const string PayShopSuccess = "PayShopSuccess";
    }
}
