namespace AMConfigsParser
{
    /// <summary>
    /// Build parameters, visible only inside this assembly.
    /// </summary>
    internal static class AMBuildParamsInside
    {
        public static bool hasBanner = true;
    }
}
