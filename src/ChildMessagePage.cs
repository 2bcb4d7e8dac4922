/*
 * Collects a child's name, birthday text and sex from this form and posts them to the server. On a
 * successful reply it closes the page and asks the linked LoginPage to reload the child info.
 * Start wires three buttons: confirm validates the name and then posts, the background closes the
 * page, and the time button opens the birthday picker. SetLoginPage must be called before a
 * successful reply arrives, because the reply handler uses that page.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ChildMessagePage : Page
{
	[SerializeField]
	private Image					image_Head;
	[SerializeField]
	private InputField				inputField_Name;
	[SerializeField]
	private Toggle					toggle_Boy;
	[SerializeField]
	private Toggle					toggle_Girl;
	[SerializeField]
	private Dropdown				dropdown_Year;
	[SerializeField]
	private Dropdown				dropdown_Month;
	[SerializeField]
	private Dropdown				dropdown_Day;
	[SerializeField]
	private Button					button_Sure;
	[SerializeField]
	private Button					button_BG;
	[SerializeField]
	private Text				    text_BornTime;
	[SerializeField]
	private Button				    button_ClickTime;
	[SerializeField]
	private GameObject		        go_BornTime;

	/// <summary>
	/// Set through SetLoginPage and used only after a successful save, to refresh the child info.
	/// </summary>
	private LoginPage loginPage; 

	public override void Start()
	{
		base.Start();

		button_Sure.onClick.AddListener(EventOnClick);
		button_BG.onClick.AddListener(()=> {
			Display(false);
		});
		button_ClickTime.onClick.AddListener(EventSetTime);

	}

	private void EventSetTime()
	{
		go_BornTime.SetActive(true);
	}

	public void SetLoginPage(LoginPage lPage)
	{
		loginPage = lPage;
	}

	/// <summary>
	/// Only the name is checked; an empty name shows a one-second message and nothing is sent. The
	/// birthday is sent as whatever text_BornTime currently shows.
	/// </summary>
	private void EventOnClick()
	{
		if (string.IsNullOrEmpty(inputField_Name.text))
		{
			MessageBox.DisplaySimpleMessage("姓名不能为空", 1f);
			return;
		}

		RequestSetGetChildInfo();
	}

	private void RequestSetGetChildInfo()
	{
		WWWForm wForm = new WWWForm();

		wForm.AddField("nickName", inputField_Name.text);
		wForm.AddField("birthday", text_BornTime.text);

		string mSex = string.Empty;

		// Sex is derived from the boy toggle alone: "0" when it is on, otherwise "1", so "1" is
		// also sent if neither toggle is on.
		if (toggle_Boy.isOn)
			mSex = "0";
		else
			mSex = "1";

		wForm.AddField("sex", mSex);

		// The URL is set on the shared WwwRequest before posting; OnHandleSetChildInfo reads the
		// reply back from that same object.
		WwwRequest.SourceUrl = WebPath.SetChildrenInfo();

		WwwUpload.Post(WwwRequest, wForm, null, OnHandleSetChildInfo, true, true);
	}

	private void OnHandleSetChildInfo(WwwObject arg0)
	{
		// The server message is shown whether or not the save succeeded; only success closes the
		// page and triggers the refresh.
		if (WwwRequest.NoneError)
		{
			Debug.Log(WwwRequest.TextContent);

			var info = JsonAnalysis.FromJson<DefaultAnalysis>(WwwRequest.TextContent);

			if (info.Success() && info!=null)
			{
				MessageBox.DisplaySimpleMessage(info.Message, 1.5f);
				Display(false);

				loginPage.RequestGetChildInfo();
			}
			else
			{
				MessageBox.DisplaySimpleMessage(info.Message, 1.5f);
			}

		}
		else
		{
			// A transport failure is only logged; the user sees no message.
			Debug.Log("操作失败");
		}
	}

	private void InitDropDownOption()
	{
		for (int i = 2001; i < 2021; i++)
		{
			Dropdown.OptionData data = new Dropdown.OptionData();

			data.text = i.ToString();

			dropdown_Year.options.Add(data);
		}

		for (int i = 2; i < 13; i++)
		{
			Dropdown.OptionData data = new Dropdown.OptionData();

			data.text = i.ToString();

			dropdown_Month.options.Add(data);
		}

		for (int i = 2; i < 32; i++)
		{
			Dropdown.OptionData data = new Dropdown.OptionData();

			data.text = i.ToString();

			dropdown_Day.options.Add(data);
		}
	}
}
