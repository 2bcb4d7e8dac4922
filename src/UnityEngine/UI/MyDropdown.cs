/*
 * Custom dropdown built on Selectable. A click places a full-screen, translucent blocker on the
 * root canvas and, when localValue is set, instantiates a list from template with one toggle row
 * per option. Choosing a row passes that row's index through DropdownItem.onValueChanged to
 * OnItemChanged, which stores value, updates the caption, raises onValueChanged and closes the
 * list. Hide destroys both the blocker and the list, and clicking the blocker calls Hide. A value
 * of -1 means nothing is chosen and shows defaultOption's text. Option edits rebuild the list
 * immediately if it is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[AddComponentMenu("UI/DropDown", 80)]
	public class MyDropdown : Selectable, IEventSystemHandler, IPointerClickHandler, ISubmitHandler, ICancelHandler
	{
		[Serializable]
		public class DropdownEvent : UnityEvent<int>
		{
		}

		[Serializable]
		public class OptionData
		{
			public string text;

			public Sprite image;

			public OptionData()
			{
			}

			public OptionData(Sprite image)
			{
				this.image = image;
			}

			public OptionData(string text)
			{
				this.text = text;
			}

			public OptionData(string text, Sprite image)
			{
				this.text = text;
				this.image = image;
			}
		}

		[Serializable]
		public class OptionDataList
		{
			public List<OptionData> options;
		}

		/// <summary>
		/// Per-row component: when its toggle switches on, it raises onValueChanged with its row
		/// index num. Switching off is ignored.
		/// </summary>
		protected internal class DropdownItem : MonoBehaviour, IEventSystemHandler, IPointerEnterHandler, ICancelHandler, IPointerClickHandler
		{
			public Image image;

			public RectTransform rectTransform;

			public Text text;

			public Toggle toggle;

			public int num;

			public DropdownEvent onValueChanged;

			public virtual void OnCancel(BaseEventData eventData)
			{
			}

			public virtual void OnValueChange(bool state)
			{
				if (state)
				{
					onValueChanged.Invoke(num);
				}
			}

			public virtual void OnPointerClick(PointerEventData eventData)
			{
			}

			public virtual void OnPointerEnter(PointerEventData eventData)
			{
			}
		}

		public RectTransform template;

		public Text captionText;

		public Image captionImage;

		public Text itemText;

		public Image itemImage;

		public int value;

		/// <summary>
		/// When false, Show creates only the blocker and no list.
		/// </summary>
		public bool localValue;

		public OptionData defaultOption;

		public List<OptionData> options;

		public DropdownEvent onValueChanged;

		/// <summary>
		/// Non-null while the dropdown is open; Show checks it so the dropdown does not open twice.
		/// </summary>
		private GameObject blockerTemp;

		/// <summary>
		/// Live list instance; option edits rebuild it only while it exists.
		/// </summary>
		private GameObject dropDownList;

		public UnityEvent onClick;

		protected MyDropdown()
		{
		}

		protected override void Awake()
		{
			// The template stays hidden; only its clones are shown.
			template.gameObject.SetActive(false);
			// The caption starts with the first option's text whatever value holds.
			if (options.Count > 0)
			{
				captionText.text = options[0].text;
			}
		}

		/// <summary>
		/// Anchors 0..1 with a zero size delta stretch the blocker over the whole root canvas. Its
		/// own override-sorted Canvas at order 2999 with a GraphicRaycaster draws it above
		/// lower-ordered canvases and lets it catch clicks, and its Button closes the dropdown.
		/// </summary>
		protected virtual GameObject CreateBlocker(Canvas rootCanvas)
		{
			GameObject gameObject = new GameObject("Blocker", typeof(RectTransform));
			RectTransform component = gameObject.GetComponent<RectTransform>();
			component.SetParent(rootCanvas.transform);
			component.localRotation = new Quaternion(0f, 0f, 0f, 1f);
			component.localPosition = new Vector3(0f, 0f, 0f);
			component.localScale = new Vector3(1f, 1f, 1f);
			component.anchorMin = new Vector2(0f, 0f);
			component.anchorMax = new Vector2(1f, 1f);
			component.anchoredPosition = new Vector2(0f, 0f);
			component.sizeDelta = new Vector2(0f, 0f);
			component.pivot = new Vector2(0.5f, 0.5f);
			Canvas canvas = gameObject.AddComponent<Canvas>();
			gameObject.AddComponent<GraphicRaycaster>();
			gameObject.AddComponent<CanvasRenderer>();
			Image image = gameObject.AddComponent<Image>();
			Button button = gameObject.AddComponent<Button>();
			canvas.overrideSorting = true;
			canvas.sortingOrder = 2999;
			image.color = new Color(0f, 0f, 0f, 0.2f);
			button.onClick.AddListener(Hide);
			return gameObject;
		}

		/// <summary>
		/// Clones the template under the dropdown, then clones the row that holds itemText once per
		/// option into the clone's ScrollRect content. The prototype row itself stays hidden, and
		/// each row's minimum height equals the dropdown's own height.
		/// </summary>
		protected virtual GameObject CreateDropdownList(GameObject template)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(template);
			gameObject.name = "DropDownList";
			gameObject.transform.SetParent(base.transform);
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
			RectTransform component = gameObject.GetComponent<RectTransform>();
			component.anchoredPosition = new Vector2(0f, 0f);
			component.localScale = Vector3.one;
			ScrollRect component2 = gameObject.GetComponent<ScrollRect>();
			GameObject gameObject2 = itemText.transform.parent.gameObject;
			DropdownItem dropdownItem = gameObject2.GetComponent<DropdownItem>();
			if (dropdownItem == null)
			{
				// Added if missing so that every cloned row carries a DropdownItem.
				dropdownItem = gameObject2.AddComponent<DropdownItem>();
			}
			LayoutElement component3 = dropdownItem.GetComponent<LayoutElement>();
			component3.minHeight = GetComponent<RectTransform>().sizeDelta.y;
			dropdownItem.text = itemText;
			gameObject2.SetActive(false);
			// With no options, a single disabled placeholder row with num -1 is shown, with no
			// listeners attached.
			if (options.Count == 0)
			{
				GameObject gameObject3 = UnityEngine.Object.Instantiate(gameObject2);
				gameObject3.name = "ItemNone";
				gameObject3.transform.SetParent(component2.content.transform);
				DropdownItem component4 = gameObject3.GetComponent<DropdownItem>();
				component4.num = -1;
				component4.rectTransform = gameObject3.GetComponent<RectTransform>();
				component4.rectTransform.localScale = Vector3.one;
				component4.toggle = component4.GetComponent<Toggle>();
				component4.toggle.isOn = false;
				component4.text.text = "无选项";
				component4.toggle.interactable = false;
				gameObject3.SetActive(true);
			}
			else
			{
				for (int i = 0; i < options.Count; i++)
				{
					GameObject gameObject4 = UnityEngine.Object.Instantiate(gameObject2);
					gameObject4.name = "Item " + i + ":" + options[i].text;
					gameObject4.transform.SetParent(component2.content.transform);
					DropdownItem component5 = gameObject4.GetComponent<DropdownItem>();
					component5.num = i;
					component5.rectTransform = gameObject4.GetComponent<RectTransform>();
					component5.rectTransform.localScale = Vector3.one;
					component5.toggle = component5.GetComponent<Toggle>();
					// isOn is set before any listener is added, so preselecting the row for value
					// does not fire OnItemChanged.
					if (i == value)
					{
						component5.toggle.isOn = true;
					}
					else
					{
						component5.toggle.isOn = false;
					}
					component5.text.text = options[i].text;
					// Rows share the list's ToggleGroup, so switching one row on switches the
					// previous one off.
					component5.toggle.group = gameObject.GetComponent<ToggleGroup>();
					component5.toggle.onValueChanged.AddListener(component5.OnValueChange);
					component5.onValueChanged.AddListener(OnItemChanged);
					gameObject4.SetActive(true);
				}
			}
			if (options.Count == 0)
			{
				// Height for one row plus padding; for example, a 30-unit row gives 35.
				component.sizeDelta = new Vector2(0f, 1f * (component3.minHeight + 1f) + 4f);
				component2.verticalScrollbar.gameObject.SetActive(false);
			}
			else if (options.Count > 0 && options.Count < 6)
			{
				// Example: a 30-unit row with 3 options gives 3 * 31 + 4 = 97, with no scrollbar.
				component.sizeDelta = new Vector2(0f, (float)options.Count * (component3.minHeight + 1f) + 4f);
				component2.verticalScrollbar.gameObject.SetActive(false);
			}
			else
			{
				// Six or more options cap the height at six rows plus 10 (190 for a 30-unit row)
				// and show the scrollbar.
				component.sizeDelta = new Vector2(0f, component3.minHeight * 6f + 10f);
				component2.verticalScrollbar.gameObject.SetActive(true);
			}
			gameObject.SetActive(true);
			return gameObject;
		}

		protected virtual DropdownItem CreateItem(DropdownItem itemTemplate)
		{
			return null;
		}

		protected virtual void DestroyBlocker(GameObject blocker)
		{
			if (blocker != null)
			{
				UnityEngine.Object.Destroy(blocker.gameObject);
			}
		}

		protected virtual void DestroyDropdownList(GameObject dropdownList)
		{
			if (dropdownList != null)
			{
				UnityEngine.Object.Destroy(dropdownList.gameObject);
			}
		}

		protected virtual void DestroyItem(DropdownItem item)
		{
		}

		/// <summary>
		/// Both destroy helpers ignore null, so Hide does nothing when the dropdown is closed.
		/// Show's blockerTemp check relies on Unity reporting destroyed objects as null once
		/// destruction completes.
		/// </summary>
		public void Hide()
		{
			DestroyBlocker(blockerTemp);
			DestroyDropdownList(dropDownList);
		}

		public virtual void OnCancel(BaseEventData eventData)
		{
		}

		/// <summary>
		/// Show does nothing if the dropdown is already open; onClick is raised either way.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			Show();
			onClick.Invoke();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
		}

		/// <summary>
		/// Ids at or past options.Count are ignored. A negative id reaches OnItemChanged and clears
		/// the choice; for example, SetValue(-5) gives value -1 and the default caption.
		/// </summary>
		public void SetValue(int id)
		{
			if (id >= options.Count)
			{
				return;
			}
			OnItemChanged(id);
		}

		/// <summary>
		/// Raises onValueChanged even when the id matches the current value, then closes the list.
		/// </summary>
		protected void OnItemChanged(int id)
		{
			if (id < 0)
			{
				value = -1;
				captionText.text = defaultOption.text;
			}
			else
			{
				value = id;
				captionText.text = options[value].text;
			}
			onValueChanged.Invoke(value);
			Hide();
		}

		public void Show()
		{
			if (!(blockerTemp != null))
			{
				blockerTemp = CreateBlocker(GetParent(base.transform));
				if (localValue)
				{
					dropDownList = CreateDropdownList(template.gameObject);
				}
			}
		}

		/// <summary>
		/// Starts from the parent and returns the first root Canvas among the ancestors, or null if
		/// there is none.
		/// </summary>
		private Canvas GetParent(Transform dropdown)
		{
			Transform parent = dropdown.parent;
			while (parent != null)
			{
				Canvas component = parent.GetComponent<Canvas>();
				if (component != null && component.isRootCanvas)
				{
					return component;
				}
				parent = parent.parent;
			}
			return null;
		}

		/// <summary>
		/// Returns an empty string for -1 or for any value outside the current options.
		/// </summary>
		public string GetCurrentContent()
		{
			if (value >= 0 && value < options.Count)
			{
				return options[value].text;
			}
			return string.Empty;
		}

		/// <summary>
		/// Copies the entries into the existing list; rebuilds only if the list is currently open.
		/// </summary>
		public void SetOptionsData(List<OptionData> optionlist)
		{
			// The caller's OptionData objects are shared, not copied. value is left unchanged; if
			// it now falls outside the new list, GetCurrentContent's range check returns empty.
			options.Clear();
			for (int i = 0; i < optionlist.Count; i++)
			{
				options.Add(optionlist[i]);
			}
			if (dropDownList != null)
			{
				DestroyDropdownList(dropDownList);
				dropDownList = CreateDropdownList(template.gameObject);
			}
		}

		/// <summary>
		/// Appends the option; an open list is rebuilt so the new row appears.
		/// </summary>
		public void AddOptionData(OptionData option)
		{
			options.Add(option);
			if (dropDownList != null)
			{
				DestroyDropdownList(dropDownList);
				dropDownList = CreateDropdownList(template.gameObject);
			}
		}
	}
}
