using UnityEngine;

public static class Utils
{
    /// <summary>
    /// The sibling of that name.
    /// </summary>
    public static GameObject Peer(GameObject go, string name)
    {
        return go.transform.parent.Find(name).gameObject;
    }
}
