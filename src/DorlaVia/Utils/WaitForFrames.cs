using System;
using UnityEngine;

namespace DorlaVia.Utils
{
  /// <summary>
  /// A more readable coroutine yield instruction to wait for some number of frames.
  /// </summary>
  public class WaitForFrames : CustomYieldInstruction
  {
    public WaitForFrames(int frameCount)
    {
      if (frameCount <= 0)
        throw new ArgumentOutOfRangeException("frameCount", "Cannot wait for less that 1 frame");
      _remainingFrames = frameCount;
    }

    /// <summary>
    /// Polled once per frame. Each poll decrements the count, so frameCount 3 resumes on the fourth
    /// poll.
    /// </summary>
    public override bool keepWaiting
    {
      get
      {
        if (_remainingFrames == 0)
        {
          return false;
        }
        _remainingFrames--;
        return true;
      }
    }

    private int _remainingFrames;
  }
}
