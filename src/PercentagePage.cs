/*
 * Edits two groups of whole-number percentages through input fields, eight in the first group and
 * seven in the second. Each group is serialized into a static JSON string that other code can
 * read. Start sets every field to "0", and then Ptart overwrites the fields from saved JSON in
 * Init3DStage.percnt when any exists. Both buttons are then wired to GetJsonString. GetJsonString
 * fills blank fields with "0", parses each to int, pairs it with a fixed code, and writes the two
 * arrays to psychologicalRate and attentionRate.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using LitJson;
public class PercentagePage : Page
{
    // 右下角高级按钮
    [SerializeField]
    public Button Y_button;

    /// <summary>
    /// It is public, so Unity serializes it without the attribute; it triggers the same
    /// serialization as Y_button.
    /// </summary>
    public Button Y_button2;

    /// <summary>
    /// This field and the seven after it form the first group, which becomes psychologicalRate
    /// under the codes C, I, L, M, O, T, CZ and QX.
    /// </summary>
    [SerializeField]
    private InputField inputFieldJSLPer;

    [SerializeField]
    private InputField inputFieldXXLPer;

    [SerializeField]
    private InputField inputFieldYYLPer;

    [SerializeField]
    private InputField inputFieldJYLPer;

    [SerializeField]
    private InputField inputFieldGCLPer;

    [SerializeField]
    private InputField inputFieldSWLPer;

    [SerializeField]
    private InputField inputFieldCZJNPer;

    [SerializeField]
    private InputField inputFieldQXZLPer;

    /// <summary>
    /// This field and percentageOne to percentageSix form the second group, which becomes
    /// attentionRate.
    /// </summary>
    [SerializeField]
    private InputField percentage;

    [SerializeField]
    private InputField percentageOne;

    [SerializeField]
    private InputField percentageTwo;

    [SerializeField]
    private InputField percentageThree;

    [SerializeField]
    private InputField percentageFour;

    [SerializeField]
    private InputField percentageFive;

    [SerializeField]
    private InputField percentageSix;

    /// <summary>
    /// Null until GetJsonString first runs; being static, it holds whatever the most recent call
    /// from any instance wrote.
    /// </summary>
    public static string psychologicalRate;
    public static string attentionRate;
    public override void Start()
    {
        base.Start();
        inputFieldJSLPer.text = "0";
        inputFieldXXLPer.text = "0";
        inputFieldYYLPer.text = "0";
        inputFieldJYLPer.text = "0";
        inputFieldGCLPer.text = "0";
        inputFieldSWLPer.text = "0";
        inputFieldCZJNPer.text = "0";
        inputFieldQXZLPer.text = "0";

        percentage.text = "0";
        percentageOne.text = "0";
        percentageTwo.text = "0";
        percentageThree.text = "0";
        percentageFour.text = "0";
        percentageFive.text = "0";
        percentageSix.text = "0";
        // Must run after the zeroing above so that saved values win over the defaults.
        Ptart();
        // Listeners are added only after the fields hold their starting values.
        Y_button.onClick.AddListener(GetJsonString);
        Y_button2.onClick.AddListener(GetJsonString);
    }
    /// <summary>
    /// Empty fields are replaced with "0" both in the field and in the output. Text that is not an
    /// integer makes int.Parse throw. If that happens in the second group, psychologicalRate has
    /// already been updated but attentionRate keeps its previous value.
    /// </summary>
    public void GetJsonString()
    {
        #region 数据
        if (string.IsNullOrEmpty(inputFieldJSLPer.text))
        {
            inputFieldJSLPer.text = "0";
        }
        if (string.IsNullOrEmpty(inputFieldXXLPer.text))
        {
            inputFieldXXLPer.text = "0";
        }
        if (string.IsNullOrEmpty(inputFieldYYLPer.text))
        {
            inputFieldYYLPer.text = "0";
        }
        if (string.IsNullOrEmpty(inputFieldJYLPer.text))
        {
            inputFieldJYLPer.text = "0";
        }
        if (string.IsNullOrEmpty(inputFieldGCLPer.text))
        {
            inputFieldGCLPer.text = "0";
        }
        if (string.IsNullOrEmpty(inputFieldSWLPer.text))
        {
            inputFieldSWLPer.text = "0";
        }
        if (string.IsNullOrEmpty(inputFieldCZJNPer.text))
        {
            inputFieldCZJNPer.text = "0";
        }
        if (string.IsNullOrEmpty(inputFieldQXZLPer.text))
        {
            inputFieldQXZLPer.text = "0";
        }
        // Each field maps to a fixed code in array order; for example, "25" in inputFieldJSLPer
        // becomes {"name":"C","per":25}.
        ReqData re1 = new ReqData("C", int.Parse(inputFieldJSLPer.text));
        ReqData re2 = new ReqData("I", int.Parse(inputFieldXXLPer.text));
        ReqData re3 = new ReqData("L", int.Parse(inputFieldYYLPer.text));
        ReqData re4 = new ReqData("M", int.Parse(inputFieldJYLPer.text));
        ReqData re5 = new ReqData("O", int.Parse(inputFieldGCLPer.text));
        ReqData re6 = new ReqData("T", int.Parse(inputFieldSWLPer.text));
        ReqData re7 = new ReqData("CZ", int.Parse(inputFieldCZJNPer.text));
        ReqData re8 = new ReqData("QX", int.Parse(inputFieldQXZLPer.text));
        ReqData[] reqArr = new ReqData[] { re1, re2, re3, re4, re5, re6,re7, re8 };
        // LitJson writes the public fields of each ReqData, giving a JSON array of eight name/per
        // objects.
        psychologicalRate = JsonMapper.ToJson(reqArr);
        Debug.Log(psychologicalRate);
        if (string.IsNullOrEmpty(percentage.text))
        {
            percentage.text = "0";
        }
        if (string.IsNullOrEmpty(percentageOne.text))
        {
            percentageOne.text = "0";
        }
        if (string.IsNullOrEmpty(percentageTwo.text))
        {
            percentageTwo.text = "0";
        }
        if (string.IsNullOrEmpty(percentageThree.text))
        {
            percentageThree.text = "0";
        }
        if (string.IsNullOrEmpty(percentageFour.text))
        {
            percentageFour.text = "0";
        }
        if (string.IsNullOrEmpty(percentageFive.text))
        {
            percentageFive.text = "0";
        }
        if (string.IsNullOrEmpty(percentageSix.text))
        {
            percentageSix.text = "0";
        }
        // The second group's seven codes follow the same pattern, in the order percentage, then
        // percentageOne through percentageSix.
        ReqData re9 = new ReqData("ZYWDX", int.Parse(percentage.text));
        ReqData re10 = new ReqData("ZYGD", int.Parse(percentageOne.text));
        ReqData re11 = new ReqData("ZYZY", int.Parse(percentageTwo.text));
        ReqData re12 = new ReqData("ZYFP", int.Parse(percentageThree.text));
        ReqData re13 = new ReqData("JZX", int.Parse(percentageFour.text));
        ReqData re14 = new ReqData("YYZY", int.Parse(percentageFive.text));
        ReqData re15 = new ReqData("ZYXZX", int.Parse(percentageSix.text));
        ReqData[] reqArr2 = new ReqData[] { re9, re10, re11, re12, re13, re14, re15 };
        attentionRate = JsonMapper.ToJson(reqArr2);
        Debug.Log(attentionRate);
        #endregion
    }

    /// <summary>
    /// Loads previously saved percentages into the fields. Without saved data, the fields keep the
    /// "0" values set in Start.
    /// </summary>
    public void Ptart()
    {
        if (Init3DStage.percnt == null || string.IsNullOrEmpty(Init3DStage.percnt))
        {
            Debug.Log("现在为新建关卡模式！");
        }
        else
        {
            string percentJson_zhengwen = Init3DStage.percnt;
           
            // Turns each escaped quote \" back into a plain quote, undoing one level of string
            // escaping on the stored JSON.
            percentJson_zhengwen = percentJson_zhengwen.Replace("\\\"", "\"");

            // When the text is longer than two characters and begins with a quote, both ends are
            // trimmed; for example, "{"code":…}" wrapped in quotes becomes {"code":…}.
            if (percentJson_zhengwen.Length > 2)
            {
                if (percentJson_zhengwen[0] == '"')
                {
                    // Drops the leading quote; the next line drops the final character without
                    // checking what it is.
                    percentJson_zhengwen = percentJson_zhengwen.Substring(1, percentJson_zhengwen.Length - 1);
                    percentJson_zhengwen = percentJson_zhengwen.Substring(0, percentJson_zhengwen.Length - 1);
                }
            }

            // LitJson matches keys to field names, so the saved JSON must be an object with a data
            // member whose keys match the names in nei.
            wai savedPercentages = JsonMapper.ToObject<wai>(percentJson_zhengwen);
            inputFieldJSLPer.text = savedPercentages.data.inputFieldJSLPer.ToString();
            inputFieldXXLPer.text = savedPercentages.data.inputFieldXXLPer.ToString();
            inputFieldYYLPer.text = savedPercentages.data.inputFieldYYLPer.ToString();
            inputFieldJYLPer.text = savedPercentages.data.inputFieldJYLPer.ToString();
            inputFieldGCLPer.text = savedPercentages.data.inputFieldGCLPer.ToString();
            inputFieldSWLPer.text = savedPercentages.data.inputFieldSWLPer.ToString();
            inputFieldCZJNPer.text = savedPercentages.data.inputFieldCZJNPer.ToString();
            inputFieldQXZLPer.text = savedPercentages.data.inputFieldQXZLPer.ToString();
            percentage.text = savedPercentages.data.percentage.ToString();
            percentageOne.text = savedPercentages.data.percentageOne.ToString();
            percentageTwo.text = savedPercentages.data.percentageTwo.ToString();
            percentageThree.text = savedPercentages.data.percentageThree.ToString();
            percentageFour.text = savedPercentages.data.percentageFour.ToString();
            percentageFive.text = savedPercentages.data.percentageFive.ToString();
            percentageSix.text = savedPercentages.data.percentageSix.ToString();
            Debug.Log(inputFieldJSLPer.text + "," + inputFieldXXLPer.text + "," + inputFieldYYLPer.text + "," + inputFieldJYLPer.text + "," + inputFieldGCLPer.text + "," + inputFieldSWLPer.text + "," + inputFieldCZJNPer.text + "," + inputFieldQXZLPer.text);
            Debug.Log(percentage.text + "," + percentageOne.text + "," + percentageTwo.text + "," + percentageThree.text + "," + percentageFour.text + "," + percentageFive.text + "," + percentageSix.text);
            Debug.Log("现在为修改关卡模式！");
        }
    }
    /// <summary>
    /// One name/per pair of the output array; the name is the short code and per is the parsed
    /// field value.
    /// </summary>
    public class ReqData
    {
        public string name;
        public int per;
        public ReqData(string name,int per)
        {
            this.name = name;
            this.per = per;
        }
    }
    /// <summary>
    /// Envelope for the saved JSON, with a code string and a data object holding the values.
    /// </summary>
    public class wai
    {
        public string code;
        public nei data;
    }
    /// <summary>
    /// Flat record with one int per input field, named exactly like those fields so that Ptart can
    /// copy each value back by name.
    /// </summary>
    public class nei
    {
        public int cantest;
        public int inputFieldJSLPer;
        public int inputFieldXXLPer ;
        public int inputFieldYYLPer;
         public int inputFieldJYLPer;
         public int inputFieldGCLPer;
         public int inputFieldSWLPer;
        public int inputFieldCZJNPer;
        public int inputFieldQXZLPer;
        public int percentage;
        public int percentageOne;
        public int percentageTwo;
        public int percentageThree;
        public int percentageFour;
        public int percentageFive;
        public int percentageSix;
    }
}
