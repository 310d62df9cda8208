/*
 * Tests of Form1 as MDIForm opens it. Each test gets a new MDIForm, no saved registry values, and
 * fclass aimed at a port nothing listens on. Open, Find and Submit are shared with ApiTests. The
 * tests cover the saved token, the empty-token message, the encrypted registry values and the
 * registry helpers of fclass.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The tests share Program's fields, the registry key and the forms' display: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DORRORIX.Tests
{
    // Form1 hosted by MDIForm, as the program starts them.
    public class Form1Tests : IDisposable
    {
        internal const string ConfigKey = @"SOFTWARE\WA_SENDER\WA_SENDERConfig";
        /// <summary>
        /// Built per test. Its Load, and so Form1, runs only when Open shows it.
        /// </summary>
        private readonly MDIForm mdi = new MDIForm();

        public Form1Tests()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\WA_SENDER", false);
            // A local port that nothing listens on: the service cannot be reached.
            fclass.APIbaseUrl = "http://localhost:1/";
        }

        public void Dispose()
        {
            mdi.Dispose();
        }

        internal Form1 Open()
        {
            mdi.Show();
            // Single throws unless Load opened exactly one child.
            return (Form1)mdi.MdiChildren.Single();
        }

        internal static T Find<T>(Control form, string name) where T : Control
        {
            // Searches nested controls too. Single fails the test unless exactly one control has
            // that name.
            return (T)form.Controls.Find(name, true).Single();
        }

        internal static Label Submit(Form1 form1, string token)
        {
            Find<TextBox>(form1, "txtToken").Text = token;
            // The label is read right after the click, so the tests rely on the click handler
            // setting it before it returns.
            Find<Button>(form1, "button1").PerformClick();
            return Find<Label>(form1, "lblmsg");
        }

        [Fact]
        public void LoadShowsTheSavedToken()
        {
            // Saved before Open, because the test expects Form1 to read the token when it loads.
            fclass.SaveDataINReg("saved-token");
            Assert.Equal("saved-token", Find<TextBox>(Open(), "txtToken").Text);
        }

        [Fact]
        public void SubmitWithoutTokenAsksForOne()
        {
            Label message = Submit(Open(), "");
            Assert.Equal("Token Required", message.Text);
            Assert.Equal(Color.Red, message.ForeColor);
            // An empty token leaves the registry untouched, so the config key is never created.
            Assert.Null(Registry.CurrentUser.OpenSubKey(ConfigKey));
        }

        [Fact]
        public void SubmitSavesTheTokenAndReportsAnUnreachableService()
        {
            Label message = Submit(Open(), "token-1");
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ConfigKey))
            {
                // The registry holds encrypted values. Comparing them with EncryptString's output
                // needs it to give the same result for the same input.
                Assert.Equal(fclass.EncryptString("token-1"), key.GetValue("WA_Token"));
                Assert.Equal(fclass.EncryptString(fclass.getProcessorId()), key.GetValue("WA_HKey"));
            }
            Assert.Equal("There is some error please contact admin", message.Text);
            Assert.Equal(Color.Red, message.ForeColor);
        }

        [Fact]
        public void EscapeClosesTheWindowAndShowsTheMainTextBox()
        {
            Form1 form1 = Open();
            TextBox mainTextBox = mdi.Controls.OfType<TextBox>().Single();
            Assert.False(mainTextBox.Visible);
            // OnKeyDown is protected, so reflection calls it on Form1 to simulate an Escape press.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form1, new object[] { new KeyEventArgs(Keys.Escape) });
            Assert.True(form1.IsDisposed);
            Assert.Empty(mdi.MdiChildren);
            Assert.True(mainTextBox.Visible);
        }

        [Fact]
        public void EncryptStringUndoesItself()
        {
            string token = "Tok-42/{x}";
            Assert.NotEqual(token, fclass.EncryptString(token));
            // Applying it twice gives back the input, so the same call both encrypts and decrypts.
            Assert.Equal(token, fclass.EncryptString(fclass.EncryptString(token)));
        }

        [Fact]
        public void UpdateKeyReplacesTheSavedToken()
        {
            fclass.SaveDataINReg("old-token");
            fclass.UpdateKey("new-token");
            string token, hkey;
            // GetKey gives the values decrypted, so hkey is the plain processor id.
            fclass.GetKey(out token, out hkey);
            Assert.Equal("new-token", token);
            Assert.Equal(fclass.getProcessorId(), hkey);
        }
    }
}
