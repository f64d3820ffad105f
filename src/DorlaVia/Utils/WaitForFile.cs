/*
 * A yield instruction that keeps a coroutine suspended while FileHelper.IsFileLocked reports an
 * I/O failure for the file, until a timeout measured in unscaled seconds.
 */
using System;
using UnityEngine;

namespace DorlaVia.Utils
{
  /// <summary>
  /// Coroutine which waits for a file to be unlocked. 
  /// </summary>
  public class WaitForFile : CustomYieldInstruction
  {
    public WaitForFile(string filePath, float timeout = 5.0f)
    {
      this._filePath = filePath;
      // Unscaled time keeps the deadline running even when Time.timeScale is zero.
      this._timeoutTimestamp = Time.unscaledTime + timeout;
    }

    public override bool keepWaiting
    {
      get
      {
        Exception exception = FileHelper.IsFileLocked(_filePath);
        // An access denial ends the wait at once. A missing file is an IOException, so it keeps
        // waiting until the timeout.
        if (exception is UnauthorizedAccessException)
          return false;
        if (exception == null)
          return false;
        if (Time.unscaledTime > _timeoutTimestamp)
        {
          Debug.LogErrorFormat("Waiting for file {0} timed out, exception: {1}", _filePath, exception);
          return false;
        }
        return true;
      }
    }

    private float _timeoutTimestamp;
    private string _filePath;
  }
}
