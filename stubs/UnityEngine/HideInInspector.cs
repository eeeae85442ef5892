// Stand-in for UnityEngine.HideInInspector: an editor hint, without effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
