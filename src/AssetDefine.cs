/// <summary>
/// 资源路径
/// </summary>
public class AssetDefine {

    /// <summary>
    /// Prefixes are public static fields rather than constants, so any code can reassign them at
    /// runtime.
    /// </summary>
    public static string AssetDataPath = "Assets/Resources/";
    public static string AssetDataLoadPrefix = "Assets/";
    public static string AssetDataPrefix = "AssetData/";
}
