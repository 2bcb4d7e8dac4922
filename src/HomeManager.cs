/*
 * Home scene start-up. Awake runs a resolution check, and Start shows the Home page after 0.1
 * seconds and fills HallLogicData's HeadTex array with textures loaded from the Resources "head"
 * folder.
 */
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class HomeManager : MonoBehaviour
{
    void Awake()
    {
        ScreenResolution.CheckResolution(true);
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(DisplayHomeUI());
        Texture2D[] texList = Resources.LoadAll<Texture2D>("head");
        if (texList != null)
        {
            LogModel.Log("texList：" + texList.Length);
        }
        // Indexes texList by HeadTex's length, so the folder must provide at least as many
        // textures as HeadTex has slots.
        for (int i = 0; i < HallLogicData.Instance.HeadTex.Length; i++)
        {
            HallLogicData.Instance.HeadTex[i] = texList[i];
        }
    }

    IEnumerator DisplayHomeUI()
    {
        yield return new WaitForSeconds(0.1f);
        PageManagement.DisplayPage(PageIdentify.Home, true);
        yield return null;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
