/*
 * Shows one scene object as a row in the object list, with toggles that switch the object's
 * visibility and its collider. InitItem reads the starting state of both toggles from the scene
 * and fills the name and type labels. It then subscribes to the object's OnDataChanged event so
 * the labels follow later edits, and OnDestroy removes that subscription again. Clicking the row
 * makes the object's IEController the current selected controller, and OnSelect tints the row
 * background while it is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ObjectItem : ScrollItem<ObjectItemInfo> {
    [SerializeField]
    private Image image_Select;
    [SerializeField]
    private MyToggle toggle_Visiable;
    [SerializeField]
    private MyToggle toggle_Collider;
    [SerializeField]
    private Text Text_Type;

    public override void InitItem() {
        base.InitItem();
        // The toggles are looked up by child name at runtime, so these lookups replace whatever
        // was assigned in the Inspector.
        toggle_Visiable = ExtendTools.GetChildComponent<MyToggle>(this.transform, "Toggle_Visiable");
        toggle_Collider = ExtendTools.GetChildComponent<MyToggle>(this.transform, "Toggle_Collider");
        // With no Eobject the method returns here, so no toggle gets its starting value, the
        // labels stay unset and no change listener is added.
        if (ItemInfo.Eobject == null) {
            Debug.Log("ItemInfo is NULL.");
            return;
        }
        if (toggle_Visiable) {
            toggle_Visiable.onValueChanged.AddListener(OnVisiable);
            // The listener is added before Init, so the toggle only reflects the current active
            // state when a transform exists.
            if (ItemInfo.Eobject.ETransform) {
                toggle_Visiable.Init(ItemInfo.Eobject.ETransform.gameObject.activeInHierarchy);
            }
        }
        if (toggle_Collider) {
            toggle_Collider.onValueChanged.AddListener(OnCollider);
            // Without a transform or collider the toggle component is disabled, so OnCollider is
            // never reached for an object that has no collider.
            if (ItemInfo.Eobject.ETransform && ItemInfo.Eobject.ECollider) {
                toggle_Collider.Init(ItemInfo.Eobject.ECollider.enabled);
            } else {
                toggle_Collider.enabled = false;
            }
        }
        // When no select image is assigned, the row's own Image is used as the selection
        // highlight.
        if (!image_Select) {
            image_Select = this.GetComponent<Image>();
        }

        Text_Name.text = ItemInfo.Name;
        Text_Type.text = ItemInfo.ModelType;
        if (Text_ID) {
            Text_ID.text = ItemInfo.ID;
        }
        // UpdateData reads Name and Type from the object itself rather than from ItemInfo, because
        // only the object holds the edited values.
        ItemInfo.Eobject.OnDataChanged.AddListener(UpdateData);
    }

    void OnVisiable(bool arg0) {
        ItemInfo.Eobject.ETransform.gameObject.SetActive(arg0);
    }

    void OnCollider(bool arg0) {
        ItemInfo.Eobject.ECollider.enabled = arg0;
    }

    void UpdateData() {
        Text_Name.text = ItemInfo.Eobject.Name;
        Text_Type.text = ExtendTools.ToTypeString(ItemInfo.Eobject.Type);
    }

    public override void OnPointerClick(PointerEventData eventData) {
        base.OnPointerClick(eventData);
        // Selection only changes when the object has a transform; if it has no IEController
        // component, the current controller becomes null.
        if (ItemInfo.Eobject.ETransform) {
            SelectObjectSingleton.CurrentSelectedController = ItemInfo.Eobject.ETransform.GetComponent<IEController>();

        }
    }

    public override void OnSelect(int index) {
        base.OnSelect(index);
        // Selected rows get a reddish tint and the rest return to white; rows without an image are
        // left unchanged.
        if (Selected) {
            if (image_Select) {
                image_Select.color = new Color(1.0f, 0.5f, 0.5f, 1.0f);
            }
        } else {
            if (image_Select) {
                image_Select.color = Color.white;
            }
        }
    }

    private void OnDestroy() {
        // The null checks cover rows destroyed before InitItem ran or rows whose Eobject was null
        // and so never subscribed.
        if (ItemInfo != null) {
            if (ItemInfo.Eobject != null) {
                ItemInfo.Eobject.OnDataChanged.RemoveListener(UpdateData);
            }
        }
    }
}
