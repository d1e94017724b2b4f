/*
 * Loads a sprite from Resources at path and name joined with no separator.
 */
using UnityEngine;

/// <summary>
/// 资源加载
/// </summary>
public class ResMgr : Singleton<ResMgr>
{
    public Sprite LoadPicReturnSpr(string name, string path)
    {
        return Resources.Load<Sprite>(path + name);
    }
}
