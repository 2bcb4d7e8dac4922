using UnityEngine;

/// <summary>
/// Static dialog helpers with fixed results: the string dialog returns its default value, overlay
/// setup has an empty body, both overlay queries return false and the value getter returns an empty
/// string.
/// </summary>
public class WebNativeDialog {
	public WebNativeDialog() {
	}

	public static string OpenNativeStringDialog(string title, string defaultValue) {
		return defaultValue;
	}

	public static void SetUpOverlayDialog(string title, string defaultValue, string okBtnText, string cancelBtnText) {
	}

	public static bool IsOverlayDialogActive() {
		return false;
	}

	public static bool IsOverlayDialogCanceled() {
		return false;
	}

	public static string GetOverlayDialogValue() {
		return string.Empty;
	}
}
