using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Keeps everything except the last four digits and appends the fixed suffix 0901. Parsing
        // first removes any leading zeros.
        string str = "2019-04-01";
        string tr = int.Parse(str.Replace("-", string.Empty)).ToString();
        int da = int.Parse(tr.Substring(0, tr.Length - 4) + "0901");
        Debug.Log(da);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
