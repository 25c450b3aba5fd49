/*
 * Runs a GetRegCode window as the application's main form on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace SQLite加密视频文件解码
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new GetRegCode());
        }
    }
}
