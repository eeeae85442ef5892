using System.Text;
using System.Collections.Generic;

/// <summary>
/// 	ByteReader is a quick class that will load a text file and parse it by lines, exposing that
/// 	text through "ReadLine" and "ReadDictionary" functions.
/// </summary>

public class ByteReader
{
	byte[] mBuffer;
	int mOffset= 0;

	/// <summary>
	/// 	Constructor
	/// </summary>
	public ByteReader (byte[] bytes)
	{
		mBuffer = bytes;
	}

	public ByteReader (UnityEngine.TextAsset asset)
	{
		mBuffer = asset.bytes;
	}

	
	/// <summary>
	/// 	Can we read more data?
	/// </summary>
	public bool canRead
	{
		get { return (mBuffer != null && mOffset < mBuffer.Length); }
	}

	/// <summary>
	/// 	Read an entire line of text from the source buffer
	/// </summary>
	static string ReadLine (byte[] buffer, int start, int count)
	{
		return Encoding.UTF8.GetString(buffer,start,count);
	}

	public string ReadLine ()
	{
		// Bytes below 32, including tabs and line breaks, are skipped, so leading indentation is
		// dropped and empty lines are never returned.
		int max = mBuffer.Length;

		// Skip empty characters
		while (mOffset < max && mBuffer[mOffset] < 32) ++mOffset;

		int end = mOffset;

		if (end < max)
		{
			for (; ; )
			{
				if (end < max)
				{
					int ch = mBuffer[end++];
					if (ch != '\n' && ch != '\r') continue;
				}
				else ++end;

				// The count leaves out the terminator. For "ab\n", end stops at 3 and the line is
				// 2 bytes; for "ab" at buffer end, end becomes 3, so both bytes are kept.
				string line = ReadLine(mBuffer, mOffset, end - mOffset - 1);
				mOffset = end;
				return line;
			}
		}
		else mOffset = max;
		// Null only when nothing but control bytes remain.
		return null;
	}

	/// <summary>
	/// 	Read the entire text file as a set of key/value pairs
	/// </summary>
	public Dictionary<string, string> ReadDictionary ()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		char[] separator = new char[] {'='};

		while (canRead)
		{
			string line = this.ReadLine();
			if (line == null) break;

			// Ignore comments
			if (line.StartsWith("//")) continue;

			// Split the line into key and value
			string[] split = line.Split(separator, 2, System.StringSplitOptions.RemoveEmptyEntries);

			// Lines with no '=' or with an empty key or value are skipped. Only the first '='
			// splits, so values may contain '=', and a repeated key keeps its last value.
			if (split.Length == 2)
			{
				string key	= split[0].Trim();
				// A literal backslash followed by n in the file becomes a real newline.
				string value= split[1].Trim().Replace("\\n", "\n");
				dict[key] = value;
			}
		}
		return dict;
	}
}
