/*
 * A food tile that shows a dish name at once and fills in its image when the download finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodItem : MonoBehaviour
{
    private WwwImage imagewww = new WwwImage();
    // Use this for initialization
    void Start()
    {
       
    }
    
    public void ChangeFoodImageAndName(string imagePath,string foodImageName)
    {
        transform.GetChildComponent<Text>("Text_food").text = foodImageName;
        imagewww.SourceUrl = imagePath;
        // The image arrives later; the callback reads the texture from imagewww, not from its
        // argument.
        WwwLoad.LoadImage(imagewww, null, authorNameWwwLoadImageEndEvent, false);
    }
    void authorNameWwwLoadImageEndEvent(WwwObject ww)
    {
        transform.GetChildComponent<RawImage>("RawImage_food").texture = imagewww.ImageContent;
    }
}
