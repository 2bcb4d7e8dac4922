using UnityEngine.UI;

/// <summary>
/// The filled shape of a radar chart, drawn through the chart's score markers. The report pages
/// move the markers, then switch the shape off and on so that it is drawn again through them.
/// </summary>
public class UIDrawMesh : MaskableGraphic
{
}
