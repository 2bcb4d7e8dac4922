using UnityEngine;

/// <summary>
/// 页面加载
/// </summary>
public class PageLoader : MonoBehaviour
{

}
