using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DORRORIX
{
    class fclass
    {
        public static string APIbaseUrl = "https://wapp.example/";
        public static string EncryptString(string strString)
        {
            int len;
            int i;
            char[] chrArr;
            string tmpStr;
            len = strString.Length;
            chrArr = new Char[len];
            for (i = 0; i < len; i++)
            {
                chrArr[i] = strString[len - 1 - i];
            }
            strString = new string(chrArr);


            tmpStr = "";
            foreach (char c in strString)
            {
                tmpStr += ((char)(155 - c)).ToString();
            }
            return tmpStr;
        }
        public static string getProcessorId()
        {
            return identifier("Win32_Processor", "ProcessorId");
        }
        public static string identifier(string wmiClass, string wmiProperty)
        {
            string result = "";
            ManagementClass mc = new ManagementClass(wmiClass);
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if (result == "")
                    try
                    {
                        result = mo[wmiProperty].ToString();
                        break;
                    }
                    catch
                    {
                    }
            }
            return result;
        }

        public static string identifier(string wmiClass, string wmiProperty, string wmiMustBeTrue)
        {
            string result = "";
            ManagementClass mc = new ManagementClass(wmiClass);
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if (mo[wmiMustBeTrue].ToString() == "True")
                {
                    if (result == "")
                        try
                        {
                            result = mo[wmiProperty].ToString();
                            break;
                        }
                        catch
                        {
                        }
                }
            }
            return result;
        }
        public static string SaveDataINReg(string token)
        {
            string hkey = getProcessorId();
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\WA_SENDER\WA_SENDERConfig", true);
            key.SetValue("WA_Token", EncryptString(token));
            key.SetValue("WA_HKey", EncryptString(hkey));
            key.Close();
            return hkey;
        }
        public static void GetKey(out string WA_Token, out string WA_HKey)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\WA_SENDER\WA_SENDERConfig");
            if (key != null)
            {
                WA_Token = EncryptString((string)key.GetValue("WA_Token"));
                WA_HKey = EncryptString((string)key.GetValue("WA_HKey"));
                key.Close();
            }
            else
            {
                WA_Token = WA_HKey = "";
            }
        }
        public static void UpdateKey(string WA_Token)
        {
            Program.WA_HKey = getProcessorId();
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\WA_SENDER\WA_SENDERConfig", true);
            if (key != null)
            {
                key.SetValue("WA_Token", EncryptString(WA_Token));
                key.SetValue("WA_HKey", EncryptString(Program.WA_HKey));
                key.Close();
            }
        }
        public static void GetSetting()
        {
            getClientDetails();
        }
        public static string getData(string SenderID)
        {
            string ret = "";
            var webReq = (HttpWebRequest)WebRequest.Create(APIbaseUrl + "API/GetSMS");
            try
            {
                webReq.ContentType = "application/json";
                webReq.Method = "POST";
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
               | SecurityProtocolType.Tls11
               | SecurityProtocolType.Tls12;
                using (var sw = new StreamWriter(webReq.GetRequestStream()))
                {
                    string json = JsonConvert.SerializeObject(new { token = Program.WA_Token, sender_number = SenderID });
                    sw.Write(json);
                    sw.Close();
                }
                // Execute the query.
                using (var sr = new StreamReader(((HttpWebResponse)webReq.GetResponse()).GetResponseStream()))
                {
                    // Parse out the result.
                    ret = sr.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                ret = "ELVARO Error:" + ex.Message;
            }
            finally
            {
                webReq = null;
            }

            return ret;
        }
        public static string getBulkData(string BulkId)
        {
            string ret = "";
            var webReq = (HttpWebRequest)WebRequest.Create(APIbaseUrl + "API/GetSMS");
            try
            {
                webReq.ContentType = "application/json";
                webReq.Method = "POST";
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
               | SecurityProtocolType.Tls11
               | SecurityProtocolType.Tls12;
                using (var sw = new StreamWriter(webReq.GetRequestStream()))
                {
                    string json = JsonConvert.SerializeObject(new { token = Program.WA_Token, sender_number = BulkId });
                    sw.Write(json);
                    sw.Close();
                }
                // Execute the query.
                using (var sr = new StreamReader(((HttpWebResponse)webReq.GetResponse()).GetResponseStream()))
                {
                    // Parse out the result.
                    ret = sr.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                ret = "ELVARO Error:" + ex.Message;
            }
            finally
            {
                webReq = null;
            }

            return ret;
        }
        public static string getClientDetails()
        {
            string ret = "";
            var webReq = (HttpWebRequest)WebRequest.Create(APIbaseUrl + "API/RegisterMachine");
            try
            {
                webReq.ContentType = "application/json";
                webReq.Method = "POST";
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
               | SecurityProtocolType.Tls11
               | SecurityProtocolType.Tls12;
                using (var sw = new StreamWriter(webReq.GetRequestStream()))
                {
                    string json = JsonConvert.SerializeObject(new { token = Program.WA_Token, device_id = Program.WA_HKey });
                    sw.Write(json);
                    sw.Close();
                }
                // Execute the query.
                using (var sr = new StreamReader(((HttpWebResponse)webReq.GetResponse()).GetResponseStream()))
                {
                    // Parse out the result.
                    ret = sr.ReadToEnd();
                    RootSender root = (RootSender)JsonConvert.DeserializeObject(ret, typeof(RootSender));
                    if (root.data != null)
                    {
                        Program.WA_Channel = new string[root.data.Count];
                        for (int i = 0; i < root.data.Count; i++)
                        {
                            Program.WA_Channel[i] = root.data[i].number;
                            if (!Program.WA_AutoLogin.ContainsKey(root.data[i].number))
                            {
                                Program.WA_AutoLogin.Add(root.data[i].number, "false");
                                Program.WA_PerHourMsg.Add(root.data[i].number, 0);
                            }
                        }
                    }
                    ret = root.message;
                }
            }
            catch (Exception ex)
            {
                ret = "ELVARO ERROR:" + ex.Message;
            }
            finally
            {
                webReq = null;
            }

            return ret;
        }
        public static Task SendStatus(string Msgstatus, string Uid,string SenderId)
        {
            return Task.Run(() =>
            {
                var webReq = (HttpWebRequest)WebRequest.Create(APIbaseUrl + "API/UpdateSMSStatus");
                try
                {
                    webReq.ContentType = "application/json";
                    webReq.Method = "POST";
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                   | SecurityProtocolType.Tls11
                   | SecurityProtocolType.Tls12;
                    using (var sw = new StreamWriter(webReq.GetRequestStream()))
                    {
                        string json = JsonConvert.SerializeObject(new { token = Program.WA_Token, sms_id = Uid, sent = (Msgstatus == "success") ? true : false, status = Msgstatus });
                        sw.Write(json);
                        sw.Close();
                    }
                    using (var sr = new StreamReader(((HttpWebResponse)webReq.GetResponse()).GetResponseStream()))
                    {
                        dynamic root = JsonConvert.DeserializeObject(sr.ReadToEnd());
                        if (root.data != null)
                        {
                            Program.MsgBal = Convert.ToInt32((string)root.data);
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    webReq = null;
                }
            });
        }
        public static string DownloadFile(string FileLoc, string SenderId)
        {
            try
            {
                string fileName = "";
                string senderFolder = System.AppDomain.CurrentDomain.BaseDirectory + @"/" + SenderId;
                var words = Regex.Split(FileLoc, @"_ELVARO_");
                if (words.Length == 2)
                {
                    fileName = words[1];
                }
                else
                {
                    fileName = FileLoc;
                }
                string baseDir = Path.GetFullPath(System.AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string folderFull = Path.GetFullPath(senderFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string targetFull = Path.GetFullPath(senderFolder + "/" + fileName);
                if (!IsWithin(folderFull, baseDir, true) || !IsWithin(targetFull, folderFull, false))
                {
                    throw new UnauthorizedAccessException("Invalid file location: " + FileLoc);
                }
                if (!Directory.Exists(senderFolder))
                {
                    Directory.CreateDirectory(senderFolder);
                }
                using (WebClient webClient = new WebClient())
                    webClient.DownloadFile(APIbaseUrl + "UploadFile/" + FileLoc, senderFolder + "/" + fileName);
                return senderFolder + "/" + fileName;
            }
            catch(Exception ex)
            {
                return "ELVAROError:" + ex.Message;
            }
        }
        private static bool IsWithin(string fullPath, string folder, bool allowEqual)
        {
            if (allowEqual && string.Equals(fullPath, folder, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return fullPath.StartsWith(folder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
    }
    public class RootSender
    {
        public bool status { get; set; }
        public string code { get; set; }
        public string message { get; set; }
        public List<DatumSender> data { get; set; }
    }

    public class DatumSender
    {
        public string number_id { get; set; }
        public string number { get; set; }
    }
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            if (txtToken.Text == "")
            {
                lblmsg.Text = "Token Required";
                lblmsg.ForeColor = Color.Red;
                return;
            }
            
            fclass.GetKey(out Program.WA_Token, out Program.WA_HKey);
            if (Program.WA_Token == "")
            {
                Program.WA_HKey = fclass.SaveDataINReg(txtToken.Text);
                Program.WA_Token = txtToken.Text;
            }
            else
            {
                fclass.UpdateKey(txtToken.Text);
                Program.WA_Token = txtToken.Text;
            }
            string ret = fclass.getClientDetails();
            if (ret.Contains("ELVARO ERROR"))
            {
                lblmsg.Text = "There is some error please contact admin";
                lblmsg.ForeColor = Color.Red;
            }
            else if (ret.Contains("Success"))
            {
                lblmsg.Text = "Validate sucessfully,Now you can start application using Ctrl+S";
                lblmsg.ForeColor = Color.Green;
            }
            else
            {
                lblmsg.Text = ret;
                lblmsg.ForeColor = Color.Red;
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            fclass.GetKey(out Program.WA_Token, out Program.WA_HKey);
            txtToken.Text = Program.WA_Token;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((MDIForm)this.MdiParent).ShowHideTextBox(true);
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                ((MDIForm)this.MdiParent).ShowHideTextBox(true);
                this.Close();
            }
        }
    }
}
