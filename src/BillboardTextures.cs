/*
 * On first access, loads all Texture2D and Material assets from two Resources folders and caches
 * each array in a static field for the rest of the session.
 */
using UnityEngine;

public static class BillboardTextures
{
    static private Texture2D[] _t2Ds;
    static private Material[] _materials;

    public static Texture2D[] T2Ds
    {
        get
        {
            if (_t2Ds == null)
            {
                _t2Ds = Resources.LoadAll<Texture2D>(texturesDirectory);
            }
            return _t2Ds;
        }
    }

    public static Material[] Materials
    {
        get
        {
            if (_materials == null)
            {
                _materials = Resources.LoadAll<Material>(materialsDirectory);
            }
            return _materials;
        }
    }

    /// <summary>
    /// Each path is read only when its array is first loaded, so changing it afterwards does not
    /// reload an array already cached.
    /// </summary>
    public static string texturesDirectory = "Billboard/Textures";
    public static string materialsDirectory = "Billboard/Materials";
}
