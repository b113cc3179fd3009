namespace ZALBEZO
{
    /// <summary>
    /// Product names shown in captions and used to build the web and mail addresses.
    /// </summary>
    public static class CEProductNames
    {
        public const string MAINPRODUCTNAME = "ZALBEZO";
        public const string MAINPRODUCTLNAME = "zalbezo";
        public const string SUPPORTEMAIL = "support@" + MAINPRODUCTLNAME + ".com";
    }
}
