/*
 * Parses a hex colour string such as "#FF8000" or "FF800080" into a Unity Color, scaling each byte
 * into the 0–1 range.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace DorlaVia.Utils
{
    public class ColorHelper
  {
    private const float OneOver255 = 0.003921569f;

    public static UnityEngine.Color ConvertStringToColor(string hex)
    {
      hex = hex.Replace("#", string.Empty);
      byte a = byte.MaxValue;
      byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
      byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
      byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
      // Only an eight-digit string supplies alpha. Six digits keep alpha at 255, which scales to
      // an opacity of 1.
      if (hex.Length == 8)
        a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
      return new Color(OneOver255 * r, OneOver255 * g, OneOver255 * b, OneOver255 * a);
    }
  }
}
