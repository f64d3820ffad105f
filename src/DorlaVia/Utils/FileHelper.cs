/*
 * Tests whether a file can be opened exclusively for reading. It returns the exception that
 * prevented the open, or null when the open succeeded.
 */
using System;
using System.IO;
using UnityEngine;

namespace DorlaVia.Utils
{
    public static class FileHelper
    {

        public static Exception IsFileLocked(string filepath)
        {
            FileStream fileStream = null;
            try
            {
                var fileInfo = new FileInfo(filepath);
                // FileShare.None fails with an IOException while any other handle has the file
                // open, which is how a lock shows up here.
                fileStream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (UnauthorizedAccessException e)
            {
                Debug.LogError("Unauthorized file access!");
                return e;
            }
            catch (FileNotFoundException e)
            {
                Debug.LogError("File not found! Filepath: " + filepath);
                return e;
            }
            catch (IOException e)
            {
                // FileNotFoundException is a subclass of IOException, so it must stay caught above
                // this to keep its own log line.
                return e;
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }
    
            return null;
        }
    }
}
