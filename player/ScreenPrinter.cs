// Prints the screen as text: the scene, each shown panel with its visible labels and sprite names,
// the boss's life bar, the scroll of a paged panel, and the board as a 4x4 grid.
using System.Text;
using UnityEngine;
using SyreVik.Framework.UI;

public static class ScreenPrinter
{
	public static string Print()
	{
		StringBuilder screen = new StringBuilder();
		// The header line names the loaded scene.
		screen.AppendLine("== " + Application.loadedLevelName + " ==");
		foreach (UIBasePanel panel in Object.FindObjectsOfType<UIBasePanel>())
		{
			screen.Append("[" + panel.name + "]");
			foreach (tk2dTextMesh label in panel.GetComponentsInChildren<tk2dTextMesh>())
				screen.Append(" \"" + label.text + "\"");
			foreach (tk2dSprite sprite in panel.GetComponentsInChildren<tk2dSprite>())
			{
				// Sprites with no name are left out.
				if (!string.IsNullOrEmpty(sprite.spriteName))
					screen.Append(" <" + sprite.spriteName + ">");
			}
			foreach (tk2dSpriteFromTexture sprite in panel.GetComponentsInChildren<tk2dSpriteFromTexture>())
			{
				if (sprite.texture != null)
					screen.Append(" <" + sprite.texture.name + ">");
			}
			screen.AppendLine();
		}
		foreach (EnemyLifeBar lifeBar in Object.FindObjectsOfType<EnemyLifeBar>())
		{
			if (lifeBar.IsActive)
				screen.AppendLine(string.Format("boss life: {0:0%}", lifeBar.CurrentRate()));
		}
		foreach (tk2dUIScrollablePage page in Object.FindObjectsOfType<tk2dUIScrollablePage>())
			screen.AppendLine(string.Format("{0}: {1:0%}", page.name, page.Value));
		AppendBoard(screen);
		return screen.ToString();
	}

	private static void AppendBoard(StringBuilder screen)
	{
		Block[] blocks = Object.FindObjectsOfType<Block>();
		// With no blocks, as on the title screen, no grid is printed.
		if (blocks.Length == 0)
			return;
		string[,] cells = new string[BoardManager.WIDTH, BoardManager.HEIGHT];
		foreach (Block block in blocks)
		{
			// Blocks with no Slot are not placed; if two blocks share a slot, the later one's
			// value shows.
			if (block.Slot != null)
				cells[block.Slot.X, block.Slot.Y] = block.Value.ToString();
		}
		// Rows run from HEIGHT-1 down to 0, so y 0 is the bottom line; each cell is padded to six
		// characters, and an empty cell shows ".".
		for (int y = BoardManager.HEIGHT - 1; y >= 0; y--)
		{
			for (int x = 0; x < BoardManager.WIDTH; x++)
				screen.Append((cells[x, y] ?? ".").PadLeft(6));
			screen.AppendLine();
		}
	}
}
