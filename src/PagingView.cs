/*
 * Drives a pager UI for a PageAttribute: previous and next buttons, a jump input field, and a row
 * of toggles that acts as a sliding window of page numbers. Each navigation path updates
 * PageAttribute.PageNo and the index text, raises onValueChanged, and then moves
 * iSelectCurrentIndex, the toggle slot that shows the current page. ShowCurrentNum relabels the
 * toggles from a page number and a slot, shifting both when the window would run before page 1 or
 * past PageCount. Start registers the listeners and labels the toggles from page 1; InitPagingView
 * then supplies the data and enables the toggles.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class PagingView : Page
{
	[SerializeField]
	private Button button_UpPage;

	[SerializeField]
	private Button button_NextPage;

	[SerializeField]
	private Button button_JumpPage;

	[SerializeField]
	private Toggle[] toggleList;

	[SerializeField]
	private InputField inputField_page;

	[SerializeField]
	private Text text_Index;

	[SerializeField]
	private Text text_Total;

	/// <summary>
	/// Going back is refused when PageNo - 1 &lt;= MinValue, so with 0 the lowest reachable page is
	/// 1.
	/// </summary>
	[SerializeField]
	private int minValue;

	[SerializeField]
	private int maxValue;

	[SerializeField]
	private PageAttribute pageAttribute;

	/// <summary>
	/// Toggle slot showing the current page; next and previous wrap it within 0..3, and
	/// ShowCurrentNum may shift it.
	/// </summary>
	[SerializeField]
	private int iSelectCurrentIndex;

	[SerializeField]
	private PagingEvent onValueChanged = new PagingEvent();

	public PagingEvent OnValueChanged
	{
		get
		{
			return onValueChanged;
		}
		set
		{
			onValueChanged = value;
		}
	}

	public int MinValue
	{
		get
		{
			return minValue;
		}
		set
		{
			minValue = value;
		}
	}

	public int MaxValue
	{
		get
		{
			return maxValue;
		}
		set
		{
			maxValue = value;
		}
	}

	public PageAttribute PageAttribute
	{
		get
		{
			return pageAttribute;
		}
		set
		{
			pageAttribute = value;
		}
	}

	public override void Start()
	{
		base.Start();
		if (button_UpPage)
		{
			button_UpPage.onClick.AddListener(OnUpPageClick);
		}
		if (button_NextPage)
		{
			button_NextPage.onClick.AddListener(OnNextPageClick);
		}
		if (button_JumpPage)
		{
			button_JumpPage.onClick.AddListener(OnJumpPageClick);
		}
		if (toggleList != null)
		{
			for (int i = 0; i < toggleList.Length; i++)
			{
				toggleList[i].interactable = false;
				toggleList[i].onValueChanged.AddListener(OnClickToggle);
			}
		}
		if ((bool)inputField_page)
		{
			inputField_page.text = string.Empty;
		}
		// Slot 0 with page 1 labels the toggles 1, 2, 3, ... and turns the first toggle on.
		iSelectCurrentIndex = 0;
		ShowCurrentNum(1, iSelectCurrentIndex);
	}

	/// <summary>
	/// Replaces PageAttribute with an empty one, so PageNo and PageCount read 0 until
	/// InitPagingView runs again. Calling ShowCurrentNum before that swap is harmless: with page 1
	/// and slot 0, neither of its shifting branches reads PageCount.
	/// </summary>
	public void Reset()
	{
		if ((bool)inputField_page)
		{
			inputField_page.text = string.Empty;
		}
		iSelectCurrentIndex = 0;
		ShowCurrentNum(1, iSelectCurrentIndex);
		PageAttribute = new PageAttribute();
		for (int i = 0; i < toggleList.Length; i++)
		{
			toggleList[i].interactable = false;
		}
	}

	/// <summary>
	/// pa is a class, so later navigation changes pa.PageNo for the caller too. This method neither
	/// relabels the toggles nor moves the slot.
	/// </summary>
	public void InitPagingView(PageAttribute pa)
	{
		PageAttribute = pa;
		if ((bool)text_Index)
		{
			text_Index.text = PageAttribute.PageNo.ToString();
		}
		if ((bool)text_Total)
		{
			text_Total.text = PageAttribute.PageCount.ToString();
		}
		// Example: PageCount 2 with four toggles enables toggles 0 and 1. PageCount 1 leaves all
		// of them disabled.
		if (PageAttribute.PageCount < toggleList.Length)
		{
			for (int i = 0; i < PageAttribute.PageCount; i++)
			{
				toggleList[i].interactable = true;
			}
			if (PageAttribute.PageCount == 1)
			{
				toggleList[0].interactable = false;
			}
		}
		else
		{
			for (int j = 0; j < toggleList.Length; j++)
			{
				toggleList[j].interactable = true;
			}
		}
	}

	public void ResetPage()
	{
		iSelectCurrentIndex = 0;
		ShowCurrentNum(1, iSelectCurrentIndex);
	}

	private void OnUpPageClick()
	{
		if (PageAttribute.PageNo - 1 <= MinValue)
		{
			return;
		}
		PageAttribute pageAttribute = PageAttribute;
		int pageNo = pageAttribute.PageNo;
		pageAttribute.PageNo = pageNo - 1;
		if ((bool)text_Index)
		{
			text_Index.text = PageAttribute.PageNo.ToString();
		}
		onValueChanged.Invoke(PageAttribute.PageNo);
		if (toggleList == null || toggleList.Length == 0)
		{
			return;
		}
		// The slot is set before isOn, so when the toggle's listener runs, OnClickToggle sees that
		// toggle already at the current slot and does not shift PageNo again. Example: going from
		// page 5 to page 4 at slot 0 wraps to slot 3, with labels 1 to 4.
		int num = --iSelectCurrentIndex;
		if (num < 0)
		{
			iSelectCurrentIndex = 3;
			ShowCurrentNum(PageAttribute.PageNo, iSelectCurrentIndex);
			toggleList[iSelectCurrentIndex].isOn = true;
		}
		else if (toggleList != null && toggleList.Length > iSelectCurrentIndex)
		{
			toggleList[iSelectCurrentIndex].isOn = true;
		}
	}

	/// <summary>
	/// Does nothing on the last page; otherwise it mirrors OnUpPageClick in the other direction.
	/// </summary>
	private void OnNextPageClick()
	{
		if (PageAttribute.PageNo + 1 <= PageAttribute.PageCount)
		{
			PageAttribute pageAttribute = PageAttribute;
			int pageNo = pageAttribute.PageNo;
			pageAttribute.PageNo = pageNo + 1;
			if ((bool)text_Index)
			{
				text_Index.text = PageAttribute.PageNo.ToString();
			}
			OnValueChanged.Invoke(PageAttribute.PageNo);
			if (toggleList == null || toggleList.Length == 0)
			{
				return;
			}
			// Example: PageCount 10, going from page 4 to 5 at slot 3 gives slot 4, which wraps to
			// 0 and relabels the toggles 5 to 8.
			int num = ++iSelectCurrentIndex;
			if (num > 3)
			{
				iSelectCurrentIndex = 0;
				ShowCurrentNum(PageAttribute.PageNo, iSelectCurrentIndex);
				toggleList[iSelectCurrentIndex].isOn = true;
			}
			else if (toggleList != null && toggleList.Length > iSelectCurrentIndex)
			{
				toggleList[iSelectCurrentIndex].isOn = true;
			}
		}
	}

	/// <summary>
	/// Runs on every toggle change, on or off. It finds a toggle that is on at a slot other than
	/// the current one and moves PageNo by the slot difference. Example: slot 1 showing page 6,
	/// then clicking slot 3, gives page 8 and slot 3.
	/// </summary>
	private void OnClickToggle(bool b)
	{
		for (int i = 0; i < toggleList.Length; i++)
		{
			if (toggleList[i].isOn && i != iSelectCurrentIndex)
			{
				PageAttribute pageAttribute = PageAttribute;
				pageAttribute.PageNo += i - iSelectCurrentIndex;
				iSelectCurrentIndex = i;
				text_Index.text = PageAttribute.PageNo.ToString();
				onValueChanged.Invoke(PageAttribute.PageNo);
			}
		}
	}

	private void OnJumpPageClick()
	{
		string text = inputField_page.text;
		if (text == string.Empty)
		{
			MessageBox.DisplayBox("请输入页码");
			return;
		}
		int result = 0;
		if (!int.TryParse(text, out result))
		{
			MessageBox.DisplayBox("请正确输入页码");
		}
		else if (result >= 1 && result <= PageAttribute.PageCount)
		{
			// Sets the page, relabels the toggle window and index text from it, and raises the
			// event.
			PageAttribute.PageNo = result;
			if ((bool)text_Index)
			{
				text_Index.text = PageAttribute.PageNo.ToString();
			}
			// Slot 0 puts the target page first. ShowCurrentNum may then pull the window back, and
			// the toggle at the adjusted slot is the one turned on.
			iSelectCurrentIndex = 0;
			ShowCurrentNum(PageAttribute.PageNo, iSelectCurrentIndex);
			if (toggleList != null && toggleList.Length > iSelectCurrentIndex)
			{
				toggleList[iSelectCurrentIndex].isOn = true;
			}
			onValueChanged.Invoke(PageAttribute.PageNo);
		}
		else
		{
			MessageBox.DisplayBox("请正确输入页码");
		}
	}

	/// <summary>
	/// Sets the label of each toggle's second child to num + i, where num is the page shown in slot
	/// 0. When the window is clamped, the iSelectCurrentIndex field (not iIndex) is corrected so
	/// that the slot still points at pageNo.
	/// </summary>
	private void ShowCurrentNum(int pageNo, int iIndex = 0)
	{
		int num = pageNo - iIndex;
		if (num < 1)
		{
			// Window would start before page 1. Example: pageNo 2, slot 3 gives num -1, so the
			// slot becomes 1 and the labels read 1 to 4.
			iSelectCurrentIndex += num - 1;
			num = 1;
		}
		else if (num + 3 > pageAttribute.PageCount && num != 1)
		{
			// Window would end past the last page. Example: PageCount 10, pageNo 9, slot 0 gives
			// num 9, so the slot becomes 2 and the labels read 7 to 10.
			iSelectCurrentIndex += num + 3 - pageAttribute.PageCount;
			num = pageAttribute.PageCount - 3;
		}
		if (toggleList != null)
		{
			for (int i = 0; i < toggleList.Length; i++)
			{
				Transform transform = toggleList[i].gameObject.transform.GetChild(1);
				transform.GetComponent<Text>().text = (num + i).ToString();
			}
		}
		// Other slots are left for the caller to switch on.
		if (iSelectCurrentIndex == 0 && toggleList != null && toggleList.Length > 0)
		{
			toggleList[0].isOn = true;
		}
	}

	/// <summary>
	/// Logs the flag and switches only the previous and next buttons.
	/// </summary>
	public void EnableUI(bool interactable)
	{
		Debug.Log(interactable);
		button_NextPage.interactable = interactable;
		button_UpPage.interactable = interactable;
	}

	/// <summary>
	/// Shows or hides the whole pager object.
	/// </summary>
	public void EnablePlaneUI(bool interactable)
	{
		base.gameObject.SetActive(interactable);
	}
}
