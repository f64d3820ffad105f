/*
 * Shared static colors, parsed from hex strings by ColorHelper.HexToColor when the class is first
 * used, and read directly by other components.
 */
using UnityEngine;

using Assets.External_Assets.Utils;

namespace Assets.Main.src.app.components
{
	public static class ColorDef
	{
		public static Color COLOR_DISABLED = ColorHelper.HexToColor("80808080");
		public static Color COLOR_DISABLED2 = ColorHelper.HexToColor("C8C8C880");
		public static Color COLOR_WHITE = ColorHelper.HexToColor("FFFFFFFF");
		public static Color COLOR_AG = ColorHelper.HexToColor("ff0000");
		public static Color COLOR_SG = ColorHelper.HexToColor("fffc00");
		public static Color COLOR_HG = ColorHelper.HexToColor("00ffff");
		public static Color COLOR_MG = ColorHelper.HexToColor("00ff00");
	}
}
