// Stand-in for UnityEngine.TextAsset: a text file's bytes.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public byte[] bytes { get; private set; }

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}
	}
}
