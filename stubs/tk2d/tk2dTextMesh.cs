// Stand-in for the 2D Toolkit's tk2dTextMesh: a label that keeps its text; Commit has nothing to rebuild.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	// Serialized so that a prefab's text survives Instantiate.
	[SerializeField]
	private string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}

	/// <summary>
	/// The toolkit rebuilds the mesh here; a text label has nothing to rebuild.
	/// </summary>
	public void Commit()
	{
	}
}
