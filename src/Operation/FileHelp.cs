using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace WindowsFormsApplication1.Operation {
    /// <summary>
    /// The program's folder and the writing of its files.
    /// </summary>
    public static class FileHelp {
        /// <summary>
        /// The folder in which the program keeps its files, ending with the separator. It defaults
        /// to the program's own folder.
        /// </summary>
        public static string PathBlogs = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// The creation time given to saved posts: the time the program started.
        /// </summary>
        public static long Ticks = Process.GetCurrentProcess().StartTime.Ticks;

        /// <summary>
        /// Makes the folder if it is missing.
        /// </summary>
        public static void CreatePath(string path) {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Writes text to path + fileName, making the folder. cover true overwrites the file,
        /// false appends the text.
        /// </summary>
        public static void SaveFile(string path, string fileName, string content, bool cover) {
            CreatePath(path);
            if (cover)
                File.WriteAllText(path + fileName, content, Encoding.UTF8);
            else
                File.AppendAllText(path + fileName, content, Encoding.UTF8);
        }

        /// <summary>
        /// Writes the bytes to path + fileName. Nothing is written when bytes is null.
        /// </summary>
        public static void SaveImg(string path, string fileName, byte[] bytes) {
            if (bytes == null) return;
            CreatePath(path);
            File.WriteAllBytes(path + fileName, bytes);
        }
    }
}
