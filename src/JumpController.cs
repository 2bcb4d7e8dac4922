using UnityEngine;
using UnityEngine.SceneManagement;

public class JumpController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        //在跳转界面跳转到之前设置的要跳转的场景就可以了。
        SceneManager.LoadScene("Jump");
    }
}
