/*
 * Holds project settings as static fields shared by the whole process: languages, resolutions,
 * banner method and position, and orientation.
 */
namespace AMConfigsParser
{
    internal static class AMProjectInfoInside
    {
        #region VARIABLES

        #region Structs
        
        /// <summary>
        /// Both banner coordinates are stored as strings, not numbers.
        /// </summary>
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

        /// <summary>
        /// Starts false, and the arrays and strings start null until assigned.
        /// </summary>
        public static bool _loaded = false;

        #endregion

        #endregion
    }
}
