/*
 * A set-meal tile that sets its description text at once and loads its picture into a RawImage
 * when the download finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class FoodSuitItem : MonoBehaviour {
    public string suitNam;
    public string classify;
    public Image suitImage;
    public string suitPrice;
    public string suitDescribe;
    private WwwImage imagewww = new WwwImage();
    void Start () {
    }
	public void ChangeSuitImage(string imagePath)
    {
        imagewww.SourceUrl = imagePath;
        WwwLoad.LoadImage(imagewww, null, imgWwwLoadImageEndEvent, false);
    }
    void imgWwwLoadImageEndEvent(WwwObject ww)
    {
        transform.GetChildComponent<RawImage>("RawImage_FoodSuit").texture = imagewww.ImageContent;
    }
    public void ChangeDescribe(string  describe)
    {
        // Turns the literal four characters backslash, r, backslash, n into a real line break, so
        // text stored as rice\r\nsoup shows on two lines.
        string str = describe.Replace("\\r\\n", "\n");
        transform.GetChildComponent<Text>("Text_DescribeSuit").text = str;
    }
}
