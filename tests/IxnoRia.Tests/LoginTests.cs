using System.Windows.Forms;
using IxnoRia.Login;
using Telerik.WinControls.UI;
using Xunit;

namespace IxnoRia.Tests
{
    public class LoginTests
    {
        /// <summary>Opens the login dialog as Program.Main does and waits for its start-up checks.</summary>
        private static LoginForm Open(Ui ui)
        {
            LoginForm form = ui.Run(() => { LoginForm f = new LoginForm(); f.Show(); return f; });
            ui.WaitFor(() => Forms.Get<RadButton>(form, "loginBtn").Enabled);
            return form;
        }

        private static string LogIn(Ui ui, LoginForm form, string customerId, string userId, string password)
        {
            ui.Run(() =>
            {
                Forms.Get<RadTextBox>(form, "customerIdTBox").Text = customerId;
                Forms.Get<RadTextBox>(form, "userIdTBox").Text = userId;
                Forms.Get<RadTextBox>(form, "passwordTBox").Text = password;
                Forms.Get<RadButton>(form, "loginBtn").PerformClick();
            });
            return ui.Answer(DialogResult.Retry);
        }

        [Fact]
        public void UnknownCustomerIsRefused()
        {
            using (Ui ui = new Ui())
            {
                LoginForm form = Open(ui);
                Assert.Equal("등록되지 않은 사용자 입니다.", LogIn(ui, form, "nobody", "nobody", "secret"));
            }
        }
    }
}
