/// <summary>
/// Holds compile-time layout and timing constants, some derived from others with integer division.
/// For example, uiMarginWidth is grid / 4 * 3, which is 8 / 4 = 2 and then 2 * 3 = 6.
/// messageFontSizeHeight is 12 + 12 / 8 = 13.
/// </summary>
static class BuiConfig {
	public const int grid = 8;
	public const int uiFontSize = 36;
	public const int uiFontSizeWidth = 38;
	public const int uiFontSizeHeight = 53;
	public const int messageFontSize = 12;
	public const int messageFontSizeWidth = BuiConfig.messageFontSize;
	public const int messageFontSizeHeight = BuiConfig.messageFontSize + BuiConfig.messageFontSize / 8;
	public const int uiMarginWidth = BuiConfig.grid / 4 * 3;
	public const int uiMarginHeight = BuiConfig.grid / 2;
	public const float fadeTime = 0.1f;
	public const float cursolWait = 0.2f;
	public const float messageWait = 0.0001f;
	public const int pictureWidth = 320;
	public const int pictureHeight = 180;
}
