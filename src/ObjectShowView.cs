/*
 * Scroll view that holds the object list rows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ObjectShowView : ScrollView<ObjectItemInfo> {

}
