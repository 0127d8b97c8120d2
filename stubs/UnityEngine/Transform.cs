// Stand-in for Unity's engine: Transform and RectTransform (hierarchy, local and world placement).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> kids = new List<Transform>();
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value.normalized; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position { get => parentT is null ? lp : parentT.TransformPoint(lp); set => lp = parentT is null ? value : parentT.InverseTransformPoint(value); }
        public Quaternion rotation { get => parentT is null ? lr : parentT.rotation * lr; set => lr = (parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value).normalized; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Matrix4x4 localToWorldMatrix => parentT is null ? Matrix4x4.TRS(lp, lr, ls) : parentT.localToWorldMatrix * Matrix4x4.TRS(lp, lr, ls);

        public Vector3 TransformPoint(Vector3 p) { var t = this; for (; t is not null; t = t.parentT) p = t.lr * Vector3.Scale(t.ls, p) + t.lp; return p; }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT is not null) p = parentT.InverseTransformPoint(p);
            p = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(ls.x == 0 ? 0 : p.x / ls.x, ls.y == 0 ? 0 : p.y / ls.y, ls.z == 0 ? 0 : p.z / ls.z);
        }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/')) { t = t.kids.Find(k => !k.dead && k.go.name == part); if (t is null) return null; }
            return t;
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p is not null && p.dead) p = null;
            Vector3 wp = position, sc = lossyScale; Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            parentT?.kids.Remove(this);
            parentT = p;
            p?.kids.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                if (p is not null) { var s = p.lossyScale; ls = new Vector3(s.x == 0 ? 0 : sc.x / s.x, s.y == 0 ? 0 : sc.y / s.y, s.z == 0 ? 0 : sc.z / s.z); } else ls = sc;
            }
            if (was != go.activeInHierarchy) Engine.SyncTree(go);
        }

        public void Rotate(Vector3 eulers) => localRotation = lr * Quaternion.Euler(eulers);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}
