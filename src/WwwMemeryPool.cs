/*
 * Tracks loaded assets in static pools keyed by name, one for models and one for images, with
 * running size counters. AddMemeryBlock fills the loader's content field and records a MemeryBlock
 * in the list and dictionary for its kind. It then starts RecycleMemeryAnysc on App.Instance
 * unless a pass is already running. Recycling removes only image blocks, either all at once or
 * spread over frames. Each name list and its dictionary must change together, because recycling
 * indexes the dictionary by every listed name.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WwwMemeryPool
{
    /// <summary>
    /// 存储模型内容块
    /// </summary>
    private static Dictionary<string, MemeryBlock> modelBlockList = new Dictionary<string, MemeryBlock>();
    /// <summary>
    /// 存储模型名称列表
    /// </summary>
    private static List<string> modelNameList = new List<string>();
    /// <summary>
    /// 资源总大小
    /// </summary>
    private static int totalSize = 0;
    /// <summary>
    /// 资源总大小属性
    /// </summary>
    public static int TotalSize
    {
        get { return totalSize; }
        set { totalSize = value; }
    }
    /// <summary>
    /// 模型资源大小
    /// </summary>
    private static int modelSize = 0;
    /// <summary>
    /// 模型总大小属性
    /// </summary>
    public static int ModelSize
    {
        get { return modelSize; }
        set
        {
            modelSize = value;
            // Each set adds the whole new model total to TotalSize, not the change. For example,
            // if ModelSize is 100 and 50 is added, modelSize becomes 150 and TotalSize grows by
            // 150.
            TotalSize += modelSize;
        }
    }

    /// <summary>
    /// 存储Image内容块
    /// </summary>
    private static Dictionary<string, MemeryBlock> imageBlockList = new Dictionary<string, MemeryBlock>();
    /// <summary>
    /// 存储Image名称列表
    /// </summary>
    private static List<string> imageNameList = new List<string>();
    /// <summary>
    /// Image资源大小
    /// </summary>
    private static int imageSize = 0;
    /// <summary>
    /// Image总大小属性
    /// </summary>
    public static int ImageSize
    {
        get { return imageSize; }
        set
        {
            imageSize = value;
            // As with ModelSize, TotalSize grows by the full new image total on every set,
            // including the sets that lower it during recycling.
            TotalSize += imageSize;
        }
    }
    /// <summary>
    /// Video资源大小
    /// </summary>
    private static int videoSize = 0;
    /// <summary>
    /// Video总大小属性
    /// </summary>
    public static int VideoSize
    {
        get { return videoSize; }
        set
        {
            // Unlike the other size setters, this one leaves TotalSize unchanged.
            videoSize = value;
        }
    }
    /// <summary>
    /// 添加内存块
    /// </summary>
    /// <param name="wo">加载器对象</param>
    /// <param name="target">资源内容</param>
    public static void AddMemeryBlock(WwwObject wo, UnityEngine.Object target)
    {
        //检索是否是模型类内存块
        if (wo is WwwBundle)
        {
            //检索内存池中是否已有
            if (modelBlockList.ContainsKey(wo.Name))
            {
                // A model name that is already pooled is skipped entirely: BundleContent is not
                // filled and no size is counted.
                Debug.Log("资源已加载");
                return;
            }
            WwwBundle w = (WwwBundle)wo;
            AssetBundle ab = (AssetBundle)target;
            // The GameObject goes to the loader, while the block keeps the bundle itself as
            // Content.
            if (ab != null && ab.Contains(w.Name))
            {
                w.BundleContent = ab.LoadAsset<GameObject>(w.Name);
            }
            ModelSize += w.Size;
            MemeryBlock mb = new MemeryBlock();
            mb.Name = wo.Name;
            mb.Size = wo.Size;
            mb.AddTime = DateTime.Now;
            mb.Content = target;
            modelNameList.Add(wo.Name);
            modelBlockList.Add(wo.Name, mb);
        }
        //检索是否是Image类内存块
        if (wo is WwwImage)
        {
            //检索内存池中是否已有
            if (imageBlockList.ContainsKey(wo.Name))
            {
                // For an image name that is already pooled, the new texture replaces the block's
                // content and the counter moves by the size difference. For example, replacing a
                // 300 block with a 400 one adds 400 and then subtracts 300, a net change of 100.
                WwwImage wi = (WwwImage)wo;
                Texture2D tImage = (Texture2D)target;
                wi.ImageContent = tImage;
                ImageSize += wi.Size;
                MemeryBlock imbd = CheckResouresLoaded(wi.Name, ResourcesType.Image);
                if (imbd != null)
                {
                    ImageSize -= imbd.Size;
                    imbd.Name = wo.Name;
                    imbd.Size = wo.Size;
                    imbd.AddTime = DateTime.Now;
                    imbd.Content = target;
                }
                Debug.Log("资源已加载");
                return;
            }
            WwwImage w = (WwwImage)wo;
            Texture2D t = (Texture2D)target;
            w.ImageContent = t;
            ImageSize += w.Size;
            MemeryBlock mb = new MemeryBlock();
            mb.Name = wo.Name;
            mb.Size = wo.Size;
            mb.AddTime = DateTime.Now;
            mb.Content = target;
            imageNameList.Add(wo.Name);
            // Dictionary.Add throws on an existing key, which the ContainsKey check above rules
            // out.
            imageBlockList.Add(wo.Name, mb);
        }
        //检索是否需要回收
        //检索回收协程是否开启
        if (!recyling)
        {
            App.Instance.StartCoroutine(RecycleMemeryAnysc());
        }
    }
    /// <summary>
    /// 资源回收
    /// </summary>
    public static void RecycleMemery()
    {
        //删除所有Image类的内存块
        for (int i = 0; i < imageNameList.Count; i++)
        {
            if (imageBlockList[imageNameList[i]].Content is Texture2D)
            {
                MemeryBlock mb = imageBlockList[imageNameList[i]];
                imageBlockList.Remove(imageNameList[i]);
                ImageSize += -mb.Size;
                mb = null;
                // RemoveAt shifts later names down by one, so i is stepped back and the next name
                // is not skipped.
                imageNameList.RemoveAt(i);
                i--;
            }
        }

        // With the pool's references dropped, UnloadUnusedAssets lets Unity free textures that
        // nothing else references.
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// 检索内存，回收资源
    /// </summary>
    private static bool recyling = false;
    /// <summary>
    /// Runs across frames, yielding after each removed image, and then waits one more frame before
    /// forcing a garbage collection and clearing the flag.
    /// </summary>
    private static IEnumerator RecycleMemeryAnysc()
    {
        recyling = true;
        //删除至占用率为50%
        if (ImageSize > (20 * 1024 * 1024 / 2))
        {
            for (int i = 0; i < imageNameList.Count; i++)
            {
                if (imageBlockList[imageNameList[i]].Content is Texture2D)
                {
                    MemeryBlock mb = imageBlockList[imageNameList[i]];
                    imageBlockList.Remove(imageNameList[i]);
                    ImageSize += -mb.Size;
                    mb = null;
                    imageNameList.RemoveAt(i);
                    yield return null;
                }
            }
            Resources.UnloadUnusedAssets();
        }
        yield return null;
        System.GC.Collect();
        recyling = false;
    }
    /// <summary>
    /// Returns the block pooled under name for the kind rt. It returns null when the name is absent
    /// or rt is neither Image nor Bundle.
    /// </summary>
    public static MemeryBlock CheckResouresLoaded(string name, ResourcesType rt)
    {
        switch (rt)
        {
            case ResourcesType.Image:
                if (imageBlockList.ContainsKey(name))
                {
                    return imageBlockList[name];
                }
                break;
            case ResourcesType.Bundle:
                if (modelBlockList.ContainsKey(name))
                {
                    return modelBlockList[name];
                }
                break;
        }
        return null;
    }
}
/// <summary>
/// Records one pooled asset: its name, size, time added and loaded object, which AddMemeryBlock may
/// overwrite for a repeated image.
/// </summary>
public class MemeryBlock
{
    /// <summary>
    /// 资源块大小
    /// </summary>
    private int size;
    internal int Size
    {
        get { return size; }
        set { size = value; }
    }
    /// <summary>
    /// 资源载入时间
    /// </summary>
    private DateTime addTime;
    internal DateTime AddTime
    {
        get { return addTime; }
        set { addTime = value; }
    }
    /// <summary>
    /// 资源内容
    /// </summary>
    private UnityEngine.Object content;
    internal UnityEngine.Object Content
    {
        get { return content; }
        set { content = value; }
    }
    /// <summary>
    /// 资源名称
    /// </summary>
    private string name = string.Empty;
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
}
