/// <summary>
/// Names the kind of config file, one per value.
/// </summary>
public enum TypeJson
{
    ProjectInfo,
    BuildParams,
}
