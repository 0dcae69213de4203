using System;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using log4net;
using IxnoRia.GlobalValues;

namespace IxnoRia.Emails
{
    /// <summary>
    /// 아이디 찾기 / 패스워드 초기화 메일 (설정파일 &lt;MAIL&gt; 의 SMTP 서버로 보낸다).
    /// </summary>
    public class Email
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>고객 아이디와 사용자 아이디를 등록된 이메일로 보낸다.</summary>
        public bool FindId(string email, string compName, string userName, string customerId, string userId, out string errMsg)
        {
            string subject = "[패킹모니터] 아이디 찾기 안내";
            StringBuilder body = new StringBuilder();
            body.AppendLine(string.Format("{0} {1} 님, 안녕하세요.", compName, userName));
            body.AppendLine();
            body.AppendLine("요청하신 패킹모니터 로그인 정보를 알려드립니다.");
            body.AppendLine();
            body.AppendLine(string.Format("고객 아이디 : {0}", customerId));
            body.AppendLine(string.Format("사용자 아이디 : {0}", userId));
            body.AppendLine();
            body.AppendLine("본인이 요청하지 않은 경우 고객센터로 문의바랍니다.");

            return Send(email, subject, body.ToString(), out errMsg);
        }

        /// <summary>새로 만든 패스워드를 등록된 이메일로 보낸다.</summary>
        public bool ResetPassword(string email, string compName, string userName, string customerId, string userId, string newPassword, out string errMsg)
        {
            string subject = "[패킹모니터] 패스워드 초기화 안내";
            StringBuilder body = new StringBuilder();
            body.AppendLine(string.Format("{0} {1} 님, 안녕하세요.", compName, userName));
            body.AppendLine();
            body.AppendLine("요청하신 패킹모니터 패스워드가 초기화되었습니다.");
            body.AppendLine();
            body.AppendLine(string.Format("고객 아이디 : {0}", customerId));
            body.AppendLine(string.Format("사용자 아이디 : {0}", userId));
            body.AppendLine(string.Format("새 패스워드 : {0}", newPassword));
            body.AppendLine();
            body.AppendLine("로그인 후 설정 화면에서 패스워드를 변경하시기 바랍니다.");

            return Send(email, subject, body.ToString(), out errMsg);
        }

        private bool Send(string to, string subject, string body, out string errMsg)
        {
            // Stays empty when the send succeeds; it is filled only in the catch.
            errMsg = "";
            try
            {
                // Both objects are disposed when this block ends, also when Send throws; the
                // exception still reaches the catch below.
                using (MailMessage message = new MailMessage())
                using (SmtpClient client = new SmtpClient(GlobalValue.Mail.SMTP_HOST, GlobalValue.Mail.SMTP_PORT))
                {
                    // The display name is non-ASCII, so it is encoded as UTF-8 like the subject
                    // and body.
                    message.From = new MailAddress(GlobalValue.Mail.FROM, "패킹모니터", Encoding.UTF8);
                    // MailAddress throws for a null, empty or malformed address, and the catch
                    // turns that into a false return with errMsg set.
                    message.To.Add(new MailAddress(to));
                    message.Subject = subject;
                    message.SubjectEncoding = Encoding.UTF8;
                    message.Body = body;
                    message.BodyEncoding = Encoding.UTF8;
                    message.IsBodyHtml = false;

                    client.EnableSsl = GlobalValue.Mail.SMTP_SSL;
                    client.DeliveryMethod = SmtpDeliveryMethod.Network;
                    // Milliseconds: 30000 is 30 seconds for the whole send.
                    client.Timeout = 30000;
                    // With an empty SMTP_ID no credentials are set, so SMTP_PASSWORD is not used
                    // and the mail goes out without login.
                    if (GlobalValue.Mail.SMTP_ID.Length > 0)
                    {
                        client.UseDefaultCredentials = false;
                        client.Credentials = new NetworkCredential(GlobalValue.Mail.SMTP_ID, GlobalValue.Mail.SMTP_PASSWORD);
                    }

                    client.Send(message);
                }

                // Reached only after client.Send returned, so only mail accepted by the SMTP
                // server is logged here.
                log.Info(string.Format("메일 전송 : {0}, {1}", to, subject));
                return true;
            }
            catch (Exception ex)
            {
                errMsg = string.Format("메일 전송에 실패하였습니다. ({0})", ex.Message);
                log.Error(string.Format("메일 전송 에러 : {0}, {1}", to, ex.Message));
                return false;
            }
        }
    }
}
