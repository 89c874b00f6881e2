/*
 * Compile-time resource folder prefixes, each ending in a slash so a file name can be appended
 * directly to form a path.
 */
using UnityEngine;

/// <summary>
/// 资源路径
/// </summary>
public class ResourceDefine
{
    public const string UIPath = "UIPrefab/";
    public const string Image = "Image/";
    public const string TablePath = "Tables/";
    public const string Spinners = "Spinners/";
    public const string CustomSpinner = "CustomSpinner/";
    public const string Sounds = "Sounds/";
    public const string Ad = "AD/";

}
