// Stand-in for the 2D Toolkit's tk2dFontData: a font asset, only passed around by WelviraFontGroup.
public class tk2dFontData : UnityEngine.Object
{
}
