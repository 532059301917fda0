// Stand-in for the Unity 4.6 engine: Transform (local values, world values through the parents)
// and RectTransform (the UI's anchors and size).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		[NonSerialized] internal Transform par;
		[NonSerialized] internal List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => par == null ? lp : par.TransformPoint(lp);
			set => lp = par == null ? value : par.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => par == null ? lr : par.rotation * lr;
			set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value;
		}
		/// <summary>
		/// Internal here, where Unity's lossyScale is public; it multiplies the scales axis by axis
		/// and ignores the parents' rotations.
		/// </summary>
		internal Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);

		Vector3 TransformPoint(Vector3 p)
		{
			Vector3 r = lp + lr * Vector3.Scale(ls, p);
			return par == null ? r : par.TransformPoint(r);
		}
		Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 r = Quaternion.Inverse(lr) * ((par == null ? p : par.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(r.x, ls.x), Div(r.y, ls.y), Div(r.z, ls.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get => par;
			set
			{
				if ((object)value == par) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				par?.kids.Remove(this);
				par = value;
				value?.kids.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				Host.Sync(gameObject);
			}
		}

		// Along the object's own axes (Unity's default, Space.Self).
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Rotate(float xAngle, float yAngle, float zAngle) => lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle);
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition, sizeDelta = new Vector2(100, 100);
		/// <summary>
		/// Always centred and sized by sizeDelta alone, as if the pivot were the middle and the
		/// anchors met; Unity's rect also uses the pivot and anchor spread.
		/// </summary>
		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
	}
}
