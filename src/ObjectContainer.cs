/*
 * Loads the 3D model referenced by the attached IEController's object and places it under this
 * transform. After a short delay, the path is fetched through WwwQueue if it contains "http";
 * otherwise it is loaded from Resources. During a download, a box grows with progress and hovering
 * shows the percentage. On success, the model is instantiated and the controller initialized. The
 * collider is fitted from the model's "Collider" child, which is then removed.
 */
using System.Collections;
using UnityEngine;

public class ObjectContainer : MonoBehaviour
{
    IEController controller;
    [SerializeField] Transform tran_LoadBox;
    [SerializeField] Transform tran_Preview;
    [SerializeField] WwwBundle wwwBundle = new WwwBundle();

    [SerializeField] Vector3 vec_LoadBox = Vector3.one;
    /// <summary>
    /// The setter resizes the preview and the BoxCollider and lifts the center by half the height,
    /// so the box sits on the pivot. For example, size (2,4,2) gives center (0,2,0).
    /// </summary>
    public Vector3 Vec_LoadBox
    {
        get
        {
            return vec_LoadBox;
        }

        set
        {
            vec_LoadBox = value;
            if (tran_Preview)
            {
                tran_Preview.localScale = vec_LoadBox;
            }
            GetComponent<BoxCollider>().size = vec_LoadBox;
            GetComponent<BoxCollider>().center = new Vector3(0f, vec_LoadBox.y / 2f, 0f);
        }
    }

    [SerializeField] int meshCount = 1;
    public int MeshCount
    {
        get
        {
            return meshCount;
        }

        set
        {
            meshCount = value;
        }
    }


    IEnumerator Start()
    {
        // The controller is fetched only after a 0.1 second wait, not in the first frame.
        yield return new WaitForSeconds(.1f);

        controller = GetComponent<IEController>();
        LoadObject();

    }

    void LoadObject()
    {
        if (controller == null)
        {
            Debug.Log("控制器丢失");
            return;
        }
        // This writes the field directly, so the collider is not resized here.
        vec_LoadBox = controller.GetEObject().ThreeHigh.ToVector3();

        wwwBundle.SourceUrl = controller.GetEObject().RefPrefabPath;
        // Any path containing "http" is treated as a download. Content already present skips the
        // download and goes straight to OnLoadEnd.
        if (wwwBundle.SourceUrl.Contains("http"))
        {
            if (wwwBundle.BundleContent == null)
            {
                if (tran_LoadBox)
                {
                    ExtendTools.SetGameObjectActive(tran_LoadBox, true);
                    tran_LoadBox.localScale = new Vector3(vec_LoadBox.x, 0.05f, vec_LoadBox.z);
                }
                WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwBundle, null, OnLoading, OnLoadEnd);
            }
            else
            {
                OnLoadEnd(null);
            }
        }
        else
        {
            // If the Resources load fails, nothing further happens and OnLoadEnd is never called.
            GameObject go = Resources.Load<GameObject>(wwwBundle.SourceUrl);
            if (go)
            {
                wwwBundle.BundleContent = go;
                wwwBundle.LoadError = string.Empty;
                OnLoadEnd(null);
            }
        }

    }

    void OnLoading(float arg0)
    {
        if (tran_LoadBox)
        {
            // The box height grows from 10% to 100% of the target. At progress 0.5 it is 0.55
            // times y.
            tran_LoadBox.localScale = new Vector3(vec_LoadBox.x, (.1f + arg0 * .9f) * vec_LoadBox.y, vec_LoadBox.z);
        }
    }
    void OnLoadEnd(WwwObject arg0)
    {
        // Requires both no load error and non-null content. Otherwise the loading box and preview
        // stay as they are.
        if (wwwBundle.NoneError && wwwBundle.BundleContent != null)
        {
            if (tran_LoadBox)
            {
                ExtendTools.SetGameObjectActive(tran_LoadBox, false);
            }

            if (tran_Preview)
            {
                ExtendTools.SetGameObjectActive(tran_Preview, false);
            }
            if (wwwBundle.BundleContent != null)
            {
                GameObject temp = Instantiate(wwwBundle.BundleContent);  //实例化
                temp.transform.SetParent(transform);
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localEulerAngles = Vector3.zero;
                temp.transform.localScale = Vector3.one;

                controller.InitController();

                // A "Collider" child that has its own "Collider" child is merged into a mesh
                // collider. A single one sets the box size from its local scale. Either way, it is
                // destroyed afterwards.
                Transform tranCollider = temp.transform.Find("Collider");
                if (tranCollider && tranCollider.Find("Collider"))
                {
                    CombineMesh(tranCollider);
                }
                else if (tranCollider)
                {
                    BoxCollider selfCollider = transform.GetComponent<BoxCollider>();
                    selfCollider.size = tranCollider.localScale;
                    selfCollider.center = new Vector3(0, selfCollider.size.y / 2, 0);
                }

                if (tranCollider)
                {
                    DestroyImmediate(tranCollider.gameObject);
                }
            }
        }
    }

    void CombineMesh(Transform parent)
    {
        MeshFilter[] filters = parent.GetComponentsInChildren<MeshFilter>();
        // meshCount records how many meshes were merged.
        meshCount = filters.Length;
        CombineInstance[] combine = new CombineInstance[filters.Length];

        Matrix4x4 myTransform = transform.worldToLocalMatrix;
        for (int i = 0; i < filters.Length; i++)
        {
            MeshFilter filter = filters[i];
            combine[i].mesh = filter.sharedMesh;
            // This object's world-to-local matrix times each filter's local-to-world matrix puts
            // every mesh into this object's local space.
            combine[i].transform = myTransform * filter.transform.localToWorldMatrix;
        }

        MeshFilter meshFilter = GetComponent<MeshFilter>();
        Mesh mesh = new Mesh();
        mesh.name = "Combined";
        meshFilter.mesh = mesh;
        // With mergeSubMeshes false, each source mesh stays a separate submesh. This object must
        // have a MeshFilter.
        mesh.CombineMeshes(combine, false);
        MeshCollider meshCollider = GetComponent<MeshCollider>();
        // With no MeshCollider, the existing collider is destroyed immediately before one is
        // added, so this object ends up with only the mesh collider.
        if (!meshCollider)
        {
            DestroyImmediate(GetComponent<Collider>());
            meshCollider = transform.gameObject.AddComponent<MeshCollider>();
        }
        meshCollider.sharedMesh = mesh;

        ExtendTools.SetGameObjectActive(parent, false);

    }

    void OnMouseOver()
    {
        if (wwwBundle.LoadState == LoadState.LoadIng)
        {
            // Progress is shown as a whole percentage. For example, 0.374 displays as 37.
            TipPanel.DisplayTip("加载中[" + (wwwBundle.Progress * 100).ToString("f0") + "%]");
        }
    }
    void OnMouseExit()
    {
        TipPanel.DisplayTip(false);
    }
}
