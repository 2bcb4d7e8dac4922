/*
 * Passes a picture pair to the StaffItem at list index i.
 */
using UnityEngine;

public class StaffView : ScrollView<StaffInfo> {

    public void SetPicture(int i, Texture2D showPic, Texture2D header)
    {
        (AllScrollItemList[i]).GetComponent<StaffItem>().SetPicture(showPic, header);
    }
}
