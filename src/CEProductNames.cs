namespace ZALBEZO
{
    /// <summary>
    /// Product names shown in captions and used to build the web and mail addresses.
    /// </summary>
    public static class CEProductNames
    {
        public const string MAINPRODUCTNAME = "CAD-Earth";
        public const string MAINPRODUCTLNAME = "cad-earth";
        public const string SUPPORTEMAIL = "support@" + MAINPRODUCTLNAME + ".com";
    }
}
