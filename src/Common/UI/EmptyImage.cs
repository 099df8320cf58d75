/*
 * A UI Graphic that empties its mesh after the base fills it, so it takes up a rectangle but draws
 * nothing.
 */
using UnityEngine.UI;

namespace STGandDragons.Script.Common.UI
{
    public class EmptyImage : Graphic
    {
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            base.OnPopulateMesh(vh);
            vh.Clear();
        }
    }
}
