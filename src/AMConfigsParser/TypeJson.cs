/*
 * Enumerates two kinds, ProjectInfo and BuildParams, with values 0 and 1.
 */
namespace AMConfigsParser
{
    public enum TypeJson
    {
        ProjectInfo,
        BuildParams,
    }
}
