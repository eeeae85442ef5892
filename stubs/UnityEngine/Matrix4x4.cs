// Stand-in for UnityEngine.Matrix4x4: translation and scale only, as the transforms here have no rotation.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		private Vector3 mTranslation;
		private Vector3 mScale;

		internal static Matrix4x4 TranslateScale(Vector3 translation, Vector3 scale)
		{
			Matrix4x4 m = new Matrix4x4();
			m.mTranslation = translation;
			m.mScale = scale;
			return m;
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			return TranslateScale(a.MultiplyPoint(b.mTranslation), Vector3.Scale(a.mScale, b.mScale));
		}

		public Vector3 MultiplyPoint(Vector3 point)
		{
			return Vector3.Scale(mScale, point) + mTranslation;
		}
	}
}
