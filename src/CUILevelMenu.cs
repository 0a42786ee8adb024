public class CUILevelMenu : CUIMenuBase
{
	int firstLevel, endLevel;

	internal void setUp (CUIManagerMain manager, int page)
	{
		// pages 1-3 split the levels as leaveLevel does with two menu lines: 0-7, 8-15, 16-25
		firstLevel = (page - 1) * 8;
		endLevel = page < 3 ? page * 8 : CUIManagerMain.levelCount;
		setUp (manager);
	}

	protected override BoxStyle boxStyle ()
	{
		return BoxStyle.Long;
	}

	// the box is sprite 0, then one sprite a level of the page, open or locked
	protected override void build ()
	{
		base.build ();
		for (int i = firstLevel; i < endLevel; i++) {
			addSprite (levelArea (i, manager.unlockedLevels [i]));
		}
	}

	internal void unlockLevel (int levelIndex)
	{
		modifySpriteUV (1 + levelIndex - firstLevel, levelArea (levelIndex, true));
	}

	// the page's levels in two lines above the box
	CUISpriteArea levelArea (int levelIndex, bool open)
	{
		CUISpriteInfo frame = textures [open ? "LevelOpen" : "LevelLocked"];
		int perLine = (endLevel - firstLevel + 1) / 2;
		int k = levelIndex - firstLevel;
		float x = (Common.setScreenW - perLine * frame.frameW) / 2 + k % perLine * frame.frameW;
		float y = Common.setScreenH / 2 - frame.frameH * (2 - k / perLine);
		return new CUISpriteArea (frame, x, y, frame.frameW, frame.frameH, textureSize);
	}
}
