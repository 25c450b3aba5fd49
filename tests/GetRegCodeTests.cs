/*
 * Tests GetRegCode against Config.ini in the program's folder. Opening a window creates the file
 * when it is absent and shows the stored key in txtReg. A private ReplaceText call writes a new
 * key, or returns false and leaves the file as it was when the stored key is empty.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace SQLite加密视频文件解码
{
    public class GetRegCodeTests
    {
        private readonly string iniPath = AppDomain.CurrentDomain.BaseDirectory + "Config.ini";

        private static string ShownKey(GetRegCode window)
        {
            return window.Controls["txtReg"].Text;
        }

        // SaveKey blocks on a modal box and restarts the process, so the save step it takes is called.
        private static bool ReplaceText(GetRegCode window, string newKey)
        {
            // ReplaceText is a non-public instance method found by name, so renaming it makes
            // GetMethod return null and Invoke fail.
            MethodInfo replace = typeof(GetRegCode).GetMethod("ReplaceText", BindingFlags.NonPublic | BindingFlags.Instance);
            return (bool)replace.Invoke(window, new object[] { newKey });
        }

        [Fact]
        public void OpenCreatesConfigWhenAbsentAndShowsTheStoredKey()
        {
            // With the file deleted first, the next assertion shows that opening the window
            // created it.
            File.Delete(iniPath);
            using (GetRegCode window = new GetRegCode())
            {
                Assert.True(File.Exists(iniPath));
                Assert.NotEmpty(ShownKey(window));
                Assert.Equal(new Service().readKey(), ShownKey(window));
            }

            File.WriteAllText(iniPath, "{\"key\":\"abc-123\"}");
            using (GetRegCode window = new GetRegCode())
            {
                Assert.Equal("abc-123", ShownKey(window));
            }
            // Opening the window must not rewrite an existing file, so the exact text is compared.
            Assert.Equal("{\"key\":\"abc-123\"}", File.ReadAllText(iniPath));
        }

        [Fact]
        public void SaveWritesTheNewKeyOrLeavesConfigAsItWas()
        {
            File.Delete(iniPath);
            using (GetRegCode window = new GetRegCode())
            {
                Assert.True(ReplaceText(window, "新密钥-42"));
            }
            Assert.Equal("新密钥-42", new Service().readKey());

            // An empty stored key should make ReplaceText fail without touching the file.
            File.WriteAllText(iniPath, "{\"key\":\"\"}");
            using (GetRegCode window = new GetRegCode())
            {
                Assert.False(ReplaceText(window, "新密钥"));
            }
            Assert.Equal("{\"key\":\"\"}", File.ReadAllText(iniPath));
        }
    }
}
