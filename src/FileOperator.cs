/*
 * Copies a file through the Windows shell's SHFileOperation call instead of a managed copy, so the
 * shell's own progress dialog can appear for large files. Copy fills an SHFILEOPSTRUCT with the
 * copy function code and both paths, picks flags from the source file's size, and returns the
 * shell call's result code unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace GsEditor
{
    public class FileOperator
    {
        private const int FO_MOVE = 0x0001;
        private const int FO_COPY = 0x0002;
        private const int FO_DELETE = 0x0003;
        private const int FO_RENAME = 0x0004;
        private const ushort FOF_SILENT = 0x0004;
        private const ushort FOF_NOCONFIRMATION = 0x0010;
        private const ushort FOF_ALLOWUNDO = 0x0040;
        private const ushort FOF_SIMPLEPROGRESS = 0x0100;
        private const ushort FOF_NOCONFIRMMKDIR = 0x0200;

        /// <summary>
        /// Field order and Unicode strings follow the native shell structure, so fields must not be
        /// reordered; as a class it is passed by reference, and the [In, Out] marshaling lets the
        /// shell write fields such as fAnyOperationsAborted back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public uint wFunc;
            public String pFrom;
            public String pTo;
            public ushort fFlags;
            public int fAnyOperationsAborted;
            public IntPtr hNameMappings;
            public String lpszProgressTitle;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int SHFileOperation([In, Out] SHFILEOPSTRUCT str);

        /// <summary>
        /// 复制（会自动显示文件复制进度）
        /// </summary>
        /// <param name="source">源文件路径</param>
        /// <param name="destination">目标文件路径</param>
        public static int Copy(string source, string destination)
        {
            SHFILEOPSTRUCT fileop = new SHFILEOPSTRUCT();
            fileop.wFunc = FO_COPY;
            // The shell reads a list of paths ended by an empty string; marshaling adds one
            // terminator and this '\0' supplies the second.
            fileop.pFrom = source + '\0';
            fileop.pTo = destination + '\0';

            // 52428800 is 50 × 1024 × 1024 bytes; FileInfo.Length throws if source is missing or
            // is a directory.
            if (new FileInfo(source).Length <= 52428800) //文件小于50M时，不显示进度
            {
                fileop.fFlags = FOF_NOCONFIRMATION | FOF_SILENT;
            }
            else
            {
                fileop.fFlags = FOF_NOCONFIRMATION;
            }

            return SHFileOperation(fileop);
        }
    }
}
