/*
 * Writes, reads and deletes UTF-8 text files inside a folder, treating a missing file as empty or
 * as nothing to delete.
 */
using System.IO;
using System.Text;

/// <summary>
/// Text files in a folder: write (or append), read ("" when missing), delete.
/// </summary>
public class UtilFile
{
    public static void CreateFile(string sPath, string sName, string sText, bool bAppend = false)
    {
        // The folder is created on demand; bAppend then chooses between adding to the file and
        // replacing it.
        if (!Directory.Exists(sPath))
            Directory.CreateDirectory(sPath);
        if (bAppend)
            File.AppendAllText(Path.Combine(sPath, sName), sText, Encoding.UTF8);
        else
            File.WriteAllText(Path.Combine(sPath, sName), sText, Encoding.UTF8);
    }

    public static string ReadFile(string sPath, string sName)
    {
        string sFile = Path.Combine(sPath, sName);
        return File.Exists(sFile) ? File.ReadAllText(sFile, Encoding.UTF8) : string.Empty;
    }

    public static void DeleteFile(string sPath, string sName)
    {
        string sFile = Path.Combine(sPath, sName);
        if (File.Exists(sFile))
            File.Delete(sFile);
    }
}
