/// <summary>
/// Public static holder for project settings: language and resolution arrays, banner method,
/// string-based banner coordinates, orientation, and a loaded flag that starts false.
/// </summary>
public static class MProjectInfo
{
    #region VARIABLES

    #region Structs

    public struct banPos
    {
        public string x;
        public string y;
    };
    #endregion

    #region Public variables

    public static string[] availableLanguages;

    public static string[] resolutions;

    public static string bannerMethod;

    public static banPos bannerPosition;

    public static string orientation;

    public static bool _loaded = false;

    #endregion

    #endregion
}
