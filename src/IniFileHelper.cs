/*
 * Reads and writes values in a Windows INI file through the kernel32 private profile functions.
 * Every method without a file name argument works on the one path fixed by the constructor, while
 * the ReadSections and ReadKeys overloads that take a file name can target any file. String reads
 * fill a caller-supplied StringBuilder, and integer reads fall back to a default. Section and key
 * lists are split out of a raw UTF-16 buffer of null-separated names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace GalvaLin
{
    class IniFileHelper
    {
        //声明INI文件的写操作函数 WritePrivateProfileString()，
        //这里section是INI文件中的段落名称（INI文件中的[section]），key是段落下的索引（section下的键key），
        //val是索引名对应的值（键值value）

        [DllImport("kernel32",
         CharSet = CharSet.Unicode)]

        private static extern int WritePrivateProfileString(string section,
         string key,
         string val,
         string filePath);

        //声明INI文件的读操作函数 GetPrivateProfileString()
        //有关读INI文件的方法，参数 section 指定所查的键值对所在的节段，key 要检索项的名称，strDefault 表示检索项未找到时，
        //返回的默认值，将检索到的内容装入缓冲区retVal，size指定检索到的字符数。

        [DllImport("kernel32",
         CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section,
         string key,
         string strDefault,
         System.Text.StringBuilder retVal,
         int size,
         string filePath);

        /// <summary>
        /// This byte-buffer overload serves the name lists, because the API returns several names
        /// each ended by a null character, which a StringBuilder would cut off at the first one.
        /// </summary>
        [DllImport("kernel32",
         CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section,
         string key,
         string def,
         Byte[] retVal,
         int size,
         string filePath);

        //声明读整型INI文件的方法 GetPrivateprofileInt()
        [DllImport("Kernel32.dll",
         CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileInt(string section,
         string key,
         int nDefault,
         string filePath);

        /// <summary>
        /// Path used by every method without a file name argument; stays null when the second
        /// constructor gets null.
        /// </summary>
        private string strIniFilePath;

        public IniFileHelper()
        {
            // The default file sits in the process's current directory, which belongs to the host
            // application.
            this.strIniFilePath = System.IO.Directory.GetCurrentDirectory() + "\\test.ini";
        }

        public IniFileHelper(string strIniFilePath)
        {
            if (strIniFilePath != null)
            {
                this.strIniFilePath = strIniFilePath;
            }
        }

        /// <summary>
        /// 读取字符串形式参数值
        /// </summary>
        /// <param name="section">INI文件中的[section]</param>
        /// <param name="key">INI文件中section下的键key</param>
        /// <param name="strDefault">默认值</param>
        /// <param name="retVal">返回的StringBuilder</param>
        /// <param name="size">要检索的字符数</param>
        /// <returns>是否读取到内容</returns>
        public bool GetIniString(string section,
         string key,
         string strDefault,
         System.Text.StringBuilder retVal,
         int size)
        {
            long rst;
            rst = GetPrivateProfileString(section, key, strDefault, retVal, size,
                                strIniFilePath);
            // The API returns the number of characters copied, without the terminator, so an empty
            // value gives false, while a missing key with a non-empty default copies the default
            // and gives true.
            return (rst >= 1);
        }

        /// <summary>
        /// 读取int形式参数值
        /// </summary>
        /// <param name="section">INI文件中的[section]</param>
        /// <param name="key">INI文件中section下的键key</param>
        /// <param name="nDefault">如果通过key不能找到相应的索引，返回的默认值</param>
        public int GetIniInt(string section, string key, int nDefault)
        {
            // Returns nDefault when the key is absent.
            return GetPrivateProfileInt(section, key, nDefault, strIniFilePath);
        }

        /// <summary>
        /// 往INI文件写入字符串
        /// </summary>
        /// <param name="section">INI文件中的[section]</param>
        /// <param name="key">INI文件中section下的键key</param>
        /// <param name="val">写入的值val</param>
        public bool WriteIniString(string section,
         string key,
         string val)
        {
            long rst;
            rst = WritePrivateProfileString(section, key, val, strIniFilePath);
            // WritePrivateProfileString returns zero on failure, so any other value counts as
            // success.
            return !(rst == 0);
        }

        public bool WriteIniInt(string section, string key, int val)
        {
            return WriteIniString(section, key, val.ToString());
        }

        public List<string> ReadSections()
        {
            return ReadSections(this.strIniFilePath);
        }

        public List<string> ReadSections(string iniFilename)
        {
            List<string> result = new List<string>();
            Byte[] buf = new Byte[65536];
            // A null section asks the API for the names of all sections instead of one value.
            long len = GetPrivateProfileString(null, null, null, buf, buf.Length / 2, iniFilename);
            int j = 0;
            // len counts UTF-16 characters, so the loop walks len*2 bytes two at a time, and each
            // zero character ends a name. For the characters A B 0 C 0 with len 5, the zeros at
            // bytes 4 and 8 give AB and C. An empty or missing file gives len 0 and an empty list.
            for (int i = 0; i < len * 2; i += 2)
            {
                if (buf[i] == 0 && buf[i + 1] == 0)
                {
                    result.Add(Encoding.Unicode.GetString(buf, j, i - j));
                    j = i + 2;
                }
            }
            return result;
        }

        public List<string> ReadKeys(string SectionName)
        {
            return ReadKeys(SectionName, strIniFilePath);
        }

        public List<string> ReadKeys(string SectionName, string iniFilename)
        {
            List<string> result = new List<string>();
            Byte[] buf = new Byte[65536];
            // A section name with a null key asks for that section's key names, split the same way
            // as in ReadSections.
            long len = GetPrivateProfileString(SectionName, null, null, buf, buf.Length / 2, iniFilename);
            int j = 0;
            for (int i = 0; i < len * 2; i += 2)
            {
                if (buf[i] == 0 && buf[i + 1] == 0)
                {
                    result.Add(Encoding.Unicode.GetString(buf, j, i - j));
                    j = i + 2;
                }
            }
            return result;
        }
    }
}
