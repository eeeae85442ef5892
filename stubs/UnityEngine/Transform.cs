// Stand-in for UnityEngine.Transform: position, scale and parent (no rotation); setting parent keeps
// the world position.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		private Vector3 mLocalPosition = Vector3.zero;
		private Vector3 mLocalScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return mLocalPosition; }
			set { mLocalPosition = value; }
		}

		public Vector3 localScale
		{
			get { return mLocalScale; }
			set { mLocalScale = value; }
		}

		public Vector3 lossyScale
		{
			get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
		}

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 scale = lossyScale;
			Vector3 offset = point - position;
			return new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
		}

		public Matrix4x4 localToWorldMatrix
		{
			get { return Matrix4x4.TranslateScale(position, lossyScale); }
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Vector3 scale = lossyScale;
				Vector3 inverse = new Vector3(1f / scale.x, 1f / scale.y, 1f / scale.z);
				return Matrix4x4.TranslateScale(-Vector3.Scale(position, inverse), inverse);
			}
		}

		public Transform parent
		{
			get { return mParent; }
			set
			{
				bool wasLive = gameObject.IsLive;
				Vector3 world = position;
				if (mParent != null)
					mParent.mChildren.Remove(this);
				else if (!gameObject.mIsAsset)
					Application.sRoots.Remove(gameObject);
				mParent = value;
				if (mParent != null)
					mParent.mChildren.Add(this);
				else if (!gameObject.mIsAsset)
					Application.sRoots.Add(gameObject);
				position = world;
				if (!wasLive && gameObject.IsLive)
					GameObject.Activate(gameObject);
				else if (wasLive && !gameObject.IsLive)
					GameObject.Deactivate(gameObject);
			}
		}

		public Transform root
		{
			get { return mParent == null ? this : mParent.root; }
		}

		public int childCount
		{
			get { return mChildren.Count; }
		}

		/// <summary>
		/// An index outside 0 to childCount - 1 throws the List's ArgumentOutOfRangeException in
		/// this stub, whereas Unity throws a UnityException saying the child is out of bounds.
		/// </summary>
		public Transform GetChild(int index)
		{
			return mChildren[index];
		}

		/// <summary>
		/// Finds a child by name, or by a path of names such as "a/b".
		/// </summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.mChildren)
				{
					if (child.name == part && !child.mDestroyed)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}
	}
}
