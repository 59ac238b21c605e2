// Stand-in for the Scripting runtime's FileSystemObject (a COM class): answers through System.IO.
namespace Scripting
{
    public interface FileSystemObject
    {
        bool FileExists(string path);
    }

    public class FileSystemObjectClass : FileSystemObject
    {
        public bool FileExists(string path)
        {
            return System.IO.File.Exists(path);
        }
    }
}
