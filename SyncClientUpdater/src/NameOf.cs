namespace SyncClientUpdater;

/// <summary>
/// The name of a type, for messages such as validation errors.
/// </summary>
internal static class NameOf<T>
{
    public static string Type => typeof(T).Name;
}
