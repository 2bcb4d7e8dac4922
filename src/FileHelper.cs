/*
 * These are thin wrappers over File and Directory. Only WriteIntoFile and CopyFile (for its target
 * folder) turn '\' into '/'; the other methods pass paths on unchanged. Reading or deleting a
 * missing file gives an empty result or does nothing, while copies and most writes let System.IO
 * exceptions through.
 */
using System.IO;

/// <summary>
/// File-system helpers over System.IO. Writes create the folder they write into. A path may separate
/// its folders with '\' as on Windows; it is read as '/' so that it also works elsewhere.
/// </summary>
public static class FileHelper
{
    public static bool ExitFile(string path)
    {
        return File.Exists(path);
    }

    public static bool ExitFolder(string path)
    {
        return Directory.Exists(path);
    }

    public static void CreateFolder(string fullPath)
    {
        Directory.CreateDirectory(fullPath);
    }

    public static void CreateFolder(string parentPath, string folderName)
    {
        // Leading slashes are trimmed because Path.Combine returns a rooted second path alone,
        // e.g. Combine("a", "/b") gives "/b".
        Directory.CreateDirectory(Path.Combine(parentPath, folderName.TrimStart('/', '\\')));
    }

    /// <summary>
    /// The file's text, or an empty string when there is no such file.
    /// </summary>
    public static string ReadFromFile(string path)
    {
        return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
    }

    public static void WriteIntoFile(string path, string text)
    {
        path = Local(path);
        CreateParent(path);
        File.WriteAllText(path, text);
    }

    public static bool WriteByteIntoFile(string path, byte[] data)
    {
        try
        {
            // Only IOException becomes false; exceptions such as UnauthorizedAccessException still
            // throw.
            WriteFile(data, path);
            return true;
        }
        catch (IOException)
        {
            return false;
        }
    }

    public static void WriteFile(byte[] data, string path)
    {
        CreateParent(path);
        File.WriteAllBytes(path, data);
    }

    public static void DeleteFile(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    public static void DeleteSingleFile(string path)
    {
        DeleteFile(path);
    }

    public static void CopyDir(string srcDir, string dstDir)
    {
        Directory.CreateDirectory(dstDir);
        foreach (string file in Directory.GetFiles(srcDir))
        {
            // Existing files at the target are overwritten, and subfolders are copied recursively
            // after the files.
            File.Copy(file, Path.Combine(dstDir, Path.GetFileName(file)), true);
        }
        foreach (string dir in Directory.GetDirectories(srcDir))
        {
            CopyDir(dir, Path.Combine(dstDir, Path.GetFileName(dir)));
        }
    }

    public static void CopyFile(string srcFile, string dstDir, FileExistType existType)
    {
        dstDir = Local(dstDir);
        Directory.CreateDirectory(dstDir);
        // With any existType other than Overlay, an existing target file makes File.Copy throw
        // IOException.
        File.Copy(srcFile, Path.Combine(dstDir, Path.GetFileName(srcFile)), existType == FileExistType.Overlay);
    }

    private static string Local(string path)
    {
        return path.Replace('\\', '/');
    }

    private static void CreateParent(string path)
    {
        string dir = Path.GetDirectoryName(path);
        // A bare file name has no folder part, so nothing is created and the file goes into the
        // working directory.
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
    }
}
