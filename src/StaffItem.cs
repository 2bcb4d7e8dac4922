/*
 * Scroll list entry for StaffInfo: InitItem writes the name and city after the base setup, while
 * SetPicture sets the two textures separately.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaffItem : ScrollItem<StaffInfo>
{

	[SerializeField]
	private RawImage showPicImage;
	[SerializeField]
	private RawImage headerImage;
	[SerializeField]
	private Text staffName;
	[SerializeField]
	private Text city;

	public override void InitItem()
	{
		base.InitItem();
		staffName.text = ItemInfo.Name;
		city.text = ItemInfo.City;
	}

	public void SetPicture(Texture2D showPic, Texture2D header)
	{
		showPicImage.texture = showPic;
		headerImage.texture = header;
	}
}
