// Stand-in for IAPDemoProductUI, the product row of the Unity IAP demo sample: clicking the row's Button
// (added if it has none) buys its product through the callback; its first Text shows the product.
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPDemoProductUI : MonoBehaviour
{
    public void SetProduct(Product product, Action<string> purchaseCallback)
    {
        var button = GetComponent<Button>() ?? gameObject.AddComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => purchaseCallback(product.definition.id));
        Show(product.definition.id);
    }

    public void SetPendingTime(int secondsRemaining) => Show("Pending " + secondsRemaining + "s");

    void Show(string text)
    {
        var label = GetComponentInChildren<Text>(true);
        if (label != null) label.text = text;
    }
}
