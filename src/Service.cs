using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace SQLite加密视频文件解码
{
    /// <summary>
    /// Writes and reads Config.ini, the JSON file in the program's folder that holds the decryption key.
    /// </summary>
    public class Service
    {
        private readonly string iniPath = AppDomain.CurrentDomain.BaseDirectory + "Config.ini";

        public void buildIniFile()
        {
            // The default key is neither empty nor found elsewhere in the file, since saving replaces
            // every occurrence of the current key.
            File.WriteAllText(iniPath, "{\"key\":\"请输入密钥\"}");
        }

        public string readKey()
        {
            return (string)JObject.Parse(File.ReadAllText(iniPath))["key"];
        }
    }
}
