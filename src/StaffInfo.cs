/*
 * Serializable data for one staff scroll item, adding a city and two textures whose private fields
 * Unity serializes.
 */
using UnityEngine;

[System.Serializable]
public class StaffInfo : ScrollItemInfo {

	[SerializeField]
	private string city;
	[SerializeField]
	private Texture2D showPic;
	[SerializeField]
	private Texture2D header;

	public string City { get { return city; } set { city = value; } }
	public Texture2D ShowPic { get { return showPic; } set { showPic = value; } }
	public Texture2D Header { get { return header; } set { header = value; } }
}
