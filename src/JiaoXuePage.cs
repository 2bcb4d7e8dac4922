using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.EventSystems;

public class JiaoXuePage : MonoBehaviour
{
    [SerializeField]
    Button Button_Back;
    // Use this for initialization
    void Start()
    {
        Button_Back.onClick.AddListener(OnClickBack);
    }

    // Update is called once per frame
    void Update()
    {


    }

    void OnClickBack()
    {
        // Back only deactivates this object. It is not destroyed, so reopening keeps its state.
        transform.gameObject.SetActive(false);
    }
}
