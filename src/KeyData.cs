/// <summary>
/// Holds a single key string, NONE_KEY, with no other members.
/// </summary>
public static class KeyData {
    public const string NONE_KEY = "None";
}
