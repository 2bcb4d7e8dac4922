/*
 * Scroll view typed on ClassItemInfo that adds nothing to ScrollView.
 */
using UnityEngine;

public class MyClassView : ScrollView<ClassItemInfo> {

    
}
