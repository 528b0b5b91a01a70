/// <summary>
/// Gives project-relative folder paths under Assets. AUTO_CREATING_CONSTANTS is joined from
/// CONSTANTS at compile time into "Assets/_Template/Scripts/Constants/AutoCreating/".
/// TEMPLATE_SCRIPT_DIRECTORY_PATH alone lacks a trailing slash.
/// </summary>
public static class DirectoryPath {
    #region Scripts
    public const string TOP_RESOURCES = "Assets/Resources/";
    public const string TOP_RESOURCES_NO_BUILD = "Assets/Resources_NoBuild/";
    public const string TEMPLATE_RESOURCES = "Assets/_Template/Resources/";
    public const string TEMPLATE_SCRIPT_DIRECTORY_PATH = "Assets/Scripts/Templates";
    #endregion

    #region Constants
    public const string CONSTANTS = "Assets/_Template/Scripts/Constants/";
    public const string AUTO_CREATING_CONSTANTS = CONSTANTS + "AutoCreating/";
    #endregion
}
