/*
 * Holds an asset bundle and the GameObject asset loaded from it under the object's Name. Disposing
 * drops the GameObject and unloads the bundle, and the overload lets the caller choose whether
 * loaded assets are unloaded too.
 */
using UnityEngine;
using System;

[Serializable]
public class WwwBundle : WwwObject 
{
    [SerializeField]
    private AssetBundle assetBundle;
    [Obsolete("调整到内存管理处，不在加载器中使用")]
    public AssetBundle Bundle
    {
        get { return assetBundle; }
        set
        {
            assetBundle = value;
            // The setter fills BundleContent only when the bundle holds an asset under this
            // object's Name.
            if (assetBundle != null && assetBundle.Contains(Name))
            {
                BundleContent = assetBundle.LoadAsset<GameObject>(Name);
            }
        }
    }

    [SerializeField]
    private GameObject gameObject;
    public GameObject BundleContent
    {
        get { return gameObject; }
        set { gameObject = value; }
    }
    public override void Dispose()
    {
        base.Dispose();
        gameObject = null;
        if (assetBundle != null)
        {
            // Unload(false) frees the bundle but leaves assets already loaded from it, such as
            // BundleContent's object, in memory.
            assetBundle.Unload(false);
        }
    }
    public void Dispose(bool state)
    {
        base.Dispose();
        gameObject = null;
        if (assetBundle != null)
        {
            assetBundle.Unload(state);
        }
    }
}
