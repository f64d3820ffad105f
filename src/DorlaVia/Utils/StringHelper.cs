using System;
using System.Text;

namespace DorlaVia.Utils
{
  /// <summary>
  /// Useful class for string handling. It contains a StringBuilder in it, that should be used when many strings need to be
  /// concatenated (e.g. in Update method), and help alleviate the GC effects of dynamic handling of strings.
  /// </summary>
  public class StringHelper
  {
    /// <summary>
    /// Returns a globally unique string with a fixed length. Not to be used for determinism.
    /// If random feels too long, you may shorten it.
    /// </summary>
    public static string GetGloballyUniqueID(int length = 15)
    {
      // A 16-byte Guid encodes to 24 Base64 characters, two of them '=' padding, which leaves at
      // most 22.
      if (length > 22)
      {
        throw new ArgumentOutOfRangeException("Max Guid length is 22! Entered: " + length);
      }
      Guid newGuid;

      StringBuilder base64Guid = new StringBuilder(25);
      // Strip padding, slash and plus chars

      do
      {
        // Stripping '+' and '/' can leave fewer than length characters, so new Guids are drawn
        // until enough remain.
        newGuid = Guid.NewGuid();
        base64Guid.Length = 0;
        base64Guid.Append(Convert.ToBase64String(newGuid.ToByteArray()));
        base64Guid.Replace("=", string.Empty);
        base64Guid.Replace("+", string.Empty);
        base64Guid.Replace("/", string.Empty);
      } while (base64Guid.Length < length);

      return base64Guid.ToString(0, length);
    }

    /// <summary>
    /// And gain protection from Garbage Collector if we use only this one StringBuilder.
    /// </summary>
    public static StringBuilder StringBuilder = new StringBuilder(50);
  }
}
