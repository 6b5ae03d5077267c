// Stand-in for the Unity engine: RectTransform (every GameObject here has one); a size centred on its position.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

        /// Bottom-left, top-left, top-right, bottom-right, in world space.
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            float x = sizeDelta.x / 2, y = sizeDelta.y / 2;
            fourCornersArray[0] = TransformPoint(new Vector3(-x, -y, 0));
            fourCornersArray[1] = TransformPoint(new Vector3(-x, y, 0));
            fourCornersArray[2] = TransformPoint(new Vector3(x, y, 0));
            fourCornersArray[3] = TransformPoint(new Vector3(x, -y, 0));
        }

        internal override void CopyLocal(Transform from)
        {
            base.CopyLocal(from);
            if (from is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }
}
