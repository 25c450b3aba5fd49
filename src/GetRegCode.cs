/*
 * Lets the user view and change the key kept in the program's Config.ini. The constructor makes
 * sure the file exists, reads the current key through Service and shows it in the text box. The
 * save button then swaps that key for the edited text by rewriting the file through a temporary
 * copy, and restarts the application on success.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using System.Net.Http;

namespace SQLite加密视频文件解码
{
    public class GetRegCode : Form
    {
        /// <summary>
        /// Key read at construction; ReplaceText searches the file for this exact text, so it must
        /// match what the file holds.
        /// </summary>
        private string nowKey = "";
        private IContainer components = null;
        private TextBox txtReg;
        private Button btnReg;

        #region 初始化

        public GetRegCode()
        {
            InitializeComponent();
            Service service = new Service();
            // The file is created before the key is read, so readKey has a file to read on first
            // run.
            buildIniFile();
            nowKey = service.readKey();
            txtReg.Text = nowKey;
        }

        private void buildIniFile()
        {
            Service service = new Service();
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Config.ini"))
            {
                service.buildIniFile();
            }
        }

        #endregion


        #region 事件里的方法

        private void SaveKey(object sender, EventArgs e)
        {
            bool saved = ReplaceText(txtReg.Text);
            if (saved)
            {
                MessageBox.Show("操作成功！请重启程序以生效");
                // Restarting makes the program read the new key from the file again.
                Application.Restart();
            }
            else
            {
                MessageBox.Show("密钥未保存成功，请检查项目配置文件是否能修改");
                System.Diagnostics.Process.Start("https://www.vendor.example/m3u8sqlite/");
                return;
            }
        }


        private bool ReplaceText(string newKey)
        {
            StreamReader sr = null;
            StreamWriter sw = null;
            try
            {
                sr = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + "Config.ini", Encoding.UTF8);
                var jsonStr = sr.ReadToEnd();
                // Every occurrence of the current key text is replaced, wherever it appears in the
                // file. An empty current key makes Replace throw, so the method returns false.
                string newJsonStr = jsonStr.Replace(nowKey, newKey);


                sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "Config.tmp", false, Encoding.UTF8);
                sw.Write(newJsonStr);
                sw.Flush();
                sw.Close();
                // Both files must be closed before Config.ini is overwritten by the copy below.
                sr.Close();

                // Content is written to Config.tmp first, so a failure while writing leaves
                // Config.ini untouched.
                File.Copy(AppDomain.CurrentDomain.BaseDirectory + "Config.tmp", AppDomain.CurrentDomain.BaseDirectory + "Config.ini", true);
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Config.tmp");
                return true;
            }
            catch
            {
                // Neither file stays open when a step fails; closing one already closed does nothing,
                // and a writer whose flush failed still releases its file before it throws again.
                if (sr != null)
                {
                    sr.Close();
                }
                if (sw != null)
                {
                    try { sw.Close(); } catch { }
                }
                return false;
            }
        }



        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The button's Click event is the only path that reaches SaveKey.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtReg = new TextBox();
            this.btnReg = new Button();
            this.SuspendLayout();
            // 
            // txtReg
            // 
            this.txtReg.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtReg.Location = new Point(100, 26);
            this.txtReg.Name = "txtReg";
            this.txtReg.Size = new Size(341, 21);
            this.txtReg.TabIndex = 0;
            this.txtReg.TextAlign = HorizontalAlignment.Center;
            // 
            // btnReg
            // 
            this.btnReg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnReg.Location = new Point(228, 72);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new Size(87, 40);
            this.btnReg.TabIndex = 1;
            this.btnReg.Text = "保存";
            this.btnReg.UseVisualStyleBackColor = true;
            this.btnReg.Click += new EventHandler(this.SaveKey);
            // 
            // GetRegCode
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(522, 124);
            this.Controls.Add(this.btnReg);
            this.Controls.Add(this.txtReg);
            this.Name = "GetRegCode";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "输入密钥";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
