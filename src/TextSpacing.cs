/*
 * Widens the gaps between characters of a UI text by moving each glyph after the first right by
 * _textSpacing times its glyph index. The stream uses six vertices per glyph and the stored mesh
 * uses four, so stream slots 0, 1, 2 and 4 are written back as quad corners 0 to 3.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    public float _textSpacing = 1f;
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
        {

            return;
        }
        List<UIVertex> vList = new List<UIVertex>();
        vh.GetUIVertexStream(vList);
        int count = vh.currentIndexCount;
        // Example: stream index 13 is glyph 2, slot 1, so it shifts by 2 × _textSpacing and is
        // written to vertex 9; index 16 (slot 4) goes to vertex 11.
        for (int index = 6; index < count; index++)
        {
            var vertex = vList[index];
            vertex.position += new Vector3(_textSpacing * (index / 6), 0, 0);
            vList[index] = vertex;
            if (index % 6 <= 2)
            {
                vh.SetUIVertex(vertex, index / 6 * 4 + index % 6);

            }
            if (index % 6 == 4)
            {
                vh.SetUIVertex(vertex, index / 6 * 4 + index % 6 - 1);
            }
        }
    }
}
