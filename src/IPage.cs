/*
 * Contract for a UI page: setup, identity, several Display overloads, pausing, per-frame update,
 * going back and disposal.
 */
using UnityEngine;
public interface IPage
{
	void InitPage ();
	PageIdentify GetPage ();
	void Display (bool state, Page frompage = null);

    /// <summary>
    /// A call such as Display(true) binds here rather than to the overload above, because C#
    /// prefers a candidate that needs no default arguments.
    /// </summary>
    void Display(bool state);

	void Display(bool state, Transform parent);

    void Display(Page page);

	void Pause (bool pause);
	
	void UpdatePage (float time);
	
	void BackToUpPage ();
	
	void Dispose ();
}
