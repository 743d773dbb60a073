// Stand-in for NETLIB.NETCLASS, the maker's helper library (not served): only the members the forms call,
// written from their callers.
using System;
using System.IO;

namespace NETLIB.NETCLASS
{
    public static class NETRC
    {
        public static class _APP
        {
            /// <summary>The program's folder, without a trailing separator.</summary>
            public static string REF_PATH()
            {
                return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            }
        }

        public static class _FSO
        {
            public static class _FILE
            {
                public static bool REF_IS_EXISTS(string path)
                {
                    return File.Exists(path);
                }

                public static string REF_TEXTFILE_READALL(string path)
                {
                    return File.ReadAllText(path);
                }
            }
        }
    }

    public static class NETVC
    {
        public static class _STR
        {
            /// <summary>The text between the first start marker and the end marker after it; "" where either is missing.</summary>
            public static string VAR_TEXT_BETWEEN(string text, string start, string end)
            {
                int from = text.IndexOf(start, StringComparison.Ordinal);
                if (from < 0) return "";
                from += start.Length;
                int to = text.IndexOf(end, from, StringComparison.Ordinal);
                return to < 0 ? "" : text.Substring(from, to - from);
            }
        }
    }

    public static class C
    {
        /// <summary>The value as a number, or the default where the value is null, DBNull or empty; 0 where neither is a number.</summary>
        public static long NVALL(object value, object defaultValue)
        {
            if (value == null || value == DBNull.Value || value.ToString().Trim() == "")
                value = defaultValue;
            long number;
            return long.TryParse(Convert.ToString(value).Trim(), out number) ? number : 0;
        }
    }
}
