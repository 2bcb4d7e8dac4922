/*
 * Shows one theme model's name, RefPrefabID and type string in child Text components looked up by
 * name, activating its own GameObject and keeping the model in modelinfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderDetailModelShow : MonoBehaviour {
    [SerializeField]
    EObject modelinfo;

    public void Display(EObject info)
    {
        gameObject.SetActive(true);
        modelinfo = info;
        transform.GetChildComponent<Text>("name").text = info.Name;
        transform.GetChildComponent<Text>("Num").text = info.RefPrefabID;
        transform.GetChildComponent<Text>("type").text = info.Type.ToTypeString();

    }


    void OnLoadImageEnd(WwwObject arg0)
    {
    }
}
