/*
 * Page subclass with an empty constructor and no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParentCenterPage : Page
{
    public ParentCenterPage()
    {

    }
}
