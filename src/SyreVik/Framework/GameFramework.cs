/*
 * Empty MonoBehaviour base for the components GameManager creates and looks up.
 */
using UnityEngine;

namespace SyreVik.Framework
{
	public abstract class GameFramework : MonoBehaviour
	{
	}
}
